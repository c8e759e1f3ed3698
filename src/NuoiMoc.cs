/*
 * SQLite row linking a room, item and MushRoom by id, with start and end times and integer flags.
 */
using UnityEngine;
using SQLite4Unity3d;

public class NuoiMoc  {
	public NuoiMoc (){}

	[AutoIncrement, PrimaryKey]
    public int Id { get; set; }
    public int IdRoom {get;set;}
    public int IdItem {get;set;}
    public int IdMushRoom {get;set;}
    /// <summary>
    /// Stored as text in MM/dd/yyyy H:mm:ss form, as CreateNuoiMoc and UpdateDateEnd write it.
    /// </summary>
    public string DateStart {get;set;}
    public string DateEnd {get;set;}
    public int Status { get; set; }
    public int BonusRate {get;set;}
    public int StatusUp {get;set;}
}
