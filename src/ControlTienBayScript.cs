/*
 * Plays a flying-money effect for a bonus amount. After 1.5 s it adds the amount to Common.money,
 * saves it to PlayerPrefs and shows the new total. For button 3 it can also move the tutorial on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class ControlTienBayScript : MonoBehaviour
{
	public TextMesh textMesh;
	public TextMesh textMoney;
	public GameObject tienBay;
	public int moneyBonus;
	public int idButton;
	public static int stepPick = 0;
	public ControlColliderRoom controlColliderRoom;
	public tk2dSpriteAnimator animator;
	public DOTweenAnimation dotween;

	private void Awake() {
		textMesh.GetComponent<Renderer> ().sortingOrder = 5;
	}

	public void BayTien() {
		// Negative amounts count as positive and are capped; for example, -600 becomes 600 and
		// then 450.
		moneyBonus = Mathf.Abs(moneyBonus);
		if(moneyBonus > 450) {
			moneyBonus = 450;
		}
		textMesh.gameObject.SetActive(false);
		textMesh.text = "+" + moneyBonus.ToString();
		tienBay.SetActive (true);
		animator.Play();
		StartCoroutine (ActiveFalse());
	}

	private void Update() {

	}

	/// <summary>
	/// Runs as a coroutine on this object. Unity stops it if the object is deactivated first, as
	/// Fade does, and then no money is added.
	/// </summary>
	private IEnumerator ActiveFalse() {
		yield return new WaitForSeconds(1.5f);
		Common.money += moneyBonus;
		PlayerPrefs.SetInt("CGCPBMoney", Common.money);
		textMoney.text = Common.money.ToString();
		tienBay.SetActive (false);
		textMesh.gameObject.SetActive(true);
		dotween.DORestart(true);
		// Only advances the tutorial when the saved tutorial flag is 0.
		if (idButton == 3 && PlayerPrefs.GetInt("CGCPBTutorial") == 0) {
			controlColliderRoom.TutorialStep4();
		}
	}
	
	public void Fade() {
		animator.Stop ();
		textMesh.gameObject.SetActive(false);
		gameObject.SetActive(false);

	}
}
