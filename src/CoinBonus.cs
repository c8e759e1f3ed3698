/*
 * Holds one coin-bonus row for SQLite4Unity3d, keyed by the Id primary key.
 */
using UnityEngine;
using SQLite4Unity3d;

public class CoinBonus {
    public CoinBonus()
    { }

	[PrimaryKey]
	public int Id { get; set; }
	public string DateStart{get;set;}
	public int Coin {get;set;}
	public int FirstGet{get;set;}
}
