/*
 * Shows a fixed Japanese legal notice split across two text meshes drawn on the Effect sorting
 * layer, and closes itself back to the buy-money dialog on a cancel tap or the Escape key. Awake
 * hides that dialog and fetches the TextMesh and Renderer from rules and rules2, and Start fills
 * in their text. The touch handler is attached only while the object is enabled. Closing plays the
 * cancel sound, reactivates dialogBuyMoney and deactivates this object, which runs OnDisable and
 * detaches the handler.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class RulesScript : MonoBehaviour {

	private TextMesh textRules;
	private TextMesh textRules2;

	public Renderer renderTxtRules;
	public Renderer renderTxtRules2;

	public GameObject btnCancel;

	public GameObject dialogBuyMoney;
	public GameObject rules;
	public GameObject rules2;

	// Use this for initialization
	public void Awake () {
		dialogBuyMoney.SetActive (false);

		// Awake overwrites the inspector-assigned renderTxtRules fields with the renderers found
		// on rules and rules2. Order 5 on the Effect layer makes the text draw over lower orders
		// on that layer.
		textRules = rules.GetComponent<TextMesh>();
		renderTxtRules = rules.GetComponent<Renderer>();
		renderTxtRules.sortingLayerName = "Effect";
		renderTxtRules.sortingOrder = 5;

		textRules2 = rules2.GetComponent<TextMesh>();
		renderTxtRules2 = rules2.GetComponent<Renderer>();
		renderTxtRules2.sortingLayerName = "Effect";
		renderTxtRules2.sortingOrder = 5;
	}

	public void Start () {
		// The notice ends partway through item 8 here, and textRules2 carries its remaining lines.
		// Line breaks are written in by hand because TextMesh does not wrap text.
		textRules.text = "◙「特定商取引に関する法律」及び「資金決済に関\n"
							 + "する法律」に基づく表示\n\n"
							 + "1．販売価格（役務の対価）\n"
							 + "汚部屋女子の購入画面にて記載のとおり\n\n"
							 + "2．対価の支払時期・方法\n"
							 + "Google Inc.及びお客様が選択した支払い方法に\n"
							 + "関するクレジットカード会社の規約に基づく。\n\n"
							 + "3．商品の引渡時期（役務の提供時期）\n"
							 + "購入後直ちに。\n\n"
							 + "4．返金の特約\n"
							 + "本アプリの特性上、法令において特に義務付けら\n"
							 + "れる場合を除き、返金はいたしません。\n"
							 + "一旦購入していただいたアイテム､及びアイテム\n"
							 + "を使った個別有料サービスの購入撤回・解除・取\n"
							 + "消等はできませんので、予め御了承ください。\n\n"
							 + "5．事業者の名称・住所・代表者名・お問合せ先\n"
							 + "名称：株式会社CYVAVEL\n"
							 + "住所：\n"
							 + "（事務所所在地）〒000-0000見本県見本市架空\n"
							 + "町1－2－3\n"
							 + "（本店所在地）〒000-0000\u3000見本県見本市中央区\n"
							 + "架空1－2－3\n"
							 + "代表者：山田太郎\n"
							 + "お問合せ先：00-0000-0000\t\n\n"
							 + "6．販売価格（役務の対価）以外にお客様にご負\n"
							 + "担頂く金額\n"
							 + "本アプリ、ならびに、コンテンツのダウンロード\n"
							 + "及びアプリケーション動作時における通信にお\n"
							 + "ける通信に必要な通信料。\n\n"
							 + "7．サービス内容に瑕疵がある場合の責任弊社は、\n"
							 + "本サービスについて、その完全性、正確性、有\n"
							 + "用性等に関するいかなる保証もいたしません。\n"
							 + "また、弊社が責任を負う場合でも、責任の範囲は、\n"
							 + "お客様に生じた現実且つ直接の損害の範囲の限\n"
							 + "り、弊社の予見の有無にかかわらず、\n"
							 + "特別の事情から生じた損害、逸失利益、間接損害、\n"
							 + "その他の損害について弊社は一切の責任を負わ\n"
							 + "ないものとします。\n"
							 + "但し弊社の故意又は重大な過失による場合はこの\n"
							 + "限りではありません。\n\n"
							 + "8．本サービス及び前払式支払手段を利用可能な\n"
							 + "動作環境\t\n";
		textRules2.text = "対応端末：Android4.0以上を搭載のスマートフ\n"
										+ "ォン。ただしすべての該当端末での動作を保証す\n"
										+ "るものではありません。";
	}

	void OnEnable(){
		// The handler is removed in both OnDisable and OnDestroy. Removing a C# event handler that
		// is not attached has no effect, so the second removal does nothing.
		EasyTouch.On_TouchStart += On_TouchStart;
	}
	
	void OnDisable(){
		UnsubscribeEvent();	
	}
	
	void OnDestroy(){
		UnsubscribeEvent();	
	}
	
	void UnsubscribeEvent(){
		EasyTouch.On_TouchStart -= On_TouchStart;
	}


	void On_TouchStart( Gesture gesture){	
		// Only a tap on btnCancel reacts. Deactivating this object also runs OnDisable, so later
		// touches no longer reach this handler.
		if(gesture.pickedObject == btnCancel) {
			ControlSound.instance.PlaySoundButtonCancel ();
			dialogBuyMoney.SetActive (true);

			gameObject.SetActive(false);
		}
	}
	void Update () {
		// Escape, which is the Android back key, takes the same path as the cancel button.
		if(Input.GetKeyDown(KeyCode.Escape)) {

			ControlSound.instance.PlaySoundButtonCancel ();
			
			dialogBuyMoney.SetActive (true);
			
			gameObject.SetActive(false);
		}
	}
}
