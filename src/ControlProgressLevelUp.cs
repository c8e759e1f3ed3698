/*
 * Shows progress through weight bands. Start reads Common.tongKhoiLuong, SetLevel picks the band
 * holding it, and SetProgress scales the bar and slides the marker to match. Awake must cache the
 * marker's height first, because SetProgress rewrites its position.
 */
using UnityEngine;

public class ControlProgressLevelUp : MonoBehaviour {

	public GameObject progressValue, progressFace;

	int weigh;
	float posX, posY;
	float scaleX;

	void Awake () {
		// The cached y keeps the marker at its starting height whenever SetProgress sets a new
		// position.
		posY = progressFace.transform.position.y;
	}

	void Start () {
		weigh = Common.tongKhoiLuong;
		SetLevel ();
	}

	void SetLevel()
	{
		// A negative weigh matches no band, so the bar and marker stay unchanged.
		if (weigh >= 0 && weigh < 200) {
			SetProgress (0, 200);
		} else if (weigh >= 200 && weigh < 500) {
			SetProgress (200, 500);
		} else if (weigh >= 500 && weigh < 900) {
			SetProgress (500, 900);
		} else if (weigh >= 900 && weigh < 1400) {
			SetProgress (900, 1400);
		} else if (weigh >= 1400 && weigh < 2100) {
			SetProgress (1400, 2100);
		} else if (weigh >= 2100 && weigh < 3000) {
			SetProgress (2100, 3000);
		} else if (weigh >= 3000 && weigh < 4100) {
			SetProgress (3000, 4100);
		} else if (weigh >= 4100 && weigh < 5500) {
			SetProgress (4100, 5500);
		} else if (weigh >= 5500 && weigh < 7200) {
			SetProgress (5500, 7200);
		} else if (weigh >= 7200 && weigh < 9200) {
			SetProgress (7200, 9200);
		} else if (weigh >= 9200 && weigh < 11500) {
			SetProgress (9200, 11500);
		} else if (weigh >= 11500 && weigh < 14100) {
			SetProgress (11500, 14100);
		} else if (weigh >= 14100 && weigh < 17100) {
			SetProgress (14100, 17100);
		} else if (weigh >= 17100 && weigh < 20400) {
			SetProgress (17100, 20400);
		} else if (weigh >= 20400 && weigh < 24000) {
			SetProgress (20400, 24000);
		} else if (weigh >= 24000 && weigh < 28000) {
			SetProgress (24000, 28000);
		} else if (weigh >= 28000) {
			SetProgress (28000, 28000);
		}
	}

	public void SetProgress(int valueForm, int valueTo)
	{
		// The last band is 28000 to 28000, and its zero width would divide by zero, so it is
		// handled apart.
		if (valueForm < 28000) {
			// Fraction through the band. For example, weigh 350 in the 200–500 band gives 150/300
			// = 0.5.
			scaleX = ((float)(weigh- valueForm) / (valueTo - valueForm));
			progressValue.transform.localScale = new Vector2 (scaleX, 1);
			// The offset is added to the marker's current x, and a full band spans 4.1899996. With
			// the 0.5 example, x moves 2.095.
			posX = progressFace.transform.position.x + (4.1899996f / (valueTo - valueForm)) * (weigh - valueForm);
			progressFace.transform.position = new Vector2 (posX, posY);
		} else {
			progressValue.transform.localScale = Vector2.one;
			progressFace.transform.position = new Vector2 (2.1f, posY);
		}
	}

	// Update is called once per frame
	void Update () {}
	void OnDestroy() {}
}
