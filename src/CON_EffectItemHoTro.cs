using UnityEngine;
using System.Collections;

/// <summary>
/// A one-shot helper-item effect: each time it is enabled it plays its animation and then hides
/// itself after one second.
/// </summary>
public class CON_EffectItemHoTro : MonoBehaviour 
{
	private tk2dSpriteAnimator _anim;
	// Use this for initialization
	void Awake () 
	{
		_anim = GetComponent<tk2dSpriteAnimator>();
	}

	void Start () 
	{

	}

	void OnEnable()
	{
		_anim.Play();
		// The coroutine is started by name so that OnDisable can stop it by the same name;
		// disabling early cancels the pending hide.
		StartCoroutine("Disable");
	}

	IEnumerator Disable()
	{
		yield return new WaitForSeconds(1.0f);
		gameObject.SetActive(false);
	}

	void OnDisable()
	{
		StopCoroutine("Disable");
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
