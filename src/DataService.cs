using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using SQLite4Unity3d;
using System.IO;

public class DataService  {
	
	private SQLiteConnection _connection;
	private BasePlay basePlay;
	public DataService(string DatabaseName){	
		#if UNITY_EDITOR
			var dbPath = string.Format(@"Assets/StreamingAssets/{0}", DatabaseName);
		#else
		// check if file exists in Application.persistentDataPath
		var filepath = string.Format("{0}/{1}", Application.persistentDataPath, DatabaseName);
		
		if (!File.Exists(filepath))
		{
			// if it doesn't ->
			// open StreamingAssets directory and load the db ->
			#if UNITY_ANDROID
			var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + DatabaseName);  // this is the path to your StreamingAssets in android
			while (!loadDb.isDone) { }
			// then save to Application.persistentDataPath
			File.WriteAllBytes(filepath, loadDb.bytes);
			#elif UNITY_IOS
			 var loadDb = Application.dataPath + "/Raw/" + DatabaseName;  // this is the path to your StreamingAssets in iOS
                // then save to Application.persistentDataPath
			File.Copy(loadDb, filepath);
			#endif
		}
		var dbPath = filepath;
		#endif
		// A database file that is not there yet is created here and seeded; an existing one is kept.
		bool isNewDatabase = !File.Exists(dbPath);
		_connection  = new SQLiteConnection(dbPath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false);
		if (isNewDatabase) {
			new BasePlay().CreateDatabase(this);
		}
	}
	public void CreateDB(){
		_connection.CreateTable<Room>();
		_connection.CreateTable<Item>();	
		_connection.CreateTable<MushRoom>();	
		_connection.CreateTable<NuoiMoc>();	
		_connection.CreateTable<DoTuongThich>();	
		_connection.CreateTable<HasMushRoom>();
		_connection.CreateTable<ItemSupport>();	
		_connection.CreateTable<CoinBonus> ();
	}
	public IEnumerable<Room> GetRoom(int _idRoom){
		return _connection.Table<Room>().Where(x => x.Id == _idRoom);
	}
	public IEnumerable<CoinBonus> GetCoin(int _idRoom){
		return _connection.Table<CoinBonus>().Where(x => x.Id == _idRoom);
	}
	public IEnumerable<HasMushRoom> GetAllHasMushRoom(){
		return _connection.Table<HasMushRoom>();
	}
	public IEnumerable<Item> GetItem(int _idItem){
		return _connection.Table<Item>().Where(x => x.Id == _idItem);
	}
	public IEnumerable<ItemSupport> GetItemSupport(int _idItem){
		return _connection.Table<ItemSupport>().Where(x => x.Id == _idItem);
	}
	public IEnumerable<Item> GetAllItem(){
		return _connection.Table<Item>();
	}
	public IEnumerable<ItemSupport> GetAllItemHoTro(){
		return _connection.Table<ItemSupport>();
	}
	public IEnumerable<MushRoom> GetAllMushRoom(){
		return _connection.Table<MushRoom>();
	}
	public IEnumerable<MushRoom> GetAllMushRoomID(int _id){
		return _connection.Table<MushRoom>().Where(x => x.Id == _id);
	}
	public IEnumerable<NuoiMoc> GetNuoiMoc(int _idRoom){
		return _connection.Table<NuoiMoc>().Where(x => x.IdRoom == _idRoom);
	}
	public IEnumerable<NuoiMoc> GetAllNuoiMoc(){
		return _connection.Table<NuoiMoc>();
	}
	public IEnumerable<NuoiMoc> GeNuoiMocBonus(int _idNuoiMoc){
		return _connection.Table<NuoiMoc>().Where(x => x.Id == _idNuoiMoc);
	}
	public IEnumerable<DoTuongThich> GetDoTuongThich(int _idRoom){
		return _connection.Table<DoTuongThich>().Where(x => x.IdRoom == _idRoom);
	}
	public IEnumerable<DoTuongThich> GetDoTuongThichRoom(int _idItem){
		return _connection.Table<DoTuongThich>().Where(x => x.IdItem == _idItem);
	}
	public Room CreateRoom(string _name){
		var r = new Room{
			Name = _name
		};

		_connection.Insert(r);
		return r;
	}
		public HasMushRoom CreateHasMushRoom(int _idMushRoom, int _khoiLuong){
		var r = new HasMushRoom{
			IdMushRoom = _idMushRoom,
			KhoiLuong = _khoiLuong
		};

		_connection.Insert(r);
		return r;
	}
	public Item CreateItem(string _name, int _weight, string _timeMinute, int _price, int _spriteID){
		var i = new Item{
			Name = _name,
			KhoiLuong = _weight,
			TimeMinute = _timeMinute,
			Price = _price,
			SpriteID = _spriteID,
			HasItem = 0
		};
			_connection.Insert(i);
		return i;
	}
	public CoinBonus CreateCoin(int _id, string _date, int _coin){
		var i = new CoinBonus{
			Id = _id,
			DateStart = _date,
			Coin = _coin,
			FirstGet = 50
		};
		
		_connection.Insert(i);
		return i;
	}
	public MushRoom CreateMushRoom(string _name, string _description, int _khoiLuong, int _soLuong){
		var m = new MushRoom{
			Name = _name,
			Description = _description,
			KhoiLuong = _khoiLuong,
			SoLuong = _soLuong,
			NewMushRoom = 0
		};
		
		_connection.Insert(m);
		return m;
	}
	public NuoiMoc CreateNuoiMoc(int _idRoom, int _idItem, int _idMushRoom, int _dateEnd){
		basePlay = new BasePlay();
		var n = new NuoiMoc{
			IdRoom = _idRoom,
			IdMushRoom = _idMushRoom,
			IdItem = _idItem,
			DateStart = System.DateTime.Now.ToString("MM/dd/yyyy H:mm:ss"),
			DateEnd = basePlay.CalculateDateEnd(System.DateTime.Now, _dateEnd).ToString("MM/dd/yyyy H:mm:ss"),
			Status = 0,
			BonusRate = 0,
			StatusUp = 0
		};
			_connection.Insert(n);
		return n;
	}
	public DoTuongThich CreateTuongThich(int _idRoom, int _idItem, int _phanTramTuongThich){
		var d = new DoTuongThich{
			IdRoom = _idRoom,
			IdItem = _idItem,
			PhanTramTuongThich = _phanTramTuongThich
		};
			
			_connection.Insert(d);
		return d;
	}
	public ItemSupport CreateItemSupport(string _name, int _price, int _spriteID){
		var i = new ItemSupport{
			Name = _name,
			Status = 0,
			Price = _price,
			SpriteID = _spriteID,
			HasItem = 0
		};

			_connection.Insert(i);
		return i;
	}
	public IEnumerable<NuoiMoc> UpdateNuoiMoc(int _idNuoiMoc)
	{
		return _connection.Query<NuoiMoc>("UPDATE NuoiMoc SET Status = ? WHERE Id = ?", 1, _idNuoiMoc);
	}
	public IEnumerable<CoinBonus> UpdateGetCoin(int _id,int _coin)
	{
		return _connection.Query<CoinBonus>("UPDATE CoinBonus SET Coin = ? WHERE Id = ?", _coin, _id);
	}
	public IEnumerable<CoinBonus> UpdateNhatCoin(int _id,string _dateStart)
	{
		return _connection.Query<CoinBonus>("UPDATE CoinBonus SET DateStart = ?,Coin=0,FirstGet=0 WHERE Id = ?", _dateStart, _id);
	}
	public void ClearCoin(){
		 _connection.Query<HasMushRoom>("DELETE FROM CoinBonus");
	}
	public IEnumerable<CoinBonus> UpdateNhatTien(int _id,string _dateStart)
	{
		return _connection.Query<CoinBonus>("UPDATE CoinBonus SET DateStart = ?,Coin=0 WHERE Id = ?", _dateStart, _id);
	}
	public IEnumerable<NuoiMoc> UpdateBonusTuongThich(int _idNuoiMoc, int _phanTramTươngThich)
	{
		return _connection.Query<NuoiMoc>("UPDATE NuoiMoc SET BonusRate = ? WHERE Id = ?", _phanTramTươngThich, _idNuoiMoc);
	}
	public IEnumerable<NuoiMoc> UpdateDateEnd(int _idNuoiMoc, DateTime _dateEnd)
	{
		var dateString = _dateEnd.ToString("MM/dd/yyyy H:mm:ss");
		return _connection.Query<NuoiMoc>("UPDATE NuoiMoc SET DateEnd = ? WHERE Id = ?",dateString, _idNuoiMoc);
	}
	public IEnumerable<NuoiMoc> UpdateDateEndDebug(int _idNuoiMoc, string _dateEnd)
	{
		return _connection.Query<NuoiMoc>("UPDATE NuoiMoc SET DateEnd = ? WHERE Id = ?",_dateEnd, _idNuoiMoc);
	}
	public IEnumerable<NuoiMoc> UpdateStatusItemUp(int id)
	{
		return _connection.Query<NuoiMoc>("UPDATE NuoiMoc SET StatusUp = 1 WHERE Id = ?",id);
	}
	public IEnumerable<Item> UpdateSoLuongItem(int _idItem, int _soLuong)
	{
		return _connection.Query<Item>("UPDATE Item SET HasItem = ? WHERE Id = ?", _soLuong, _idItem);
	}
	public IEnumerable<Item> UpdateSoLuongItemSupport(int _idItem, int _soLuong)
	{
		return _connection.Query<Item>("UPDATE ItemSupport SET HasItem = ? WHERE Id = ?", _soLuong, _idItem);
	}
	public IEnumerable<Item> UpdateTrangThaiItem(int _idItem)
	{
		return _connection.Query<Item>("UPDATE Item SET Status = 1 WHERE Id = ?", _idItem);
	}
	public IEnumerable<MushRoom> UpdateKhoiLuongNam(int _idNamMoc, int _khoiLuong, int _soLuong)
	{
		return _connection.Query<MushRoom>("UPDATE MushRoom SET KhoiLuong = ? , SoLuong = ? WHERE Id = ?",  _khoiLuong, _soLuong, _idNamMoc);
	}
	public IEnumerable<MushRoom> UpdateSoLuongNam(int _idNamMoc, int _soLuong)
	{
		return _connection.Query<MushRoom>("UPDATE MushRoom SET SoLuong = ? WHERE Id = ?", _soLuong, _idNamMoc);
	}
	public IEnumerable<MushRoom> UpdateHasNewNam(int _idNamMoc, int _newMushRoom)
	{
		return _connection.Query<MushRoom>("UPDATE MushRoom SET NewMushRoom = ? WHERE Id = ?", _newMushRoom, _idNamMoc);
	}
	public IEnumerable<Item> UpdateItem(int _idNuoiMoc, int _hasItem)
	{
		return _connection.Query<Item>("UPDATE Item SET HasItem = ? WHERE Id = ?", _hasItem, _idNuoiMoc);
	}
	public IEnumerable<NuoiMoc> RemoveNuoiMoc(int _idNuoiMoc, int _idRoom)
	{
		return _connection.Query<NuoiMoc>("DELETE from NuoiMoc WHERE Id = ? and IdRoom= ?", _idNuoiMoc, _idRoom);
	}
	public IEnumerable<MushRoom> SoluongNam(int _idNam, int _slNam)
	{
		return _connection.Query<MushRoom>("UPDATE MushRoom SET SoLuong = ? WHERE Id = ?", _slNam, _idNam);
	}
	public IEnumerable<DoTuongThich> DoTuongThich(int _idRoom, int _idItem)
	{
		return _connection.Query<DoTuongThich>("Select * from Dotuongthich WHERE IdRoom=? and IdItem=?", _idRoom, _idItem);
	}
	
	public void ClearData()
		{
			
			_connection.Query<HasMushRoom>("DELETE FROM HasMushRoom");
			for (int i = 1; i < 31; i++) {
				_connection.Query<MushRoom>("Update MushRoom SET KhoiLuong=0 ,SoLuong=0,NewMushRoom=0 where ID=?", i);
			}
		}
    
}
