/*
 * SQLite row for a mushroom kind; ClearData resets KhoiLuong, SoLuong and NewMushRoom to 0 for ids
 * 1 to 30.
 */
using UnityEngine;
using SQLite4Unity3d;

public class MushRoom  {
	public MushRoom(){}

	[AutoIncrement, PrimaryKey]
    public int Id { get; set; }
    public string Name {get;set;}
    public string Description {get;set;}
    public int KhoiLuong { get; set; }
    public int SoLuong {get;set;}
    public int NewMushRoom {get;set;}
}
