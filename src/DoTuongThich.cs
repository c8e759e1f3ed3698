/*
 * SQLite row pairing a room id with an item id and an integer PhanTramTuongThich; looked up by
 * either id.
 */
using UnityEngine;
using SQLite4Unity3d;

public class DoTuongThich  {
	public DoTuongThich(){}

	[PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public int IdRoom {get;set;}
    public int IdItem {get;set;}
    public int PhanTramTuongThich {get;set;}

}
