/*
 * Seeds a DataService database and holds the rules that grow, time and score NuoiMoc records.
 * CreateDatabase builds the tables and fills them with rooms, items, support items, mushrooms and
 * a room-by-item grid of values. The timing helpers work on end times: CalculateDateEnd sets them,
 * AddItemHoTro changes them, and XuLyChuoiNgayThang turns a span into countdown text.
 * RandomMushRoom picks which mushroom grows, NhomNam groups mushroom ids, and CalculateKhoiLuong
 * draws a weight for a group. ThangCap turns a total weight into a level stored under a
 * PlayerPrefs key. The class has no fields of its own; state is shared through static Common
 * members (ds, level, str_level, weight lists) and PlayerPrefs.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class BasePlay : MonoBehaviour
{
    /// <summary>
    /// Inserts five rooms, so the room numbers used by InsertDataTableTuongThich and
    /// GetRoomDialogExitsItem are expected to fall in 1 to 5.
    /// </summary>
    private void InsertDataTableRoom(DataService _ds)
    {
        _ds.CreateRoom("ベッド");
        _ds.CreateRoom("テーブル");
        _ds.CreateRoom("カーペット");
        _ds.CreateRoom("クローゼット");
        _ds.CreateRoom("キッチン");
    }

    /// <summary>
    /// Writes a full grid: the first argument runs 1 to 5 and the second 1 to 16, with one call for
    /// each pair, 80 rows in all. These match the counts of rooms and items inserted. Each row is
    /// grouped by its first argument, and a missing pair simply has no row.
    /// </summary>
    private void InsertDataTableTuongThich(DataService _ds)
    {
        // A third argument of 00 is the integer 0; the leading zero has no effect in C#.
        _ds.CreateTuongThich(1, 1, 70);
        _ds.CreateTuongThich(1, 2, 50);
        _ds.CreateTuongThich(1, 3, 40);
        _ds.CreateTuongThich(1, 4, 50);
        _ds.CreateTuongThich(1, 5, 20);
        _ds.CreateTuongThich(1, 6, 40);
        _ds.CreateTuongThich(1, 7, 70);
        _ds.CreateTuongThich(1, 8, 00);
        _ds.CreateTuongThich(1, 9, 00);
        _ds.CreateTuongThich(1, 10, 40);
        _ds.CreateTuongThich(1, 11, 20);
        _ds.CreateTuongThich(1, 12, 40);
        _ds.CreateTuongThich(1, 13, 00);
        _ds.CreateTuongThich(1, 14, 00);
        _ds.CreateTuongThich(1, 15, 40);
        _ds.CreateTuongThich(1, 16, 100);

        _ds.CreateTuongThich(2, 1, 40);
        _ds.CreateTuongThich(2, 2, 70);
        _ds.CreateTuongThich(2, 3, 50);
        _ds.CreateTuongThich(2, 4, 50);
        _ds.CreateTuongThich(2, 5, 70);
        _ds.CreateTuongThich(2, 6, 70);
        _ds.CreateTuongThich(2, 7, 20);
        _ds.CreateTuongThich(2, 8, 40);
        _ds.CreateTuongThich(2, 9, 30);
        _ds.CreateTuongThich(2, 10, 00);
        _ds.CreateTuongThich(2, 11, 00);
        _ds.CreateTuongThich(2, 12, 30);
        _ds.CreateTuongThich(2, 13, 00);
        _ds.CreateTuongThich(2, 14, 00);
        _ds.CreateTuongThich(2, 15, 00);
        _ds.CreateTuongThich(2, 16, 00);

        _ds.CreateTuongThich(3, 1, 40);
        _ds.CreateTuongThich(3, 2, 40);
        _ds.CreateTuongThich(3, 3, 40);
        _ds.CreateTuongThich(3, 4, 70);
        _ds.CreateTuongThich(3, 5, 30);
        _ds.CreateTuongThich(3, 6, 20);
        _ds.CreateTuongThich(3, 7, 20);
        _ds.CreateTuongThich(3, 8, 30);
        _ds.CreateTuongThich(3, 9, 40);
        _ds.CreateTuongThich(3, 10, 20);
        _ds.CreateTuongThich(3, 11, 80);
        _ds.CreateTuongThich(3, 12, 00);
        _ds.CreateTuongThich(3, 13, 50);
        _ds.CreateTuongThich(3, 14, 80);
        _ds.CreateTuongThich(3, 15, 40);
        _ds.CreateTuongThich(3, 16, 40);

        _ds.CreateTuongThich(4, 1, 30);
        _ds.CreateTuongThich(4, 2, 30);
        _ds.CreateTuongThich(4, 3, 30);
        _ds.CreateTuongThich(4, 4, 30);
        _ds.CreateTuongThich(4, 5, 40);
        _ds.CreateTuongThich(4, 6, 30);
        _ds.CreateTuongThich(4, 7, 40);
        _ds.CreateTuongThich(4, 8, 00);
        _ds.CreateTuongThich(4, 9, 00);
        _ds.CreateTuongThich(4, 10, 80);
        _ds.CreateTuongThich(4, 11, 30);
        _ds.CreateTuongThich(4, 12, 00);
        _ds.CreateTuongThich(4, 13, 30);
        _ds.CreateTuongThich(4, 14, 00);
        _ds.CreateTuongThich(4, 15, 90);
        _ds.CreateTuongThich(4, 16, 50);

        _ds.CreateTuongThich(5, 1, 40);
        _ds.CreateTuongThich(5, 2, 40);
        _ds.CreateTuongThich(5, 3, 70);
        _ds.CreateTuongThich(5, 4, 40);
        _ds.CreateTuongThich(5, 5, 20);
        _ds.CreateTuongThich(5, 6, 20);
        _ds.CreateTuongThich(5, 7, 20);
        _ds.CreateTuongThich(5, 8, 80);
        _ds.CreateTuongThich(5, 9, 80);
        _ds.CreateTuongThich(5, 10, 00);
        _ds.CreateTuongThich(5, 11, 00);
        _ds.CreateTuongThich(5, 12, 80);
        _ds.CreateTuongThich(5, 13, 80);
        _ds.CreateTuongThich(5, 14, 40);
        _ds.CreateTuongThich(5, 15, 00);
        _ds.CreateTuongThich(5, 16, 00);
    }

    /// <summary>
    /// Inserts sixteen items in a fixed order. Each item's duration label matches the minutes that
    /// CalculateDateEnd uses for the item number at the same position, so 1 to 4 are 30 minutes and
    /// 15 to 16 are 360 minutes. Reordering these rows without changing that switch would put the
    /// shown label and the real timer out of step.
    /// </summary>
    private void InsertDataTableItem(DataService _ds)
    {
        // A "\n" inside a name is a line break meant for the text display, so it is part of the
        // stored string.
        _ds.CreateItem("枝豆の皮", 2, "30分", 200, 11);
        _ds.CreateItem("飲みかけの発泡酒", 3, "30分", 300, 13);
        _ds.CreateItem("食べかけの\nカップラーメン", 4, "30分", 400, 21);
        _ds.CreateItem("食べかけの\nおつまみ", 6, "30分", 500, 14);
        _ds.CreateItem("使用済みパック", 7, "60分", 600, 30);
        _ds.CreateItem("山盛りの灰皿", 7, "60分", 700, 15);
        _ds.CreateItem("ゴムが緩くなっち\nゃったパンツ", 8, "60分", 800, 18);
        _ds.CreateItem("何かこびりついて\nいるフライパン", 10, "2時間", 900, 28);
        _ds.CreateItem("いつ炊いたか\nわからないご飯", 10, "2時間", 1000, 19);
        _ds.CreateItem("洗濯物の山", 11, "2時間", 1100, 17);
        _ds.CreateItem("吸引力が全くない\n掃除機", 12, "3時間", 1200, 20);
        _ds.CreateItem("捨てられない\n元カレの歯ブラシ", 14, "3時間", 1300, 32);
        _ds.CreateItem("掃除したことが\nないクーラー", 16, "4時間", 1400, 16);
        _ds.CreateItem("異臭のする洗濯機", 18, "4時間", 1500, 29);
        _ds.CreateItem("色んな物が染み\n込んだぬいぐるみ", 18, "6時間", 1800, 33);
        _ds.CreateItem("色んな物が染み\n込んだ寝具カバー", 20, "6時間", 2000, 31);
    }

    /// <summary>
    /// Inserts five support items, whose positions 1 to 5 match the five cases that AddItemHoTro
    /// handles.
    /// </summary>
    private void InsertDataTableItemSupport(DataService _ds)
    {
        _ds.CreateItemSupport("普通のヒーター", 200, 32);
        _ds.CreateItemSupport("ハイパーヒーター", 500, 30);
		_ds.CreateItemSupport("成長促進剤", 200, 29);
		_ds.CreateItemSupport("普通の加湿器", 300, 31);
		_ds.CreateItemSupport("ハイパー加湿器", 1000, 28);
	}

	/// <summary>
	/// Inserts thirty mushrooms. RandomMushRoom returns ids 1 to 30 and NhomNam groups ids 1 to 30,
	/// so adding or removing a row here shifts both of them. Each row starts with the two trailing
	/// integers set to 0.
	/// </summary>
	private void InsertDataTableMushRoom(DataService _ds)
	{
		_ds.CreateMushRoom("フワカビ ( 青 )","結構見かけるカビ。\n性格は大人しく心優しい。\n 皆に愛される天然タイプ。",0,0);
		_ds.CreateMushRoom("フワカビ ( 赤 )","結構見かけるカビ。\n性格はすぐ胞子をばらまきたがる\n凶暴タイプ。",0,0);
		_ds.CreateMushRoom("フワカビ ( 紫 )","結構見かけるカビ。\n性格はネガティブ。\n胞子をばらまきたがる陰湿タイプ。",0,0);
		_ds.CreateMushRoom("伯爵カビ","フレンチに飽き、庶民の味を求めて\n海外からやってきた。\n酔っぱらうと陽気になって\n胞子をばらまきたがる。",0,0);
		_ds.CreateMushRoom("コレステカビ","お肉と油物大好きなカロリーモンスター\nこってりとした味わいが特長。\nおならが超くさい。",0,0);
		_ds.CreateMushRoom("ほろよいカビ","おいしい発泡酒を作ってくれるカビ。\n自らに酔っている節がある。\n楽しいことが大好き。",0,0);
		_ds.CreateMushRoom("意識高いカビ","自分への投資に余念がなく、\n常に自己啓発をしてないと死ぬ。\n実は金欠なのでカップ麺はマスト。\nＳＮＳ上ではグルメ。いいね!",0,0);
		_ds.CreateMushRoom("社畜カビ","悲しきIT戦士。\n常に寝不足で栄養ドリンクの空きビンを\n収集するのが趣味。",0,0);
		_ds.CreateMushRoom("中２カビ","孤高のカビ。\nカップ麺を見ると「†呪われし腐闇騎士\n-Dark Knights-†」の\n人格が現れる。痛々しいですが、５年後\nにはほぼ完治しますので大丈夫です。",0,0);
		_ds.CreateMushRoom("ねこカビ","「ねこ出しときゃいいでしょ」という\n昨今の風潮に一石を投じるカビ。\nチーカマ派。",0,0);
		_ds.CreateMushRoom("ステテコカビ","おっさん化したカビで\nおっさん臭が半端ない。\nおやじギャグが大好きな柿ピー派。\n可愛い若い子の皮膚に寄生するのが夢。",0,0);
		_ds.CreateMushRoom("チキンカビ","皆においしく食べてもらうのが夢な、\nタンパク質大好きな手羽先派。\n※あくまでカビなので注意\n味はこしょうがお好み。",0,0);
		_ds.CreateMushRoom("オシャカビ","お洒落には気をつかうカビ。\nカビのくせにヒアルロン酸大好き。\nお団子がキュート。",0,0);
		_ds.CreateMushRoom("ヤンカビ","リーゼントが自慢な\nヤンキーチックなカビ。\nいつもツレと一緒。\n地元大好き夜露死苦。",0,0);
		_ds.CreateMushRoom("サブカビ","サブカル系なカビ。\n他人と一緒のものを嫌う。\n自分は他のカビとは違うと思っている。",0,0);
		_ds.CreateMushRoom("こばんカビ","宿主に寄生し、\n食いつくすゴクツブシ。\n社会問題にまで発展している。",0,0);
		_ds.CreateMushRoom("暴食カビ","「明日から痩せる」を\n３年間言い続けている。\n目を離すと冷蔵庫はカラッポ！",0,0);
		_ds.CreateMushRoom("むきむきカビ","どんなに力強くこすっても\n中々取れない頑固なカビ。\nタフガイである。",0,0);
		_ds.CreateMushRoom("おばけカビ","存在感が薄いのがコンプレックス。\n「あれ？君いたの？」\nパンツをかぶれば目立つんじゃないか\nと思っている。\u3000",0,0);
		_ds.CreateMushRoom("まろカビ","かつて栄華を極めた平安貴族の幻。\nもう帰る家がないので、\nここに住み着いている。\n西洋パンツがもの珍しいらしい。",0,0);
		_ds.CreateMushRoom("おにカビ","本当は優しいけれど、心を鬼にして\nカビ業に励む。つつくと怒る。\n鬼のパンツと間違えているようだ。",0,0);
		_ds.CreateMushRoom("カビ王子","カビ界の王子。どんなに気品に満ちて\nいても、所詮カビ。みんな自分に\nひれふせばいいと思っているナルシスト系。\n愛馬がフライパンの残飯しか食べないのが\n内心嫌。",0,0);
		_ds.CreateMushRoom("ミイラカビ","放置されすぎて、カビのくせに\nついに干からびてしまった。\nカピカピのカビ。\n乾いたご飯と見分けがつきづらい。",0,0);
		_ds.CreateMushRoom("おかんカビ","たまにやって来ては、文句を言いつつ\n洗濯物をたたむ。\nサンキューマイマザー。",0,0);
		_ds.CreateMushRoom("デクノボーカビ","カビ…じゃない？！\nよくカビと間違われて駆除されている。\n絶滅危惧種。\n掃除機に吸われてもたいてい平気。",0,0);
		_ds.CreateMushRoom("ブライダルカビ","主に引き出物や、元カレの忘れモノから\n発生する。非常に未練がましくて\n毒性が強く、危険。なかなか消えない。",0,0);
		
		// The last four mushrooms, 27 to 30, are the fixed results of items 13 to 16 in
		// RandomMushRoom. CalculateTypeMushRoomSSRe checks for them through the test Id > 26.
		_ds.CreateMushRoom("ロボかび","未来からやってきたハイブリッド微生物\n一気に胞子をまきちらして、人間共の\n脳みそに入ってやろうと考えている。\nクーラーにメカとしての親近感を覚え、\n住み着いている。",0,0);
		_ds.CreateMushRoom("山田","もはやカビじゃない。\nこすると不思議なニオイがする。\n洗濯層の裏側にある黒いカビ(わかめ)\nは、山田から生えている髪の毛。",0,0);
		_ds.CreateMushRoom("忘れられたカビ","恐らく彼は、どこかの片隅に忘れてきた\n夢や、純粋な心の欠片だったりする。\n古いぬいぐるみに潜り込んでは、\n誰かに気づいてもらうのを待っている。",0,0);
		_ds.CreateMushRoom("カビ神","生命の源たるカビの神。\nカビなのに後光がさしている。\n汚部屋の寝具が快適すぎて悟りを開いた\n逸話を持つ。\nカビの前では人類みな平等である。",0,0);
	}

	/// <summary>
	/// Forwards the values unchanged to DataService.CreateNuoiMoc. The end value is passed as an
	/// int, not a DateTime.
	/// </summary>
	public void InsertDataTableNuoiMoc(DataService _ds, int _idRoom, int _idItem, int _idMushRoom, int _dateEnd)
	{
		_ds.CreateNuoiMoc(_idRoom, _idItem, _idMushRoom, _dateEnd);
	}

	public DateTime CalculateDateEnd(DateTime _dateStart, int _idItem)
	{
		// Starts from DateTime.Now, so an item id outside 1 to 16 falls through the switch and
		// returns the current time rather than a time based on _dateStart.
		DateTime _dateEnd = DateTime.Now;
		switch (_idItem)
		{
			// Items are grouped by duration: 1-4 add 30 minutes, 5-7 add 60, 8-10 add 120, 11-12
			// add 180, 13-14 add 240 and 15-16 add 360. For example, a start of 10:00 with item 9
			// gives an end of 12:00.
			case 1:
				_dateEnd = _dateStart.AddMinutes(30);
				break;
			case 2:
				_dateEnd = _dateStart.AddMinutes(30);
				break;
			case 3:
				_dateEnd = _dateStart.AddMinutes(30);
				break;
			case 4:
				_dateEnd = _dateStart.AddMinutes(30);
				break;
			case 5:
				_dateEnd = _dateStart.AddMinutes(60);
				break;
			case 6:
				_dateEnd = _dateStart.AddMinutes(60);
				break;
			case 7:
				_dateEnd = _dateStart.AddMinutes(60);
				break;
			case 8:
				_dateEnd = _dateStart.AddMinutes(120);
				break;
			case 9:
				_dateEnd = _dateStart.AddMinutes(120);
				break;
			case 10:
				_dateEnd = _dateStart.AddMinutes(120);
				break;
			case 11:
				_dateEnd = _dateStart.AddMinutes(180);
				break;
			case 12:
				_dateEnd = _dateStart.AddMinutes(180);
				break;
			case 13:
				_dateEnd = _dateStart.AddMinutes(240);
				break;
			case 14:
				_dateEnd = _dateStart.AddMinutes(240);
				break;
			case 15:
				_dateEnd = _dateStart.AddMinutes(360);
				break;
			case 16:
				_dateEnd = _dateStart.AddMinutes(360);
				break;
		}
		return _dateEnd;
	}

    /// <summary>
    /// Returns _dateStart moved forward by half of the gap between the two times, rounded up to the
    /// second. AddItemHoTro calls it with the current time and the stored end, which halves the
    /// time left.
    /// </summary>
    public DateTime CalculateDateEndItemMPS(DateTime _dateStart, DateTime _dateEnd)
    {
        DateTime _datenow = _dateStart;
        // The sign does not matter, because the sum is passed through Math.Abs. TimeSpan
        // components all share the span's sign, so they add up consistently.
        TimeSpan timeSpan = _dateStart.Subtract(_dateEnd);
        // Builds total seconds only from the Hours, Minutes and Seconds components. Whole days
        // held in the span are not counted.
        int totalSeconds = Math.Abs(timeSpan.Hours * 3600 + timeSpan.Minutes * 60 + timeSpan.Seconds);
        // Subtracting the truncated half keeps the larger half of an odd count. For example, 3601
        // seconds leaves 3601 - 1800 = 1801.
        int totalSecondsConLai = totalSeconds - totalSeconds / 2;

        int hour = 0;
        int min = 0;
        int sec = 0;
        // Splits the remaining seconds into hours, minutes and seconds. For 1801 this gives 0
        // hours, 30 minutes and 1 second, so a start of 10:00:00 returns 10:30:01.
        hour = totalSecondsConLai / 3600;
        min = (totalSecondsConLai - (hour * 3600)) / 60;
        sec = totalSecondsConLai - (hour * 3600) - (min * 60);
        _datenow = _datenow.AddHours(hour);
        _datenow = _datenow.AddMinutes(min);
        _datenow = _datenow.AddSeconds(sec);
        return _datenow;

    }

    /// <summary>
	/// Creates the database.
	/// </summary>
	public void CreateDatabase(DataService _ds)
	{
		// Creates the tables first, and every insert depends on that. The grid from
		// InsertDataTableTuongThich is written only after the rooms and items it is numbered
		// against.
		_ds.CreateDB();
		InsertDataTableRoom(_ds);
		InsertDataTableItem(_ds);
		InsertDataTableMushRoom(_ds);
		InsertDataTableTuongThich(_ds);
        InsertDataTableItemSupport(_ds);
	}
    /// <summary>
    /// Gets the name room of room that have exist at least a item plant.
    /// </summary>
    /// <returns>The room dialog exits item.</returns>
    /// <param name="_ds">_ds.</param>
    /// <param name="_idRoom">_id room.</param>
    public string GetRoomDialogExitsItem(DataService _ds, int _idRoom)
    {
        // Returns an empty string when GetRoom yields no rows.
        string _room = string.Empty;
        IEnumerable<Room> room = _ds.GetRoom(_idRoom);
        // If several rows come back, each one overwrites _room, so the last row's name is
        // returned.
        foreach (Room r in room)
        {
            _room = r.Name;
        }
        return _room;
    }

    /// <summary>
    /// Passes only the record id to DataService.UpdateNuoiMoc; what changes on the record is
    /// decided there.
    /// </summary>
    public void UpdateStatusNuoiMoc(DataService _ds, int _idNuoiMoc)
    {
        _ds.UpdateNuoiMoc(_idNuoiMoc);
    }
    /// <summary>
    /// Forwards the item id and the _hasItem value unchanged to DataService.UpdateItem.
    /// </summary>
    public void UpdateItem(DataService _ds, int _idItem, int _hasItem)
    {
        _ds.UpdateItem(_idItem, _hasItem);
    }
    /// <summary>
    /// Passes both the record id and the room id to DataService.RemoveNuoiMoc.
    /// </summary>
    public void RemoveNuoiMoc(DataService _ds, int _idNuoiMoc, int _idRoom)
    {
        _ds.RemoveNuoiMoc(_idNuoiMoc, _idRoom);
    }
    public void DisableGameObjectDialog(List<GameObject> _listGameObject)
    {
        // Deactivates every object in list order. A null list or a null entry throws.
        for (int i = 0; i < _listGameObject.Count; i++)
        {
            _listGameObject[i].SetActive(false);
        }
    }
    public void CheckThuHoach(IEnumerable<NuoiMoc> _ieNuoiMoc)
    {
        // Does nothing for a null argument. Otherwise it asks Unity to invoke the method named
        // "CheckThuHoach" at once and then every second.
        if(_ieNuoiMoc != null)
        {
            InvokeRepeating("CheckThuHoach", 0.0f, 1.0f);
        }
    }

    /// <summary>
    /// Returns true only when the sequence yields no elements. It walks the whole sequence to
    /// count, and a null argument throws.
    /// </summary>
    public bool checkIeNuoiMoc(IEnumerable<NuoiMoc> _ienumbale)
    {
        int a = 0;
        bool b = false;
        foreach (NuoiMoc t in _ienumbale)
        {
           
                a++;
            
        }
        if (a == 0)
        {
            b = true;
        }
       return b;
    }
    
    /// <summary>
    /// Applies support item _idItem (1 to 5) to the NuoiMoc record _idNuoiMoc through Common.ds.
    /// Items 1 and 2 raise BonusRate, and items 3 to 5 move DateEnd. Any other id reads the record
    /// and changes nothing.
    /// </summary>
    public void AddItemHoTro(int _idItem, int _idNuoiMoc)
    {
        IEnumerable<NuoiMoc> nm = Common.ds.GeNuoiMocBonus(_idNuoiMoc);
        // Reads from the first record only. ElementAt(0) throws when GeNuoiMocBonus returns
        // nothing, so the id must exist. The stored dates are strings and are parsed with the
        // invariant culture.
        DateTime _dateStart = DateTime.Parse(nm.ElementAt(0).DateStart, System.Globalization.CultureInfo.InvariantCulture);
        DateTime _dateEnd = DateTime.Parse(nm.ElementAt(0).DateEnd, System.Globalization.CultureInfo.InvariantCulture);
        // Formatting Now and parsing it back drops the fractional seconds, so later arithmetic
        // starts from a whole second.
        DateTime _datenow = DateTime.Parse(DateTime.Now.ToString());
        switch (_idItem)
        {
            case 1:
                // Adds 10 to BonusRate and caps it at 100. For example, 95 becomes 105 and is then
                // stored as 100. Item 2 does the same with 20.
                int bonusRate1 = nm.ElementAt(0).BonusRate + 10;
                if (bonusRate1 > 100)
                {
                    bonusRate1 = 100;
                }
                Common.ds.UpdateBonusTuongThich(_idNuoiMoc, bonusRate1);
                break;
            case 2:
                int bonusRate2 = nm.ElementAt(0).BonusRate + 20;
                if (bonusRate2 > 100)
                {
                    bonusRate2 = 100;
                }
                Common.ds.UpdateBonusTuongThich(_idNuoiMoc, bonusRate2);
                break;
            case 3:
                // Moves DateEnd 30 minutes earlier. Nothing stops the new end from falling before
                // the start or before now.
                DateTime _dateEndNew = _dateEnd.Add(new TimeSpan(0, -30, 0));
                Common.ds.UpdateDateEnd(_idNuoiMoc, _dateEndNew);
                break;
            case 4:
                // Sets the end to now plus half of the time left. For example, with now at 10:00
                // and the end at 12:00, the new end is 11:00.
                DateTime _dateEndHalf = CalculateDateEndItemMPS(_datenow, _dateEnd);
                Common.ds.UpdateDateEnd(_idNuoiMoc, _dateEndHalf);
                break;
            case 5:
                // Sets DateEnd equal to DateStart, so the end time is already in the past.
                Common.ds.UpdateDateEnd(_idNuoiMoc, _dateStart);
                break;
        }
    }

    /// <summary>
    /// Formats the span as HH:MM:SS when it is negative. A zero or positive span gives "00:00:00".
    /// </summary>
    public string XuLyChuoiNgayThang(TimeSpan span)
    {
        string dateStr = string.Empty;
        // Detects a negative span from the '-' in its text form, which TimeSpan writes only for
        // negative values.
        if (span.ToString().Contains('-'))
        {
            // Negates each component to show the span's size. For example, -01:05:09 becomes
            // "01:05:09". Whole days are left out because Hours stays within 0 to 23.
            dateStr = String.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours * -1, span.Minutes * -1, span.Seconds * -1);
        }
        else
        {
            dateStr = "00:00:00";
        }
        return dateStr;
    }

    /// <summary>
    /// Maps a mushroom id to a group: 1-12 give group 1, 13-21 give 2, 22-26 give 3 and 27-30 give
    /// 4. Any other id, including 0, gives 0. Groups 1 to 4 are the cases that CalculateKhoiLuong
    /// handles.
    /// </summary>
    public int NhomNam(int _idNam)
    {
        int idGroup = 0;
        if (0 < _idNam && _idNam < 13)
        {
            idGroup = 1;
        }
        else if (12 < _idNam && _idNam < 22)
        {
            idGroup = 2;
        }
        else if (21 < _idNam && _idNam < 27)
        {
            idGroup = 3;
        }
        else if (26 < _idNam && _idNam < 31)
        {
            idGroup = 4;
        }
        return idGroup;
    }

    /// <summary>
    /// Draws a weight for group 1 to 4 from the matching Common list. Any other group returns 0.
    /// Each list must hold at least ten entries, because indexes up to 9 are read.
    /// </summary>
    public int CalculateKhoiLuong(int groupNam)
    {
        // Range(0, 10) returns 0 to 9, since the integer upper bound is exclusive. The test
        // rand_fake <= 7 therefore passes for 8 of the 10 values.
        int rand_fake = UnityEngine.Random.Range(0, 10); // Fake tỷ lệ
        int value = 0;
        switch (groupNam)
        {
            case 1: //Group 1
                // With about 80% chance, picks one of the first five entries (indexes 0-4).
                if (rand_fake <= 7)
                {
                    int rand1 = UnityEngine.Random.Range(0, 5);
                    value = Common.listGetKhoiLuongNormal[rand1];
                }
                else
                {
                    int rand2 = UnityEngine.Random.Range(0, 5);
                    // Otherwise, with about 20% chance, picks one of the last five entries. Adding
                    // 5 to Range(0, 5) gives indexes 5 to 9.
                    value = Common.listGetKhoiLuongNormal[rand2 + 5];
                }
                break;

            case 2: // Group 2
                if (rand_fake <= 7)
                {
                    int rand1 = UnityEngine.Random.Range(0, 5);
                    value = Common.listGetKhoiLuongRare[rand1];
                }
                else
                {
                    int rand2 = UnityEngine.Random.Range(0, 5);
                    value = Common.listGetKhoiLuongRare[rand2 + 5];
                }
                break;

            case 3: // Group 3
                if (rand_fake <= 7)
                {
                    int rand1 = UnityEngine.Random.Range(0, 5);
                    value = Common.listGetKhoiLuongSrare[rand1];
                }
                else
                {
                    int rand2 = UnityEngine.Random.Range(0, 5);
                    value = Common.listGetKhoiLuongSrare[rand2 + 5];
                }
                break;

            case 4: // Group 4
                if (rand_fake <= 7)
                {
                    int rand1 = UnityEngine.Random.Range(0, 5);
                    value = Common.listGetKhoiLuongSSrare[rand1];
                }
                else
                {
                    int rand2 = UnityEngine.Random.Range(0, 5);
                    value = Common.listGetKhoiLuongSSrare[rand2 + 5];
                }
                break;
        }
        return value;
    }

    /// <summary>
    /// Rolls whether a mushroom grows on item _typeItem and, if it does, which one. Returns 0 when
    /// the roll fails or the item id is not 1 to 16.
    /// </summary>
    public int RandomMushRoom(int _typeItem, int _tyleNuoiMoc)
    {
        int mushRoomId = 0;

        switch (_typeItem)
        {
            case 1:
                // Range(0, 100) gives 0 to 99, so growth happens with _tyleNuoiMoc percent chance.
                // A rate of 0 never succeeds, and a rate of 100 or more always does.
                int _tyleNuoiMocCaseItem1 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem1 < _tyleNuoiMoc)
                {
                    // The integer Range excludes its upper bound, so items 1 to 7 each pick evenly
                    // among three ids. Item 1 picks from 1-3, item 2 from 4-6, and so on up to
                    // item 7 from 19-21.
                    mushRoomId = UnityEngine.Random.Range(1, 4);
                }
                break;

            case 2:
                int _tyleNuoiMocCaseItem2 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem2 < _tyleNuoiMoc)
                {
                    mushRoomId = UnityEngine.Random.Range(4, 7);
                }
                break;

            case 3:
                int _tyleNuoiMocCaseItem3 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem3 < _tyleNuoiMoc)
                {
                    mushRoomId = UnityEngine.Random.Range(7, 10);
                }
                break;

            case 4:
                int _tyleNuoiMocCaseItem4 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem4 < _tyleNuoiMoc)
                {
                    mushRoomId = UnityEngine.Random.Range(10, 13);
                }
                break;

            case 5:
                int _tyleNuoiMocCaseItem5 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem5 < _tyleNuoiMoc)
                {
                    mushRoomId = UnityEngine.Random.Range(13, 16);
                }
                break;

            case 6:
                int _tyleNuoiMocCaseItem6 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem6 < _tyleNuoiMoc)
                {
                    mushRoomId = UnityEngine.Random.Range(16, 19);
                }
                break;

            case 7:
                int _tyleNuoiMocCaseItem7 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem7 < _tyleNuoiMoc)
                {
                    mushRoomId = UnityEngine.Random.Range(19, 22);
                }
                break;

            case 8:
                int _tyleNuoiMocCaseItem8 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem8 < _tyleNuoiMoc)
                {
                    // Items 8 to 16 each give a single fixed id, from 22 up to 30.
                    mushRoomId = 22;
                }
                break;

            case 9:
                int _tyleNuoiMocCaseItem9 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem9 < _tyleNuoiMoc)
                {
                    mushRoomId = 23;
                }
                break;

            case 10:
                int _tyleNuoiMocCaseItem10 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem10 < _tyleNuoiMoc)
                {
                    mushRoomId = 24;
                }
                break;

            case 11:
                int _tyleNuoiMocCaseItem11 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem11 < _tyleNuoiMoc)
                {
                    mushRoomId = 25;
                }
                break;

            case 12:
                int _tyleNuoiMocCaseItem12 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem12 < _tyleNuoiMoc)
                {
                    mushRoomId = 26;
                }
                break;

            case 13:
                int _tyleNuoiMocCaseItem13 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem13 < _tyleNuoiMoc)
                {
                    mushRoomId = 27;
                }
                break;

            case 14:
                int _tyleNuoiMocCaseItem14 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem14 < _tyleNuoiMoc)
                {
                    mushRoomId = 28;
                }
                break;

            case 15:
                int _tyleNuoiMocCaseItem15 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem15 < _tyleNuoiMoc)
                {
                    mushRoomId = 29;
                }
                break;

            case 16:
                int _tyleNuoiMocCaseItem16 = UnityEngine.Random.Range(0, 100);
                if (_tyleNuoiMocCaseItem16 < _tyleNuoiMoc)
                {
                    mushRoomId = 30;
                }
                break;

        }
        // An id of 0 means nothing grew, and callers need to tell it apart from the real ids 1 to
        // 30.
        return mushRoomId;
    }

    // Hàm Tính tổng số lần trồng khác nhau SRe (Nấm cấp độ 7).
    private bool CalculateTotalMushRoomSRe(int phanTramThuThap)
    {
        // Returns true when the number of distinct owned mushroom ids, counting only rows with
        // SoLuong > 0, reaches phanTramThuThap.
        bool _isThangCap = false;
        List<int> list_different = new List<int>();
        IEnumerable<MushRoom> list_mushroom = Common.ds.GetAllMushRoom();
        foreach (MushRoom m in list_mushroom)
        {
            if (m.SoLuong > 0)
            {
                bool _isAdd = false;
                // The first owned mushroom goes straight into the list, and continue skips the
                // duplicate scan below.
                if (list_different.Count == 0)
                {
                    _isAdd = true;
                    list_different.Add(m.Id);
                    continue;
                }
                else
                {

                    for (int k = 0; k < list_different.Count; k++)
                    {
                        if (list_different[k] == m.Id)
                        {
                            _isAdd = true;
                            break;
                        }
                    }
                }
                if (!_isAdd)
                {
                    list_different.Add(m.Id);
                }
            }
        }
        // A threshold of 0 or less is always met, even when no mushroom is owned.
        if (list_different.Count >= phanTramThuThap)
        {
            _isThangCap = true;
        }

        return _isThangCap;
    }

    // Hàm Tính tổng số lần trồng khác nhau SRe và SSRe (Nấm cấp độ 8).
    private bool CalculateTypeMushRoomSSRe(int phanTramThuThap)
    {
        bool _isThangCap = false;
        List<int> list_different = new List<int>();
        IEnumerable<MushRoom> list_mushroom = Common.ds.GetAllMushRoom();
        // Records whether any owned mushroom has an id above 26. Those ids, 27 to 30, come only
        // from items 13 to 16.
        bool isAdd = false;
        foreach (MushRoom m in list_mushroom)
        {
            if (m.SoLuong > 0)
            {
                bool _isAdd = false;
                if (list_different.Count == 0)
                {
                    _isAdd = true;
                    list_different.Add(m.Id);
                }
                else
                {
                    for (int k = 0; k < list_different.Count; k++)
                    {
                        if (list_different[k] == m.Id)
                        {
                            _isAdd = true;
                            break;
                        }
                    }
                }
                if (!_isAdd)
                {
                    list_different.Add(m.Id);
                }
                // The outer SoLuong check already holds here, so only the id test matters.
                if (m.SoLuong > 0 && m.Id > 26)
                {
                    isAdd = true;
                }
            }
        }
        // Passes only when both conditions hold: enough distinct kinds and at least one mushroom
        // with an id of 27 to 30.
        if (list_different.Count >= phanTramThuThap && isAdd)
        {
            _isThangCap = true;
        }

        return _isThangCap;
    }

    /// <summary>
    /// Maps a total weight to a level from 1 to 16 and stores it under the "CGCPBLevel" PlayerPrefs
    /// key. Returns true only when the weight's band is above Common.level. Common.level must be
    /// current before the call, since it decides whether a band writes anything.
    /// </summary>
    public bool ThangCap(int _tongKhoiLuong)
    {
        int _tongKhoiLuongVienoAn = (int)_tongKhoiLuong;
        bool _isThangLevel = false;
        // The band from 0 to 199 writes level 1 whatever the current level is, and it never
        // reports a level-up.
        if (_tongKhoiLuongVienoAn >= 0 && _tongKhoiLuongVienoAn < 200)
        {
			PlayerPrefs.SetInt("CGCPBLevel", 1);
        }
        else if (_tongKhoiLuongVienoAn >= 200 && _tongKhoiLuongVienoAn < 500)
        {
            // Each band from 2 to 16 writes only when the level would rise. For example, a weight
            // of 650 falls in 500-899, so with Common.level at 2 it stores 3 and returns true.
            // With Common.level at 5 it changes nothing.
            if (Common.level < 2)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 2);
                _isThangLevel = true;
            }

        }
        else if (_tongKhoiLuongVienoAn >= 500 && _tongKhoiLuongVienoAn < 900)
        {
            if (Common.level < 3)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 3);
                _isThangLevel = true;

            }


        }
        else if (_tongKhoiLuongVienoAn >= 900 && _tongKhoiLuongVienoAn < 1400)
        {
            if (Common.level < 4)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 4);
                _isThangLevel = true;

            }


        }
        else if (_tongKhoiLuongVienoAn >= 1400 && _tongKhoiLuongVienoAn < 2100)
        {
            if (Common.level < 5)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 5);
                _isThangLevel = true;


            }

        }
        else if (_tongKhoiLuongVienoAn >= 2100 && _tongKhoiLuongVienoAn < 3000)
        {
            if (Common.level < 6)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 6);
                _isThangLevel = true;
            }

        }
        else if (_tongKhoiLuongVienoAn >= 3000 && _tongKhoiLuongVienoAn < 4100)
        {
            if (Common.level < 7)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 7);
                _isThangLevel = true;

            }

        }
        else if (_tongKhoiLuongVienoAn >= 4100 && _tongKhoiLuongVienoAn < 5500)
        {
            if (Common.level < 8)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 8);
                _isThangLevel = true;
            }

        }
        else if (_tongKhoiLuongVienoAn >= 5500 && _tongKhoiLuongVienoAn < 7200)
        {
            if (Common.level < 9)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 9);
                _isThangLevel = true;

            }

        }
        else if (_tongKhoiLuongVienoAn >= 7200 && _tongKhoiLuongVienoAn < 9200)
        {
            if (Common.level < 10)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 10);
                _isThangLevel = true;
            }

        }
        else if (_tongKhoiLuongVienoAn >= 9200 && _tongKhoiLuongVienoAn < 11500)
        {

            if (Common.level < 11)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 11);
                _isThangLevel = true;

            }


        }
        else if (_tongKhoiLuongVienoAn >= 11500 && _tongKhoiLuongVienoAn < 14100)
        {
            if (Common.level < 12)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 12);
                _isThangLevel = true;

            }



        }
        else if (_tongKhoiLuongVienoAn >= 14100 && _tongKhoiLuongVienoAn < 17100)
        {
            if (Common.level < 13)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 13);
                _isThangLevel = true;
            }

        }
        else if (_tongKhoiLuongVienoAn >= 17100 && _tongKhoiLuongVienoAn < 20400)
        {
            if (Common.level < 14)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 14);
                _isThangLevel = true;
            }

        }
        else if (_tongKhoiLuongVienoAn >= 20400 && _tongKhoiLuongVienoAn < 24000)
        {
            if (Common.level < 15)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 15);
                _isThangLevel = true;

            }

        }
        else if (_tongKhoiLuongVienoAn >= 24000 && _tongKhoiLuongVienoAn < 28000)
        {
            if (Common.level < 16)
            {
				PlayerPrefs.SetInt("CGCPBLevel", 16);
                _isThangLevel = true;
            }

        }
        else if (_tongKhoiLuongVienoAn >= 28000)
        {
			// 28000 and above store the top level, 16, without reporting a level-up.
			PlayerPrefs.SetInt("CGCPBLevel", 16);
        }

        // Reloads the level from PlayerPrefs, so Common.level also picks up the value when no band
        // wrote one. A negative weight matches no band. If the key was never set, GetInt returns 0
        // and SetLevel gives an empty string.
        Common.level = PlayerPrefs.GetInt("CGCPBLevel");
        Common.str_level = SetLevel(Common.level);
        return _isThangLevel;
    }
    /// <summary>
    /// Returns the label for levels 1 to 16, and an empty string for any other value.
    /// </summary>
    protected string SetLevel(int _level)
    {
        string level = string.Empty;
        switch (_level)
        {
            case 1:
                level = "美部屋";
                break;
            case 2:
                level = "まだまだ";
                break;
            case 3:
                level = "普通";
                break;
            case 4:
                level = "まぁまぁ";
                break;
            case 5:
                level = "そこそこ";
                break;
            case 6:
                level = "あと少し";
                break;
            case 7:
                level = "プレ汚部屋";
                break;
            case 8:
                level = "汚部屋";
                break;
            case 9:
                level = "ハイアマチュア";
                break;
            case 10:
                level = "セミプロ";
                break;
            case 11:
                level = "プロ";
                break;
            case 12:
                level = "トッププロ";
                break;
            case 13:
                level = "カリスマ";
                break;
            case 14:
                level = "師範";
                break;
            case 15:
                level = "レジェンド";
                break;
            case 16:
                level = "神";
                break;

        }
        return level;
    }

    /// <summary>
    /// Appends the TextMesh of each object in list order. For an object without one, GetComponent
    /// returns null and that null is appended.
    /// </summary>
    public void AddListTextMesh(List<TextMesh> listTextMesh, List<GameObject> _listObj)
    {
        for (int i = 0; i < _listObj.Count; i++)
        {
            listTextMesh.Add(_listObj[i].GetComponent<TextMesh>());
        }
    }

    /// <summary>
    /// Does exactly what AddListTextMesh does, fetching UnityEngine's TextMesh component for each
    /// object.
    /// </summary>
    public void AddListTk2dTextMesh(List<TextMesh> listTextMesh, List<GameObject> _listObj)
    {
        for (int i = 0; i < _listObj.Count; i++)
        {
            listTextMesh.Add(_listObj[i].GetComponent<TextMesh>());
        }
    }
}
