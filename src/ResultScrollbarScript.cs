/*
 * Builds the results screen shown after a harvest. Awake sums the stored weights into
 * Common.tongKhoiLuong and sorts the harvested MushRoom entries by weight. It then lays out one
 * prefab card for each entry, marking new kinds, record weights and a medal sprite. The cards are
 * children of this object, so a swipe or the next/previous buttons tween the whole object on x by
 * sizeSwipe to page through three cards at a time, and canSwipe blocks a new move until the tween
 * ends. Button presses run ZoomInButton, ZoomOutButton and ZoomDone in that order, and ZoomDone
 * acts on the stored idButton; a five-step tutorial advances each time hoiThoai is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using DG.Tweening;
using UnityEngine;
public class ResultScrollbarScript : MonoBehaviour
{
	/// <summary>
	/// Harvested entries in ascending KhoiLuong; index i here is card listObjMushroom[i], which
	/// On_TouchUp relies on to open the detail of a tapped card.
	/// </summary>
	private List<MushRoom> listMushroomGetFilter;
	public GameObject mushroomGetPrefab;
	public GameObject buttonNext;
	public GameObject buttonPrevious;
	public GameObject buttonGoRoom;
	public GameObject buttonGoCollect;
	public GameObject buttonGoStore;
	public GameObject dialogMushroomDetail;
	public GameObject buttonCloseDialogMushroomDetail;
	public GameObject dialogLevelUp;
	public GameObject buttonCloseLevelUp;
	public GameObject thuThapThatBai;
	public TextMesh textWeight;
	public TextMesh textWeightTotal;
	public TextMesh textThongKe;
	public ImobileAdInterstitial imobileAdInterstitial;
	public BasePlay basePlay;
	public GameObject bannerThuThapThatBai;
	public TextMesh textCoinThatBai;
	/// <summary>
	/// Card objects created in Awake, in the same order as listMushroomGetFilter.
	/// </summary>
	private List<GameObject> listObjMushroom;
	/// <summary>
	/// World points at press and release; their x distance decides whether a release is a swipe or
	/// a tap.
	/// </summary>
	private UnityEngine.Vector2 touchBegin;
	private UnityEngine.Vector2 touchEnd;
	/// <summary>
	/// This object's position at press, the base from which the next page target is computed.
	/// </summary>
	private UnityEngine.Vector2 posGame;
	/// <summary>
	/// Target x of the current page tween, rounded to one decimal; MoveBegin reads it to decide
	/// which arrow buttons stay visible.
	/// </summary>
	private float moveTo;
	/// <summary>
	/// While true, paging and card taps are ignored, but the two close buttons still respond.
	/// </summary>
	public bool isShowDialog;
	/// <summary>
	/// Width of one page of three cards; set to 6.4 in Awake, which equals the spacing between page
	/// centers built in Awake.
	/// </summary>
	private float sizeSwipe;
	/// <summary>
	/// False while a page tween runs; MoveDone sets it back to true.
	/// </summary>
	private bool canSwipe;
	/// <summary>
	/// Leftward bound for page targets: a move left is allowed only while its target is greater
	/// than -swipeEnd.
	/// </summary>
	private float swipeEnd;
	private tk2dSprite tkButtonNext;
	private tk2dSprite tkButtonPrevious;
	/// <summary>
	/// Which button the running zoom belongs to: 1 room, 2 collect, 3 close detail, 4 close
	/// level-up, 5 store. ZoomOutButton and ZoomDone branch on it.
	/// </summary>
	private int idButton;
	/// <summary>
	/// False while a button zoom is running and during tutorial steps 1 to 4, so presses cannot
	/// overlap.
	/// </summary>
	public bool canTouch;
	/// <summary>
	/// Starts at 1 because Step1 runs from Awake; each release on hoiThoai increments it and runs
	/// the matching step.
	/// </summary>
	private int stepTutorial = 1;
	/// <summary>
	/// Total weight of this harvest only, shown in textWeight.
	/// </summary>
	private int weight;
	public GameObject tutorial;
	public TextMesh textContent;
	public BoxCollider2D[] listBox;
	public UnityEngine.Transform posMuiTen;
	public GameObject hoiThoai;
	public Renderer renBg_ThongKe;
	public Renderer bg_thuduoc;
	public Renderer progress_bg;
	public Renderer progress_value;
	public Renderer progress_mirror;
	public Renderer progress_face;
	public GameObject banTay;
	public GameObject tk2dcamera;
	/// <summary>
	/// Heaviest entries per Id taken from Common.listMaxKL; KhoiLuongKyLuc checks cards against it
	/// for the crown.
	/// </summary>
	private List<MushRoom> listMax;
	private DialogLevelUpScript _upLeveScript;
	private void Awake()
	{
		ControlSound.instance.PlaySoundBGResult();
		this._upLeveScript = this.dialogLevelUp.GetComponent<DialogLevelUpScript>();
		this.isShowDialog = false;
		this.sizeSwipe = 6.4f;
		this.canSwipe = true;
		this.canTouch = true;
		this.listObjMushroom = new List<GameObject>();
		this.weight = 0;
		this.idButton = 0;
		this.textWeight.GetComponent<Renderer>().sortingLayerName = "Component";
		this.textWeightTotal.GetComponent<Renderer>().sortingLayerName = "Component";
		this.textCoinThatBai.GetComponent<Renderer>().sortingOrder = 2;
		// Reset before the loop below, so the total counts only what is stored now and not a value
		// left from an earlier screen.
		Common.tongKhoiLuong = 0;
		this.tkButtonNext = this.buttonNext.GetComponent<tk2dSprite>();
		this.tkButtonPrevious = this.buttonPrevious.GetComponent<tk2dSprite>();
		this.textThongKe.GetComponent<Renderer>().sortingLayerName = "Component";
		// Summary line built from the count of harvested entries and Common.tongNamThu.
		this.textThongKe.text = string.Concat(new object[]
		{
			"採取成功",
			Common.listMushroomGet.Count,
			"体/放置アイテム",
			Common.tongNamThu,
			"コ"
		});
		// Adds KhoiLuong of every stored HasMushRoom into the shared total; that total feeds
		// ThangCap and textWeightTotal.
		IEnumerable<HasMushRoom> allHasMushRoom = Common.ds.GetAllHasMushRoom();
		using (IEnumerator<HasMushRoom> enumerator = allHasMushRoom.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				HasMushRoom current = enumerator.Current;
				Common.tongKhoiLuong += current.KhoiLuong;
			}
		}
		this.listMushroomGetFilter = new List<MushRoom>();
		// Ascending by weight, so the lightest card comes first; LINQ orderby is stable, so equal
		// weights keep their order from Common.listMushroomGet.
		this.listMushroomGetFilter = (from m in Common.listMushroomGet
		orderby m.KhoiLuong
		select m).ToList<MushRoom>();
		for (int i = 0; i < this.listMushroomGetFilter.Count; i++)
		{
			this.weight += this.listMushroomGetFilter[i].KhoiLuong;
		}
		// Keeps the heaviest entry for each Id. Sorted by Id, a heavier entry with the same Id
		// replaces the last kept entry, and equal weights are all kept. For Id 3 with weights 40
		// then 55, only 55 stays. For 40 then 40, both stay.
		this.listMax = new List<MushRoom>();
		List<MushRoom> list = (from m in Common.listMaxKL
		orderby m.Id
		select m).ToList<MushRoom>();
		for (int j = 0; j < list.Count; j++)
		{
			if (j == 0)
			{
				this.listMax.Add(list[j]);
			}
			else if (list[j].Id == list[j - 1].Id)
			{
				if (list[j].KhoiLuong > this.listMax[this.listMax.Count - 1].KhoiLuong)
				{
					this.listMax.RemoveAt(this.listMax.Count - 1);
					this.listMax.Add(list[j]);
				}
				else if (list[j].KhoiLuong == this.listMax[this.listMax.Count - 1].KhoiLuong)
				{
					this.listMax.Add(list[j]);
				}
			}
			else
			{
				this.listMax.Add(list[j]);
			}
		}
		// Copied into DialogLevelUpScript before the ThangCap check below runs.
		DialogLevelUpScript.levelOld = Common.level;
		DialogLevelUpScript.str_levelOld = Common.str_level;
		// The level-up dialog opens only when ThangCap accepts the total and the tutorial pref is
		// 1; isShowDialog is set first so paging and card taps are blocked behind it.
		if (this.basePlay.ThangCap(Common.tongKhoiLuong) && PlayerPrefs.GetInt("CGCPBTutorial") == 1)
		{
			this.IsShowDialog(true);
			Common.ds.UpdateTrangThaiItem(Common.level);
			this.dialogLevelUp.SetActive(true);
			this._upLeveScript.SetContent();
		}
		// Layout depends on the count: one card is centered, two are split, and three or more are
		// laid out in pages of three.
		if (this.listMushroomGetFilter.Count > 0)
		{
			this.bannerThuThapThatBai.SetActive(false);
			if (this.listMushroomGetFilter.Count == 1)
			{
				this.buttonNext.SetActive(false);
				this.buttonPrevious.SetActive(false);
				GameObject gameObject = UnityEngine.Object.Instantiate(this.mushroomGetPrefab) as GameObject;
				gameObject.transform.parent = base.gameObject.transform;
				// Every card uses y 2.43; only x differs between layouts.
				gameObject.transform.position = new UnityEngine.Vector2(0f, 2.43f);
				// Sprite index is Id - 1, so Id 1 uses sprite 0; the same index goes to
				// SetBackgroundMushroom.
				gameObject.GetComponent<tk2dSprite>().spriteId = this.listMushroomGetFilter[0].Id - 1;
				gameObject.transform.Find("TextWeight").GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerName = "Component";
				gameObject.transform.Find("TextWeight").GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = 1;
				gameObject.transform.Find("TextWeight").GetComponent<TextMesh>().text = this.listMushroomGetFilter[0].KhoiLuong + "mg";
				this.SetBackgroundMushroom(this.listMushroomGetFilter[0].Id - 1, gameObject);
				// A new kind shows the New badge and never the crown; otherwise the crown shows
				// when the entry is in listMax, and the weight text shifts right to make room, by
				// 0.5 for weights under 100 and by 0.4 otherwise.
				if (this.CheckNewMushRoom(this.listMushroomGetFilter[0].Id))
				{
					gameObject.transform.Find("New").gameObject.SetActive(true);
					gameObject.transform.Find("TextWeight").transform.localPosition = new UnityEngine.Vector2(0f, 4.5f);
					gameObject.transform.Find("VuongMien").gameObject.SetActive(false);
				}
				else
				{
					gameObject.transform.Find("New").gameObject.SetActive(false);
					if (this.KhoiLuongKyLuc(this.listMushroomGetFilter[0]))
					{
						if (this.listMushroomGetFilter[0].KhoiLuong < 100)
						{
							gameObject.transform.Find("TextWeight").transform.localPosition = new UnityEngine.Vector2(0.5f, 4.5f);
							gameObject.transform.Find("VuongMien").transform.localPosition = new UnityEngine.Vector2(-0.9f, 4.5f);
						}
						else
						{
							gameObject.transform.Find("TextWeight").transform.localPosition = new UnityEngine.Vector2(0.4f, 4.5f);
							gameObject.transform.Find("VuongMien").transform.localPosition = new UnityEngine.Vector2(-1f, 4.5f);
						}
						gameObject.transform.Find("VuongMien").gameObject.SetActive(true);
					}
					else
					{
						gameObject.transform.Find("TextWeight").transform.localPosition = new UnityEngine.Vector2(0f, 4.5f);
						gameObject.transform.Find("VuongMien").gameObject.SetActive(false);
					}
				}
				this.SetHuyChuong(this.listMushroomGetFilter[0].KhoiLuong, gameObject.transform.Find("HuyChuong").gameObject.GetComponent<tk2dSprite>(), this.listMushroomGetFilter[0].Id);
				this.listObjMushroom.Add(gameObject);
			}
			else if (this.listMushroomGetFilter.Count == 2)
			{
				this.buttonNext.SetActive(false);
				this.buttonPrevious.SetActive(false);
				for (int i = 0; i < this.listMushroomGetFilter.Count; i++)
				{
					GameObject gameObject2 = UnityEngine.Object.Instantiate(this.mushroomGetPrefab) as GameObject;
					gameObject2.transform.parent = base.gameObject.transform;
					if (i == 0)
					{
						gameObject2.transform.position = new UnityEngine.Vector2(-1.4f, 2.43f);
					}
					else
					{
						gameObject2.transform.position = new UnityEngine.Vector2(1.4f, 2.43f);
					}
					gameObject2.GetComponent<tk2dSprite>().spriteId = this.listMushroomGetFilter[i].Id - 1;
					gameObject2.transform.Find("TextWeight").GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerName = "Component";
					gameObject2.transform.Find("TextWeight").GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = 1;
					gameObject2.transform.Find("TextWeight").GetComponent<TextMesh>().text = this.listMushroomGetFilter[i].KhoiLuong + "mg";
					this.SetBackgroundMushroom(this.listMushroomGetFilter[i].Id - 1, gameObject2);
					if (this.CheckNewMushRoom(this.listMushroomGetFilter[i].Id))
					{
						gameObject2.transform.Find("New").gameObject.SetActive(true);
						gameObject2.transform.Find("TextWeight").transform.localPosition = new UnityEngine.Vector2(0f, 4.5f);
						gameObject2.transform.Find("VuongMien").gameObject.SetActive(false);
					}
					else
					{
						gameObject2.transform.Find("New").gameObject.SetActive(false);
						if (this.KhoiLuongKyLuc(this.listMushroomGetFilter[i]))
						{
							if (this.listMushroomGetFilter[i].KhoiLuong < 100)
							{
								gameObject2.transform.Find("TextWeight").transform.localPosition = new UnityEngine.Vector2(0.5f, 4.5f);
								gameObject2.transform.Find("VuongMien").transform.localPosition = new UnityEngine.Vector2(-0.9f, 4.5f);
							}
							else
							{
								gameObject2.transform.Find("TextWeight").transform.localPosition = new UnityEngine.Vector2(0.4f, 4.5f);
								gameObject2.transform.Find("VuongMien").transform.localPosition = new UnityEngine.Vector2(-1f, 4.5f);
							}
							gameObject2.transform.Find("VuongMien").gameObject.SetActive(true);
						}
						else
						{
							gameObject2.transform.Find("TextWeight").transform.localPosition = new UnityEngine.Vector2(0f, 4.5f);
							gameObject2.transform.Find("VuongMien").gameObject.SetActive(false);
						}
					}
					this.SetHuyChuong(this.listMushroomGetFilter[i].KhoiLuong, gameObject2.transform.Find("HuyChuong").gameObject.GetComponent<tk2dSprite>(), this.listMushroomGetFilter[i].Id);
					this.listObjMushroom.Add(gameObject2);
				}
			}
			else
			{
				// Three cards fill one page, so both arrows stay hidden; with more, only next
				// shows because the view starts on the first page.
				if (this.listMushroomGetFilter.Count == 3)
				{
					this.buttonNext.SetActive(false);
					this.buttonPrevious.SetActive(false);
				}
				else
				{
					this.canSwipe = true;
					this.buttonNext.SetActive(true);
					this.buttonPrevious.SetActive(false);
				}
				// swipeEnd is (pages - 1) * 6.4 + 1, with pages being count / 3 rounded up. For 7
				// cards, 7 / 3 = 2 gives 13.8 and left targets -6.4 and -12.8; for 6 cards, (2 -
				// 1) * 6.4 + 1 gives 7.4 and only -6.4.
				if (this.listMushroomGetFilter.Count % 3 == 0)
				{
					this.swipeEnd = (float)(this.listMushroomGetFilter.Count / 3 - 1) * this.sizeSwipe + 1f;
				}
				else
				{
					this.swipeEnd = (float)(this.listMushroomGetFilter.Count / 3) * this.sizeSwipe + 1f;
				}
				for (int i = 0; i < this.listMushroomGetFilter.Count; i++)
				{
					GameObject gameObject3 = UnityEngine.Object.Instantiate(this.mushroomGetPrefab) as GameObject;
					gameObject3.transform.parent = base.gameObject.transform;
					// Temporary position; it is replaced below once the card is in
					// listObjMushroom.
					gameObject3.transform.position = new UnityEngine.Vector2(0f, 2.43f);
					gameObject3.GetComponent<tk2dSprite>().spriteId = this.listMushroomGetFilter[i].Id - 1;
					gameObject3.transform.Find("TextWeight").GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerName = "Component";
					gameObject3.transform.Find("TextWeight").GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = 1;
					gameObject3.transform.Find("TextWeight").GetComponent<TextMesh>().text = this.listMushroomGetFilter[i].KhoiLuong + "mg";
					this.SetBackgroundMushroom(this.listMushroomGetFilter[i].Id - 1, gameObject3);
					if (this.CheckNewMushRoom(this.listMushroomGetFilter[i].Id))
					{
						gameObject3.transform.Find("New").gameObject.SetActive(true);
						gameObject3.transform.Find("TextWeight").transform.localPosition = new UnityEngine.Vector2(0f, 4.5f);
						gameObject3.transform.Find("VuongMien").gameObject.SetActive(false);
					}
					else
					{
						gameObject3.transform.Find("New").gameObject.SetActive(false);
						if (this.KhoiLuongKyLuc(this.listMushroomGetFilter[i]))
						{
							if (this.listMushroomGetFilter[i].KhoiLuong < 100)
							{
								gameObject3.transform.Find("TextWeight").transform.localPosition = new UnityEngine.Vector2(0.5f, 4.5f);
								gameObject3.transform.Find("VuongMien").transform.localPosition = new UnityEngine.Vector2(-0.9f, 4.5f);
							}
							else
							{
								gameObject3.transform.Find("TextWeight").transform.localPosition = new UnityEngine.Vector2(0.4f, 4.5f);
								gameObject3.transform.Find("VuongMien").transform.localPosition = new UnityEngine.Vector2(-1f, 4.5f);
							}
							gameObject3.transform.Find("VuongMien").gameObject.SetActive(true);
						}
						else
						{
							gameObject3.transform.Find("TextWeight").transform.localPosition = new UnityEngine.Vector2(0f, 4.5f);
							gameObject3.transform.Find("VuongMien").gameObject.SetActive(false);
						}
					}
					this.SetHuyChuong(this.listMushroomGetFilter[i].KhoiLuong, gameObject3.transform.Find("HuyChuong").gameObject.GetComponent<tk2dSprite>(), this.listMushroomGetFilter[i].Id);
					this.listObjMushroom.Add(gameObject3);
					// Cards step 1.9 within a page and 2.6 after the third card of a page. Cards 0
					// to 2 sit at -1.9, 0 and 1.9, and cards 3 to 5 at 4.5, 6.4 and 8.3, so each
					// page centers 6.4 further right.
					if (i == 0)
					{
						this.listObjMushroom[i].transform.position = new UnityEngine.Vector2(-1.9f, 2.43f);
					}
					else if (i % 3 == 0)
					{
						this.listObjMushroom[i].transform.position = new UnityEngine.Vector2(this.listObjMushroom[i - 1].transform.position.x + 2.6f, 2.43f);
					}
					else
					{
						this.listObjMushroom[i].transform.position = new UnityEngine.Vector2(this.listObjMushroom[i - 1].transform.position.x + 1.9f, 2.43f);
					}
				}
			}
			// The tutorial starts only here, with at least one card, because Step1 uses
			// listObjMushroom[0].
			if (PlayerPrefs.GetInt("CGCPBTutorial") == 0)
			{
				this.Step1();
			}
			else
			{
				this.tutorial.SetActive(false);
			}
		}
		else
		{
			this.canSwipe = false;
			this.buttonNext.SetActive(false);
			this.buttonPrevious.SetActive(false);
			this.bannerThuThapThatBai.SetActive(true);
			this.tutorial.SetActive(false);
		}
		ControlBonusMoney controlBonusMoney = new ControlBonusMoney();
		// The coin text is set in every case, although its banner is active only when nothing was
		// harvested.
		this.textCoinThatBai.text = "しかし" + controlBonusMoney.BonusMoneyHarvestFail(Common.soItemThatBai) + "汚金見つけた";
		this.textWeightTotal.text = Common.tongKhoiLuong.ToString() + "mg";
		this.textWeight.text = this.weight.ToString() + "mg";
	}
	/// <summary>
	/// Maps a zero-based sprite index to a background sprite: 0 to 11 use 11, 12 to 20 use 18, 21
	/// to 25 use 10, and 26 to 29 use 14. Any index above 29 leaves the prefab's background
	/// unchanged.
	/// </summary>
	private void SetBackgroundMushroom(int id, GameObject mushroom)
	{
		if (id <= 11)
		{
			mushroom.transform.Find("BG_Mushroom").GetComponent<tk2dSprite>().spriteId = 11;
		}
		else if (id > 11 && id <= 20)
		{
			mushroom.transform.Find("BG_Mushroom").GetComponent<tk2dSprite>().spriteId = 18;
		}
		else if (id > 20 && id <= 25)
		{
			mushroom.transform.Find("BG_Mushroom").GetComponent<tk2dSprite>().spriteId = 10;
		}
		else if (id > 25 && id < 30)
		{
			mushroom.transform.Find("BG_Mushroom").GetComponent<tk2dSprite>().spriteId = 14;
		}
	}
	/// <summary>
	/// True when the Id is in Common.listIdNewMushroomGet; the Count test only returns false early
	/// for an empty list.
	/// </summary>
	private bool CheckNewMushRoom(int _id)
	{
		return Common.listIdNewMushroomGet.Count != 0 && Common.listIdNewMushroomGet.Exists((int idMs) => idMs == _id);
	}
	/// <summary>
	/// True when listMax holds an entry equal to the given one under MushRoom's == operator; an
	/// empty listMax gives false.
	/// </summary>
	private bool KhoiLuongKyLuc(MushRoom mushroomn)
	{
		return this.listMax.Count != 0 && this.listMax.Exists((MushRoom ms) => ms == mushroomn);
	}
	/// <summary>
	/// Turns the weight into a percent of its group's range from NhomNam (1: 30-57, 2: 50-95, 3:
	/// 150-285, 4: 300-480), then picks sprite 33 up to 40, 32 up to 80, else 34. Group 2 at 86
	/// gives 3600 / 45 = 80, so sprite 32; at 87 it gives 82, so 34. Outside the range, the percent
	/// stays 0 and gives sprite 33.
	/// </summary>
	private void SetHuyChuong(int kl, tk2dSprite huyChuong, int id)
	{
		int num = 0;
		int num2 = this.basePlay.NhomNam(id);
		if (kl >= 30 && kl <= 57 && num2 == 1)
		{
			num = (int)((kl - 30) * 100 / 27f);
		}
		else if (kl >= 50 && kl <= 95 && num2 == 2)
		{
			num = (int)((kl - 50) * 100 / 45f);
		}
		else if (kl >= 150 && kl <= 285 && num2 == 3)
		{
			num = (int)((kl - 150) * 100 / 135f);
		}
		else if (kl >= 300 && kl <= 480 && num2 == 4)
		{
			num = (int)((kl - 300) * 100 / 180f);
		}
		if (num <= 40)
		{
			huyChuong.SetSprite(33);
		}
		else if (num > 40 && num <= 80)
		{
			huyChuong.SetSprite(32);
		}
		else
		{
			huyChuong.SetSprite(34);
		}
	}
	/// <summary>
	/// The Android back key closes one thing per press: the detail dialog first, then the level-up
	/// dialog, otherwise it goes to TitleScene through the Loading scene.
	/// </summary>
	private void Update()
	{
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
		{
			if (this.dialogMushroomDetail.activeInHierarchy)
			{
				ControlSound.instance.PlaySoundButtonCancel();
				this.dialogMushroomDetail.SetActive(false);
				this.isShowDialog = false;
			}
			else if (this.dialogLevelUp.activeInHierarchy)
			{
				ControlSound.instance.PlaySoundButtonCancel();
				this.dialogLevelUp.SetActive(false);
				this.isShowDialog = false;
			}
			else
			{
				ControlSound.instance.PlaySoundButtonCancel();
				Common.nameScene = "TitleScene";
				Application.LoadLevel("Loading");
			}
		}
	}
	/// <summary>
	/// EasyTouch events are static, so handlers are added here and removed in UnsubscribeEvent when
	/// this object is disabled or destroyed.
	/// </summary>
	private void OnEnable()
	{
		EasyTouch.On_TouchStart += new EasyTouch.TouchStartHandler(this.On_TouchStart);
		EasyTouch.On_TouchDown += new EasyTouch.TouchDownHandler(this.On_TouchDown);
		EasyTouch.On_TouchUp += new EasyTouch.TouchUpHandler(this.On_TouchUp);
	}
	private void OnDisable()
	{
		this.UnsubscribeEvent();
	}
	private void OnDestroy()
	{
		// Clears the shared harvest data read in Awake, so the next results screen starts from
		// empty lists and a zero fail count.
		Common.soItemThatBai = 0;
		Common.listIdNewMushroomGet.Clear();
		Common.listMushroomGet.Clear();
		this.listMax.Clear();
		this.UnsubscribeEvent();
	}
	/// <summary>
	/// Called from both OnDisable and OnDestroy; removing a handler that is not subscribed has no
	/// effect in C#, so the second call is harmless.
	/// </summary>
	private void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= new EasyTouch.TouchStartHandler(this.On_TouchStart);
		EasyTouch.On_TouchDown -= new EasyTouch.TouchDownHandler(this.On_TouchDown);
		EasyTouch.On_TouchUp -= new EasyTouch.TouchUpHandler(this.On_TouchUp);
	}
	/// <summary>
	/// Records where the press began and where this object was, for On_TouchUp. It shows the
	/// pressed arrow sprite, and the room and collect buttons start a zoom with touch blocked.
	/// </summary>
	public void On_TouchStart(Gesture gesture)
	{
		if (!this.isShowDialog && this.canTouch)
		{
			this.touchBegin = gesture.GetTouchToWorldPoint(10f);
			this.posGame = base.gameObject.transform.position;
			if (gesture.pickedObject == this.buttonNext && this.canSwipe)
			{
				this.tkButtonNext.SetSprite(1);
			}
			else if (gesture.pickedObject == this.buttonPrevious && this.canSwipe)
			{
				this.tkButtonPrevious.SetSprite(1);
			}
			else if (gesture.pickedObject == this.buttonGoRoom)
			{
				ControlSound.instance.PlaySoundButtonClickOther();
				this.canTouch = false;
				this.ZoomInButton(this.buttonGoRoom, 1);
			}
			else if (gesture.pickedObject == this.buttonGoCollect)
			{
				ControlSound.instance.PlaySoundButtonClickOther();
				this.canTouch = false;
				this.ZoomInButton(this.buttonGoCollect, 2);
			}
		}
		// Checked outside the isShowDialog guard because these close buttons are pressed while
		// their dialog is open.
		if (gesture.pickedObject == this.buttonCloseDialogMushroomDetail && this.canTouch)
		{
			ControlSound.instance.PlaySoundButtonCancel();
			this.canTouch = false;
			this.ZoomInButton(this.buttonCloseDialogMushroomDetail, 3);
		}
		else if (gesture.pickedObject == this.buttonCloseLevelUp && this.canTouch)
		{
			ControlSound.instance.PlaySoundButtonCancel();
			this.canTouch = false;
			this.ZoomInButton(this.buttonCloseLevelUp, 4);
		}
		if (gesture.pickedObject == this.hoiThoai)
		{
			ControlSound.instance.PlaySoundButtonClickOK();
		}
	}
	/// <summary>
	/// Keeps the pressed sprite on an arrow while the touch is held over it, if paging is allowed.
	/// </summary>
	public void On_TouchDown(Gesture gesture)
	{
		if (gesture.pickedObject == this.buttonNext && this.canSwipe)
		{
			this.tkButtonNext.SetSprite(1);
		}
		else if (gesture.pickedObject == this.buttonPrevious && this.canSwipe)
		{
			this.tkButtonPrevious.SetSprite(1);
		}
	}
	/// <summary>
	/// A release more than 0.25 world units from the press is a swipe; a shorter one is a tap.
	/// </summary>
	public void On_TouchUp(Gesture gesture)
	{
		this.touchEnd = gesture.GetTouchToWorldPoint(10f);
		if (!this.isShowDialog && this.canTouch)
		{
			if (Mathf.Abs(this.touchEnd.x - this.touchBegin.x) > 0.25f && this.canSwipe)
			{
				// A left swipe targets posGame.x - 6.4, a right swipe targets +6.4. From x 0 a
				// right swipe gives 6.4, which is not below 1, so it is refused; from -6.4 it
				// gives 0 and is accepted. Rounding to one decimal keeps targets on multiples of
				// 6.4 despite float drift.
				if (this.touchEnd.x < this.touchBegin.x)
				{
					this.moveTo = (float)Math.Round((double)(this.posGame.x - this.sizeSwipe), 1);
					if (this.moveTo > -this.swipeEnd)
					{
						this.canSwipe = false;
						base.gameObject.transform.DOMoveX((float)this.moveTo, 0.5f, false).OnStart(new TweenCallback(this.MoveBegin)).OnComplete(new TweenCallback(this.MoveDone));
					}
				}
				else
				{
					this.moveTo = (float)Math.Round((double)(this.posGame.x + this.sizeSwipe), 1);
					if (this.moveTo < 1f)
					{
						this.canSwipe = false;
						base.gameObject.transform.DOMoveX((float)this.moveTo, 0.5f, false).OnStart(new TweenCallback(this.MoveBegin)).OnComplete(new TweenCallback(this.MoveDone));
					}
				}
			}
			else
			{
				// Tapping a card passes the matching entry and its new flag to
				// MushroomDetailScript through static fields, then opens the detail dialog.
				for (int i = 0; i < this.listObjMushroom.Count; i++)
				{
					if (gesture.pickedObject == this.listObjMushroom[i].gameObject && this.canSwipe && this.canTouch)
					{
						ControlSound.instance.PlaySoundButtonClickItem();
						MushroomDetailScript.mushroom = this.listMushroomGetFilter[i];
						if (this.CheckNewMushRoom(this.listMushroomGetFilter[i].Id))
						{
							MushroomDetailScript.isNew = true;
						}
						else
						{
							MushroomDetailScript.isNew = false;
						}
						this.dialogMushroomDetail.SetActive(true);
						this.isShowDialog = true;
					}
				}
				// Arrow taps use the same targets and bounds as swipes; sprite 15 replaces the
				// pressed sprite set on touch start.
				if (gesture.pickedObject == this.buttonNext && this.canSwipe)
				{
					ControlSound.instance.PlaySoundButtonClickOther();
					this.tkButtonNext.SetSprite(15);
					this.moveTo = (float)Math.Round((double)(this.posGame.x - this.sizeSwipe), 1);
					if (this.moveTo > -this.swipeEnd)
					{
						this.canSwipe = false;
						base.gameObject.transform.DOMoveX((float)this.moveTo, 0.5f, false).OnStart(new TweenCallback(this.MoveBegin)).OnComplete(new TweenCallback(this.MoveDone));
					}
				}
				else if (gesture.pickedObject == this.buttonPrevious && this.canSwipe)
				{
					ControlSound.instance.PlaySoundButtonClickOther();
					this.tkButtonPrevious.SetSprite(15);
					this.moveTo = (float)Math.Round((double)(this.posGame.x + this.sizeSwipe), 1);
					if (this.moveTo < 1f)
					{
						this.canSwipe = false;
						base.gameObject.transform.DOMoveX((float)this.moveTo, 0.5f, false).OnStart(new TweenCallback(this.MoveBegin)).OnComplete(new TweenCallback(this.MoveDone));
					}
				}
			}
		}
		// Runs regardless of canTouch and isShowDialog, since canTouch is false while the tutorial
		// runs. Counts past 5 do nothing.
		if (gesture.pickedObject == this.hoiThoai)
		{
			this.stepTutorial++;
			if (this.stepTutorial == 2)
			{
				this.Step2();
			}
			else if (this.stepTutorial == 3)
			{
				this.Step3();
			}
			else if (this.stepTutorial == 4)
			{
				this.Step4();
			}
			else if (this.stepTutorial == 5)
			{
				this.Step5();
			}
		}
	}
	private void IsShowDialog(bool isShow)
	{
		this.isShowDialog = isShow;
	}
	private void MoveDone()
	{
		this.canSwipe = true;
	}
	/// <summary>
	/// Runs as the tween starts, using the target rather than the final position. A target of 0
	/// truncates to 0 and hides previous. Next hides when (int)moveTo equals (int)(-swipeEnd + 1):
	/// for 7 cards, -12.8 and -12.8 both truncate to -12.
	/// </summary>
	private void MoveBegin()
	{
		if ((int)this.moveTo == 0)
		{
			this.buttonPrevious.SetActive(false);
		}
		else if (!this.buttonPrevious.activeInHierarchy)
		{
			this.buttonPrevious.SetActive(true);
		}
		if ((int)this.moveTo == (int)(-this.swipeEnd + 1f))
		{
			this.buttonNext.SetActive(false);
		}
		else if (!this.buttonNext.activeInHierarchy)
		{
			this.buttonNext.SetActive(true);
		}
	}
	/// <summary>
	/// Shrinks the pressed button to 0.95 over 0.25 s; the id is stored because the tween callbacks
	/// take no arguments.
	/// </summary>
	private void ZoomInButton(GameObject button, int _idButton)
	{
		this.idButton = _idButton;
		button.transform.DOScale(0.95f, 0.25f).OnComplete(new TweenCallback(this.ZoomOutButton));
	}
	/// <summary>
	/// Finds the button for the stored id again and scales it back to 1; ZoomDone then runs when
	/// that tween finishes.
	/// </summary>
	private void ZoomOutButton()
	{
		GameObject gameObject = null;
		if (this.idButton == 1)
		{
			gameObject = this.buttonGoRoom;
		}
		else if (this.idButton == 2)
		{
			gameObject = this.buttonGoCollect;
		}
		else if (this.idButton == 3)
		{
			gameObject = this.buttonCloseDialogMushroomDetail;
		}
		else if (this.idButton == 4)
		{
			gameObject = this.buttonCloseLevelUp;
		}
		else if (this.idButton == 5)
		{
			gameObject = this.buttonGoStore;
		}
		gameObject.transform.DOScale(1f, 0.25f).OnComplete(new TweenCallback(this.ZoomOutButton)).OnComplete(new TweenCallback(this.ZoomDone));
	}
	/// <summary>
	/// Restores canTouch, then acts on the id. Scene changes set Common.nameScene and load the
	/// Loading scene, after destroying tk2dcamera at once.
	/// </summary>
	private void ZoomDone()
	{
		this.canTouch = true;
		if (this.idButton == 1)
		{
			// During the tutorial, room goes straight to CollectionScene. Otherwise, Android and
			// iPhone show an interstitial through ShowAds and load no scene here.
			if (PlayerPrefs.GetInt("CGCPBTutorial") == 0)
			{
				Common.nameScene = "CollectionScene";
				UnityEngine.Object.DestroyImmediate(this.tk2dcamera.gameObject);
				Application.LoadLevel("Loading");
			}
			else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				this.imobileAdInterstitial.ShowAds(1);
			}
			else
			{
				Common.nameScene = "CollectionScene";
				UnityEngine.Object.DestroyImmediate(this.tk2dcamera.gameObject);
				Application.LoadLevel("Loading");
			}
		}
		else if (this.idButton == 2)
		{
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				this.imobileAdInterstitial.ShowAds(2);
			}
			else
			{
				Common.nameScene = "PlayScene";
				UnityEngine.Object.DestroyImmediate(this.tk2dcamera.gameObject);
				Application.LoadLevel("Loading");
			}
		}
		else if (this.idButton == 3)
		{
			this.dialogMushroomDetail.SetActive(false);
			this.IsShowDialog(false);
			this.canTouch = true;
		}
		else if (this.idButton == 4)
		{
			this.dialogLevelUp.SetActive(false);
			this.IsShowDialog(false);
		}
		else if (this.idButton == 5)
		{
			UnityEngine.Object.DestroyImmediate(this.tk2dcamera.gameObject);
			Common.nameScene = "StoreScene";
			Application.LoadLevel("Loading");
		}
	}
	/// <summary>
	/// Tutorial step 1: touch is blocked, every listBox collider is off, and the first card and its
	/// children move to the Dialog sorting layer used by textContent.
	/// </summary>
	private void Step1()
	{
		this.tutorial.SetActive(true);
		this.banTay.SetActive(false);
		this.textContent.text = "汚めでとう！\nあなたの一匹目のカビだお";
		this.posMuiTen.localPosition = new UnityEngine.Vector2(2f, -0.18f);
		this.textContent.GetComponent<Renderer>().sortingLayerName = "Dialog";
		this.textContent.GetComponent<Renderer>().sortingOrder = 2;
		this.canTouch = false;
		for (int i = 0; i < this.listBox.Length; i++)
		{
			this.listBox[i].enabled = false;
		}
		this.listObjMushroom[0].GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName = "Dialog";
		this.listObjMushroom[0].GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingOrder = 2;
		this.listObjMushroom[0].transform.Find("BG_Mushroom").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName = "Dialog";
		this.listObjMushroom[0].transform.Find("BG_Mushroom").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingOrder = 1;
		this.listObjMushroom[0].transform.Find("TextWeight").GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerName = "Dialog";
		this.listObjMushroom[0].transform.Find("TextWeight").GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = 2;
		this.listObjMushroom[0].transform.Find("BG_Weight").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName = "Dialog";
		this.listObjMushroom[0].transform.Find("BG_Weight").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingOrder = 1;
		this.listObjMushroom[0].transform.Find("VuongMien").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName = "Dialog";
		this.listObjMushroom[0].transform.Find("VuongMien").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingOrder = 2;
		this.listObjMushroom[0].transform.Find("New").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName = "Dialog";
		this.listObjMushroom[0].transform.Find("New").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingOrder = 2;
		this.listObjMushroom[0].transform.Find("HuyChuong").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName = "Dialog";
		this.listObjMushroom[0].transform.Find("HuyChuong").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingOrder = 3;
	}
	/// <summary>
	/// Returns the first card to the Component layer with its normal orders, and raises the stats
	/// background and text into Dialog.
	/// </summary>
	private void Step2()
	{
		this.listObjMushroom[0].GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName = "Component";
		this.listObjMushroom[0].GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingOrder = 1;
		this.listObjMushroom[0].transform.Find("BG_Mushroom").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName = "Component";
		this.listObjMushroom[0].transform.Find("BG_Mushroom").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingOrder = 0;
		this.listObjMushroom[0].transform.Find("TextWeight").GetComponent<TextMesh>().GetComponent<Renderer>().sortingLayerName = "Component";
		this.listObjMushroom[0].transform.Find("TextWeight").GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = 1;
		this.listObjMushroom[0].transform.Find("BG_Weight").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName = "Component";
		this.listObjMushroom[0].transform.Find("BG_Weight").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingOrder = 0;
		this.listObjMushroom[0].transform.Find("VuongMien").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName = "Component";
		this.listObjMushroom[0].transform.Find("VuongMien").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingOrder = 1;
		this.listObjMushroom[0].transform.Find("New").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName = "Component";
		this.listObjMushroom[0].transform.Find("New").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingOrder = 1;
		this.listObjMushroom[0].transform.Find("HuyChuong").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName = "Component";
		this.listObjMushroom[0].transform.Find("HuyChuong").GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingOrder = 2;
		this.renBg_ThongKe.sortingLayerName = "Dialog";
		this.renBg_ThongKe.sortingOrder = 1;
		this.textThongKe.GetComponent<Renderer>().sortingLayerName = "Dialog";
		this.textThongKe.GetComponent<Renderer>().sortingOrder = 2;
		this.textContent.text = "採取は失敗することもあるお...\nアイテムとエリアの相性が大事！";
		this.posMuiTen.localPosition = new UnityEngine.Vector2(3f, -0.18f);
	}
	/// <summary>
	/// Lowers the stats panel, and raises the weight panel and the progress bar parts into Dialog,
	/// with the face drawn on top at order 5.
	/// </summary>
	private void Step3()
	{
		this.renBg_ThongKe.sortingLayerName = "Default";
		this.renBg_ThongKe.sortingOrder = 1;
		this.textThongKe.GetComponent<Renderer>().sortingLayerName = "Component";
		this.bg_thuduoc.sortingLayerName = "Dialog";
		this.bg_thuduoc.sortingOrder = 1;
		this.textWeight.GetComponent<Renderer>().sortingLayerName = "Dialog";
		this.textWeight.GetComponent<Renderer>().sortingOrder = 2;
		this.textWeightTotal.GetComponent<Renderer>().sortingLayerName = "Dialog";
		this.textWeightTotal.GetComponent<Renderer>().sortingOrder = 2;
		this.progress_bg.sortingLayerName = "Dialog";
		this.progress_bg.sortingOrder = 3;
		this.progress_value.sortingLayerName = "Dialog";
		this.progress_value.sortingOrder = 2;
		this.progress_mirror.sortingLayerName = "Dialog";
		this.progress_mirror.sortingOrder = 1;
		this.progress_face.sortingLayerName = "Dialog";
		this.progress_face.sortingOrder = 5;
		this.textContent.transform.localPosition = new UnityEngine.Vector2(-3.6f, 0f);
		this.textContent.text = "採取したカビの総重量によって\n汚部屋Lv.があがるお。";
		this.posMuiTen.localPosition = new UnityEngine.Vector2(0.65f, -0.18f);
	}
	/// <summary>
	/// Changes only the tutorial text, its position and font size, and the arrow position.
	/// </summary>
	private void Step4()
	{
		this.textContent.transform.localPosition = new UnityEngine.Vector2(-3.53f, 0f);
		this.textContent.fontSize = 38;
		this.textContent.text = "汚部屋Lv.が上がると\nコンビニで買えるアイテムが増えるお";
		this.posMuiTen.localPosition = new UnityEngine.Vector2(3.2f, -0.18f);
	}
	/// <summary>
	/// Returns the weight and progress renderers to Component. It turns off the first card's
	/// collider and turns back on only listBox[0] and touch. hoiThoai is hidden, so no further
	/// steps can run, and banTay is shown.
	/// </summary>
	private void Step5()
	{
		this.bg_thuduoc.sortingLayerName = "Default";
		this.bg_thuduoc.sortingOrder = 1;
		this.textWeight.GetComponent<Renderer>().sortingLayerName = "Component";
		this.textWeightTotal.GetComponent<Renderer>().sortingLayerName = "Component";
		this.progress_bg.sortingLayerName = "Component";
		this.progress_bg.sortingOrder = 2;
		this.progress_value.sortingLayerName = "Component";
		this.progress_value.sortingOrder = 1;
		this.progress_mirror.sortingLayerName = "Component";
		this.progress_mirror.sortingOrder = 0;
		this.progress_face.sortingLayerName = "Component";
		this.progress_face.sortingOrder = 4;
		this.listObjMushroom[0].GetComponent<BoxCollider2D>().enabled = false;
		this.canTouch = true;
		this.listBox[0].enabled = true;
		this.hoiThoai.SetActive(false);
		this.banTay.SetActive(true);
	}
}
