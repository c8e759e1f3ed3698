/*
 * SQLite row holding a room name; CreateRoom inserts it and receives the generated Id.
 */
using UnityEngine;
using SQLite4Unity3d;

public class Room  {
	public Room(){}

	[AutoIncrement, PrimaryKey]
    public int Id { get; set; }
    public string Name {get;set;}
}
