using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class ControlUpLevel : BasePlay
{   
	private IEnumerable<HasMushRoom> ieHasMushRoom;

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Adds up the KhoiLuong of every stored HasMushRoom; with no rows the total stays 0.
	/// </summary>
	public void ShowDialogUpLevel()
	{

		ieHasMushRoom = Common.ds.GetAllHasMushRoom();
		int TongKhoiLuongNam = 0;
		foreach (HasMushRoom m in ieHasMushRoom)
		{
			TongKhoiLuongNam = TongKhoiLuongNam + m.KhoiLuong;
		}		
	}

	// Update is called once per frame
	void Update () 
	{

	}
}
