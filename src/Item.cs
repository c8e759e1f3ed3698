/*
 * SQLite row for an item; its Id is assigned by the database when CreateItem inserts it.
 */
using UnityEngine;
using SQLite4Unity3d;

public class Item  {
	public Item(){}

	[PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public string Name {get;set;}
    public int KhoiLuong {get;set;}
    public string TimeMinute {get;set;}
    public int Status { get; set; }
    public int Price { get; set; }
    public int SpriteID { get; set; }
    /// <summary>
    /// CreateItem sets this to 0; UpdateSoLuongItem and UpdateItem overwrite it.
    /// </summary>
    public int HasItem {get;set;}
}
