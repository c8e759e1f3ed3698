using UnityEngine;
using UnityEngine.UI;
public class ExistingDBScript : MonoBehaviour

{	
	/// <summary>
	/// Assigned in the Inspector; nothing here writes to it.
	/// </summary>
	public Text DebugText;

	// Use this for initialization
	void Start ()
	{

	}
		
}
