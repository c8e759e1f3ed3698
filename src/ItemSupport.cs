/*
 * SQLite row for a support item; CreateItemSupport inserts it with Status and HasItem at 0.
 */
using UnityEngine;
using SQLite4Unity3d;

public class ItemSupport  {
	public ItemSupport(){}

	[AutoIncrement,PrimaryKey]
	public int Id { get; set; }
	public string Name { get; set; }
	public int Status { get; set; }
    public int Price { get; set; }
    public int SpriteID {get;set;}
    public int HasItem { get; set; }
}
