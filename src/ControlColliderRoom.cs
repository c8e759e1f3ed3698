/*
 * Sets up the room play scene and runs its first-play tutorial. Awake publishes the room, coin,
 * face and arrow lists and their colliders through Common. It then handles the daily login bonus
 * and chooses between starting the tutorial, panning the background, or starting play. Touch
 * handlers advance the tutorial through stepTutorial and pay bonus money when OK is pressed. While
 * a dialog or the pan is showing, colliders are off and Common.seeAround is true, which also stops
 * ControlCamera from panning.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ControlColliderRoom : BasePlay
{	public List<GameObject> listRoom, listCoinBonus, listButtonDialog, listEffectThuThap, listFace;
	public GameObject EffectChan, EffectLock;
	public List<GameObject> listMuiTen;
	public GameObject objTextKhoiLuong, objBackground, objMenu;
	public List<GameObject> listDialogStore;
	List<PolygonCollider2D> listCollider2d;
	List<BoxCollider2D> listColliderMenu;
	List<BoxCollider2D> listColliderCoin;
	public GameObject objTongKhoiLuong;
	BoxCollider2D boxMenu;	
	public GameObject dialogBonusMoney, buttonOKBonus;
	public TextMesh textBonus500;
	public GameObject tutorial;
	public TextMesh textContent;
	public Transform posMuiTen;
	public GameObject hoiThoai;
	public Transform banTay;
	public GameObject hieuUngTien3, arasa;
	/// <summary>
	/// Counts taps on hoiThoai. Values 1 to 6 run TutorialStep3, 4_1, 5, 6, 7 and 1 in turn, and
	/// the OK handler reads the count to choose the payout.
	/// </summary>
	int stepTutorial;

	private void Awake()
	{	listCollider2d = new List<PolygonCollider2D>();
		Common.listRoom = listRoom;
		Common.listFace = listFace;
		Common.listHoaThuThap = listEffectThuThap;
		Common.listMuiTen = listMuiTen;

		Common.listColliderRoom = new List<PolygonCollider2D>();
		Common.listColliderCoin = new List<BoxCollider2D>();

		Common.listCoin = listCoinBonus;

		Common.showDebugPlay = false;
		listColliderMenu = new List<BoxCollider2D>();
		listColliderCoin = new List<BoxCollider2D>();
		Common.listControlRoom = new List<ControlRoom>();

		boxMenu = objMenu.GetComponent<BoxCollider2D>();

		for(int i = 0; i < Common.listRoom.Count; i++)
		{	Common.listControlRoom.Add(Common.listRoom[i].GetComponent<ControlRoom>());
			listCollider2d.Add(listRoom[i].GetComponent<PolygonCollider2D>());
			Common.listColliderRoom.Add(Common.listRoom[i].GetComponent<PolygonCollider2D>());
		}

		for(int i = 0; i < Common.listCoin.Count; i++)
		{	listColliderCoin.Add(Common.listCoin[i].GetComponent<BoxCollider2D>());
			Common.listColliderCoin.Add(Common.listCoin[i].GetComponent<BoxCollider2D>());
		}

		Common.win = false;
		// Turning each store dialog on runs its Awake the first time it becomes active; turning it
		// off again leaves it initialised but hidden.
		for(int i = 0; i < listDialogStore.Count; i++){listDialogStore[i].SetActive(true);}
		for(int i = 0; i < listDialogStore.Count; i++){listDialogStore[i].SetActive(false);}

		Common.showDialogItemHoTro = false;

		ControlBonusMoney bonusMoney = new ControlBonusMoney();
		// Only a result of 500 shows the login-bonus dialog.
		int bonus = bonusMoney.BonusMoneyDaily();

		if(Common.quitGame)
		{	if(PlayerPrefs.GetInt("CGCPBTutorial") == 0)
			{	Common.ds.ClearCoin();
				TutorialStep2();

			}else 
			{	tutorial.SetActive(false);
				if(bonus == 500)
				{	textBonus500.GetComponent<Renderer>().sortingLayerName = "Dialog";
					textBonus500.GetComponent<Renderer>().sortingOrder = 4;
					textBonus500.text = "ログインボーナス\n\n\n\n\n\n\n500汚金プレゼント!";
					dialogBonusMoney.SetActive(true);
					Common.seeAround = true;

					// The menu and colliders stay off until OK is pressed. quitGame is still true
					// at that point, so On_TouchUp runs the pan before play starts.
					boxMenu.enabled = false;
					DisableAllCollider();
				}else
				{	dialogBonusMoney.SetActive(false);
					Common.seeAround = true;
					SeeBackground();
					boxMenu.enabled = false;
				}
			}
		}else
		{	tutorial.SetActive(false);
			if(bonus == 500)
			{	textBonus500.GetComponent<Renderer>().sortingLayerName = "Dialog";
				textBonus500.GetComponent<Renderer>().sortingOrder = 4;
				textBonus500.text = "ログインボーナス\n\n\n\n\n\n\n500汚金プレゼント!";
				dialogBonusMoney.SetActive(true);
				Common.seeAround = true;
				DisableAllCollider();
			}else
			{	dialogBonusMoney.SetActive(false);
				// With quitGame unset and no bonus, play starts at once with swiping allowed.
				Common.seeAround = false;
			}
		}

		if(Common.level == 16){EffectChan.SetActive(true); EffectLock.SetActive(false);}

		Common.txtKLRoom = objTextKhoiLuong.GetComponent<TextMesh>();
		Common.str_level = SetLevel(Common.level);
	}

	// Update is called once per frame
	void Update () 
	{	if(Input.GetKeyDown(KeyCode.Escape) && !Common.showDialog && !Common.clickBarItem)
		{	ControlSound.instance.PlaySoundButtonCancel();
			Common.nameScene = "TitleScene";
			Application.LoadLevel("Loading");
		}
	}

	void SeeBackground()
	{	Common.quitGame = false;

		// The background moves linearly over 3 seconds along a Catmull-Rom path through x 3, then
		// -3, then back to 0. OnComplete calls PlayGame, so input stays off until the pan ends.
		// quitGame was cleared first, so later OK presses do not pan again.
		Vector3[] path = new []{new Vector3(3, 0, 0), new Vector3(-3, 0, 0), new Vector3(0, 0, 0)};
		objBackground.transform.DOLocalPath(path, 3f, PathType.CatmullRom, PathMode.Sidescroller2D, 10).SetEase(Ease.Linear).OnComplete(PlayGame);
	}

	void PlayGame()
	{	EnableAllCollider();
		boxMenu.enabled = true;
		Common.seeAround = false;
	}

	void OnEnable()
	{	EasyTouch.On_DoubleTap += On_DoubleTap;
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += On_TouchUp;
	}
		
	void OnDisable()
	{	UnsubscribeEvent();
	}

	void OnDestroy()
	{	UnsubscribeEvent();
	}

	void UnsubscribeEvent()
	{	EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_DoubleTap -= On_DoubleTap;
	}

	void On_TouchStart(Gesture gesture)
	{   if(gesture.pickedObject == buttonOKBonus)
		{	ControlSound.instance.PlaySoundButtonClickTienRoi();

		}else if(gesture.pickedObject == hoiThoai)
		{	ControlSound.instance.PlaySoundButtonClickOK();
		}
	}

	/// <summary>
	/// Maps levels 1 to 16 to their title text; any other level returns an empty string.
	/// </summary>
	protected string SetLevel(int _level)
	{	string str = string.Empty;
		switch(_level)
		{	case 1:
				str = "美部屋";
				break;

			case 2:
				str = "まだまだ";
				break;

			case 3:
				str = "普通";
				break;

			case 4:
				str = "まぁまぁ";
				break;

			case 5:
				str = "そこそこ";
				break;

			case 6:
				str = "あと少し";
				break;

			case 7:
				str = "プレ汚部屋";
				break;

			case 8:
				str = "汚部屋";
				break;

			case 9:
				str = "ハイアマチュア";
				break;

			case 10:
				str = "セミプロ";
				break;

			case 11:
				str = "プロ";
				break;

			case 12:
				str = "トッププロ";
				break;

			case 13:
				str = "カリスマ";
				break;

			case 14:
				str = "師範";
				break;

			case 15:
				str = "レジェンド";
				break;

			case 16:
				str = "神";
				break;
		}

		return str;
	}

	void On_TouchUp(Gesture gesture)
	{	for(int i = 0; i < listButtonDialog.Count; i++)
		{	if(gesture.pickedObject == listButtonDialog[i]){EnableAllCollider(); break;}
		}

		for(int i = 0; i < listEffectThuThap.Count; i++)
		{	if(gesture.pickedObject == listEffectThuThap[i]){DisableAllCollider(); break;}
		}

		if(gesture.pickedObject == buttonOKBonus)
		{	dialogBonusMoney.SetActive(false);
			// In the tutorial, stepTutorial 5 means the login bonus from TutorialStep7, which pays
			// 500 and leads to TutorialStep8. Any other value means the end bonus from
			// TutorialStep1, which pays 200 and finishes through TutorialStep9.
			if(PlayerPrefs.GetInt("CGCPBTutorial") == 0)
			{	if(stepTutorial == 5)
				{	Common.money += 500;
					PlayerPrefs.SetInt("CGCPBMoney", Common.money);
					TutorialStep8();
				}else
				{	Common.money += 200;
					PlayerPrefs.SetInt("CGCPBMoney", Common.money);
					TutorialStep9();
				}
			}else
			{	Common.money += 500;
				PlayerPrefs.SetInt("CGCPBMoney", Common.money);

				if(Common.quitGame)
				{	SeeBackground();
					boxMenu.enabled = false;	
					Common.seeAround = false;
				}else
				{	Common.seeAround = false;
					EnableAllCollider();
				}
			}

		}else if(gesture.pickedObject == hoiThoai)
		{	stepTutorial++;

			if(stepTutorial == 1)
			{	TutorialStep3();

			}else if(stepTutorial == 2)
			{	TutorialStep4_1();

			}else if(stepTutorial == 3)
			{	TutorialStep5();

			}else if(stepTutorial == 4)
			{	TutorialStep6();

			}else if(stepTutorial == 5)
			{	TutorialStep7();

			}else if(stepTutorial == 6)
			{	TutorialStep1();
			}
		}
	}

	/// <summary>
	/// Turns off the room, menu and coin colliders, so rooms and coins ignore taps until
	/// EnableAllCollider runs.
	/// </summary>
	public void DisableAllCollider()
	{	for(int i = 0; i < listCollider2d.Count; i++){listCollider2d[i].enabled =  false;}
		for(int i = 0; i < listColliderMenu.Count; i++){listColliderMenu[i].enabled =  false;}
		for(int i = 0; i < listColliderCoin.Count; i++){listColliderCoin[i].enabled = false;}
	}

	void EnableAllCollider()
	{	for(int i = 0; i < listCollider2d.Count; i++){listCollider2d[i].enabled =  true;}
		for(int i = 0; i < listColliderMenu.Count; i++){listColliderMenu[i].enabled =  true;}
		for(int i = 0; i < listColliderCoin.Count; i++){listColliderCoin[i].enabled = true;}
	}

	void On_DoubleTap(Gesture gesture)
	{
	}

	void TutorialStep1()
	{	tutorial.SetActive(false);

		textBonus500.GetComponent<Renderer>().sortingLayerName = "Dialog";
		textBonus500.GetComponent<Renderer>().sortingOrder = 4;
		textBonus500.fontSize = 35;
		textBonus500.text = "チュートリアル終了ボーナス\n\n\n\n\n\n\n200汚金プレゼント!";
		dialogBonusMoney.SetActive(true);
		Common.seeAround = true;
	}

	void TutorialStep2()
	{	Common.seeAround = false;
		boxMenu.enabled = false;			
		DisableAllCollider();

		tutorial.SetActive(true);
		arasa.SetActive(false);

		banTay.gameObject.SetActive(false);

		textContent.GetComponent<Renderer>().sortingLayerName = "Dialog";
		textContent.GetComponent<Renderer>().sortingOrder = 2;
		textContent.transform.localPosition = new Vector2(-3.55f, 0f);
		textContent.fontSize = 38;

		posMuiTen.localPosition = new Vector2(3.45f, -0.18f);
		textContent.text = "おや、ゴm...荷物に紛れて\nキラキラ光るものが...タップしてみるお";
	}

	void TutorialStep3()
	{	arasa.SetActive(false);
		hoiThoai.SetActive(false);

		// Enables hieuUngTien3's collider, moves banTay under it and bobs it between local y 1.14
		// and 0.9 in an endless yoyo. Because hoiThoai is hidden here, the flow goes on only
		// through the public TutorialStep4, which shows hoiThoai again.
		hieuUngTien3.GetComponent<BoxCollider2D>().enabled = true;
		banTay.transform.parent = hieuUngTien3.transform;
		banTay.gameObject.SetActive(true);
		banTay.localPosition = new Vector2(-0.2f, 1.14f);
		banTay.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
		banTay.DOLocalMoveY(0.9f, 0.6f, false).SetLoops(-1, LoopType.Yoyo);
	}

	public void TutorialStep4()
	{	arasa.SetActive(false);
		tutorial.SetActive(true);	
		hoiThoai.SetActive(true);
		banTay.gameObject.SetActive(false);

		textContent.GetComponent<Renderer>().sortingLayerName = "Dialog";
		textContent.GetComponent<Renderer>().sortingOrder = 2;
		textContent.transform.localPosition = new Vector2(-3.55f, 0f);
		textContent.fontSize = 38;

		posMuiTen.localPosition = new Vector2(1.6f, 0f);
		textContent.text = "なんと！50汚金発見したお！";
	}

	public void TutorialStep4_1()
	{	textContent.text = "汚金はコンビニでアイテムを購入する時に\nひつようだお。";
		posMuiTen.localPosition = new Vector2(-0.79f, -0.18f);
	}

	public void TutorialStep5()
	{	arasa.SetActive(false);
		textContent.fontSize = 38;
		posMuiTen.localPosition = new Vector2(-0.87f, -0.18f);
		textContent.text = "他にも一日一回のログインボーナス、\n広告動画視聴、";
	}

	public void TutorialStep6()
	{	arasa.SetActive(false);
		textContent.fontSize = 36;
		posMuiTen.localPosition = new Vector2(3.45f, -0.18f);
		textContent.text = "MENU→コンビニ→ATMから\n汚金をおろす事(アプリ内課金)もできるお";
	}

	public void TutorialStep7()
	{	tutorial.SetActive(false);

		textBonus500.GetComponent<Renderer>().sortingLayerName = "Dialog";
		textBonus500.GetComponent<Renderer>().sortingOrder = 4;
		textBonus500.fontSize = 35;
		textBonus500.text = "ログインボーナス\n\n\n\n\n\n\n500汚金プレゼント!";
		dialogBonusMoney.SetActive(true);
		// The OK press that follows pays 500, because stepTutorial is 5 here.
		Common.seeAround = true;
	}

	public void TutorialStep8()
	{	tutorial.SetActive(true);
		arasa.SetActive(true);
		hoiThoai.SetActive(true);
		banTay.gameObject.SetActive(false);

		textContent.GetComponent<Renderer>().sortingLayerName = "Dialog";
		textContent.GetComponent<Renderer>().sortingOrder = 2;
		textContent.transform.localPosition = new Vector2(-3.55f, 0f);
		textContent.fontSize = 35;

		posMuiTen.localPosition = new Vector2(3.25f, -0.18f);
		textContent.text = "汚部屋女子の遊び方はわかったかな？\nそれでは皆様素晴らしき汚部屋ライフを！";
		Common.seeAround = true;
	}

	public void TutorialStep9()
	{	Common.seeAround = false;
		tutorial.SetActive(false);
		Common.level = 1;
		PlayerPrefs.SetInt("CGCPBLevel", Common.level);
		PlayerPrefs.SetInt("CGCPBTutorial", 1);
		SeeBackground();
	}
}
