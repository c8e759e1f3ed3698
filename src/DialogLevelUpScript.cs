/*
 * Fills the level-up dialog. It shows old and new level, the item unlocked at the new level and
 * the bonus lines. It grants support items when a level threshold is crossed, and shows the smoke
 * effect at level 16 until the dialog is disabled.
 */
using UnityEngine;
using System.Linq;

public class DialogLevelUpScript : MonoBehaviour
{
	public tk2dSprite imageItem;
	public TextMesh textLevel;
	public TextMesh textUnlock;
	private string txtUnlock;
	/// <summary>
	/// Static values that must hold the previous level before SetContent runs; the support bonus
	/// checks compare against levelOld.
	/// </summary>
	public static int levelOld;
	public static string str_levelOld;
	public GameObject effectKhoi;
	private void Awake() {
		txtUnlock = string.Empty;

		textUnlock.GetComponent<Renderer> ().sortingLayerName = "Dialog";
		textUnlock.GetComponent<Renderer> ().sortingOrder = 4;

		textLevel.GetComponent<Renderer> ().sortingLayerName = "Dialog";
		textLevel.GetComponent<Renderer> ().sortingOrder = 4;
	}

	private void Start() {

	}

	public void SetContent() {
		textLevel.text = str_levelOld + "→" + Common.str_level;
		ControlBonusMoney _controlBonusMoney = new ControlBonusMoney ();
		// ElementAt(0) throws if this returns no records, so each level needs an item entry.
		var item = Common.ds.GetItem(Common.level);
		imageItem.SetSprite(item.ElementAt(0).SpriteID);
		string name = item.ElementAt(0).Name.ToString ().Replace("\n", string.Empty);
		txtUnlock = "コンビニで\n" + name + "\nが買えるようになりました。";
		_controlBonusMoney.BonusMoneyLevelUp ();

		// The money bonus shown depends on the new level only; level 1 and levels above 16 get no
		// bonus line.
		if(Common.level == 2 || Common.level == 3 || Common.level == 4) {
			txtUnlock = txtUnlock + "\nボーナス: " + 500 + "汚金";
		} else if(Common.level == 5 || Common.level == 6 || Common.level == 7) {
			txtUnlock = txtUnlock + "\nボーナス: " + 600 + "汚金";
		} else if(Common.level == 8 || Common.level == 9) {
			txtUnlock = txtUnlock + "\nボーナス: " + 700 + "汚金";
		} else if(Common.level == 10 || Common.level == 11 || Common.level == 12) {
			txtUnlock = txtUnlock + "\nボーナス: " + 800 + "汚金";
		} else if(Common.level == 13) {
			txtUnlock = txtUnlock + "\nボーナス: " + 1000 + "汚金";
		} else if(Common.level == 14) {
			txtUnlock = txtUnlock + "\nボーナス: " + 1200 + "汚金";
		} else if(Common.level == 15) {
			txtUnlock = txtUnlock + "\nボーナス: " + 1500 + "汚金";
		} else if(Common.level == 16) {
			txtUnlock = txtUnlock + "\nボーナス: " + 2000 + "汚金";
		}

		// At most one support item is granted per level-up, even when the jump crosses several
		// thresholds; for example, going from 1 to 6 crosses 2 and 5 but adds one of support item
		// 1, and going from 4 to 8 takes the first branch, so item 2 is not given.
		if ((levelOld < 2 && Common.level >= 2) || (levelOld < 5 && Common.level >= 5)) {
			var getSupport = (Common.ds.GetItemSupport(1)).ElementAt(0);
			Common.ds.UpdateSoLuongItemSupport(1, getSupport.HasItem + 1);
			txtUnlock = txtUnlock + "\nボーナス: " + getSupport.Name;
		} else if ((levelOld < 8 && Common.level >= 8) || (levelOld < 13 && Common.level >= 13)) {
			var getSupport = (Common.ds.GetItemSupport(2)).ElementAt(0);
			Common.ds.UpdateSoLuongItemSupport(2, getSupport.HasItem + 1);
			txtUnlock = txtUnlock + "\nボーナス: " + getSupport.Name;
		}

		if (Common.level == 16) {
			effectKhoi.SetActive(true);
		}
		textUnlock.text = txtUnlock;
	}

	private void OnEnable() {

	}

	private void OnDisable() {
		// Hides the effect again, so it only shows while the dialog is open at level 16.
		effectKhoi.SetActive (false);
	}

	private void Update() {

	}
}
