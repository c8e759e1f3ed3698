/*
 * SQLite row holding a MushRoom id and a KhoiLuong value; ClearData deletes every row.
 */
using UnityEngine;
using SQLite4Unity3d;

public class HasMushRoom {
	public HasMushRoom(){}

     [AutoIncrement, PrimaryKey]
    public int Id { get; set; }
    public int IdMushRoom {get;set;}
    public int KhoiLuong { get; set; }
}
