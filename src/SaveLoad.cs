/*
 * Holds one player's save state in a lazily created singleton: options, level and score,
 * currencies, paddles, per-character and per-pet arrays, shop flags and a reserved int block.
 * Several values are stored in a 16-bit half-swapped form and reach callers only through getter
 * and setter pairs that undo the swap. Init fills first-run defaults, and CopyToBuff and
 * CopyFromBuff write and read the whole state as a fixed-order byte layout that must stay
 * identical on both sides. Load_Data and Save_Data start the exchange through netManager, and Copy
 * replaces the singleton with an object deserialized from a stream.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;


/// <summary>
/// The Serializable attribute is what lets Copy rebuild a whole instance with BinaryFormatter.
/// </summary>
[System.Serializable]
internal class SaveLoad {

	/// <summary>
	/// Indices into _reservedData; each entry has its own Get_/Set_ pair.
	/// </summary>
	public enum _eRservedValue {
		_PreLevel = 0,
		_PreTotalBreakBlock=1,
		_PreMaxScore=2,
		_PreWeek=3,
		_NoAd=4,
		_NoGames=5,
		_Notice=6
	}

	/// <summary>
	/// Values stored in option_langcode; Init picks en, and Get_LangName turns a stored value back
	/// into a short name.
	/// </summary>
	public enum _eCountryCode {
		kr 			= 0x6B007200,
		en 			= 0x75007300,
		jp 			= 0x6A007000,
		cn 			= 0x63006E00,
		fr			= 0x499602D2,
		du			= 0x499602D3,
		es			= 0x499602D4,
		ru			= 0x499602D5,
		it			= 0x499602D6,
		pt			= 0x499602D7,
	}

	/////////////////////////
	//Singleton
	
	private static SaveLoad _instance = null;	
	
	//-------------------------
	//Save Data
	private int    		save;
	/// <summary>
	/// Set true only by Init or by CopyFromBuff when the stored flag is 1; CopyToBuff writes it as
	/// 1 or 0.
	/// </summary>
	private bool		bInit = false;
	public  int    		option_sound;
	public  int    		option_effect;
	public  int    		option_vibration;
	public  int    		option_speed;
	public  int    		option_control;
	public  int    		option_push;
	public  int    		option_langcode;
	/// <summary>
	/// Kept in swapped form; read and write it through Get_Level and Set_Level, never directly.
	/// </summary>
	public	int			_sw_level;
	public  int    		level_value = 0;
	/// <summary>
	/// Swapped form of the current max score, reached through Get_CurMaxScore and Set_CurMaxScore.
	/// </summary>
	private int    		_sw_max_score;
	public  int    		treasure_point = 0;
	public  int    		treasure_count = 0;
	public 	int    		firsthelp = 2;
	
	/// <summary>
	/// The gold total is split across coin1 and coin2; only their sum, from Load_Gold, is
	/// meaningful.
	/// </summary>
	public  int    		coin1 = 0;
	public  int    		coin2 = 0;
	/// <summary>
	/// Ruby total split the same way as gold, summed by Load_Ruby.
	/// </summary>
	public  int    		ruby1 = 0;
	public  int    		ruby2 = 0;
	public	int			selectchr = 0;
	public	int			selectpet = 0;
	/// <summary>
	/// Free paddle count; paddlebuy holds bought ones, and Get_Paddle returns their sum.
	/// </summary>
	public	int			paddle;
	public	int			paddlebuy = 0;
	/// <summary>
	/// Both times travel as seconds from one fixed reference instant in CopyToBuff and
	/// CopyFromBuff.
	/// </summary>
	public	DateTime	timepaddelTime;
	public	DateTime	dailygiftTime;

	public  int[]  		pet_buy;
	public  int[]  		pet_shop;
	public  int[]  		pet_level;

	public  int[] 		chr_buy;
	public  int[] 		chr_level;	
	public  int[] 		chr_hp;

	public  int 		chr_skill1_level;
	public  int 		chr_skill2_level;
	public  int 		chr_skill3_level;
	public  int[] 		chr_skill4_level;
	public  int 		chr_skill5_level = 0;

	public  int[] 		baobab_info;	
	public  int[] 		menuitem_buy;	
	public  int[] 		menuitem_select;
	
	public  int[] 		shopitem_buy;
	
	public  int    		mRegist = 0;
	
	public  int    		countryCode = 0;

	/// <summary>
	/// Sizes of the shop arrays and the character and pet arrays; the serializer loops hard-code 10
	/// and 64, so these must match them.
	/// </summary>
	private int			shop_count = 10;
	private int			chrNpet_count = 64;
		
	/// <summary>
	/// Rank fields are kept swapped; Init sets rank level to 1 through Set_RankLevel.
	/// </summary>
	private	int			_sw_myRankLevel = 1;
	private int 		_sw_myRankScore = 0;
	private int 		_sw_myRankChar = 0;
	private int 		_sw_myRankPet = 0;
	public  int			review = 0;

	//Total Break Block
	private int m_iTotalBreakBlockNum;
	private int m_iBreakBlockNum;
	
	//Reserved
	//0 : PreLevel
	//1 : TotalBreakBlock
	//2 : PreMaxScore
	//3 : PreWeek
	//4 : NoAD
	//5 : NoGames
	//6 : Notice
	//
	private int[] 		_reservedData = new int[ 63 ];
	
	
	/// <summary>
	/// Allocates every array at its fixed size so Init and CopyFromBuff can index them without null
	/// checks.
	/// </summary>
	public SaveLoad() : base() {
		pet_buy     = new int[chrNpet_count];
		pet_shop    = new int[chrNpet_count];
		pet_level   = new int[chrNpet_count];
		chr_buy     = new int[chrNpet_count];
		chr_level   = new int[chrNpet_count];
		chr_hp		= new int[chrNpet_count];
		chr_skill4_level	= new int[chrNpet_count];

		shopitem_buy= new int[shop_count];
		baobab_info = new int[shop_count];
		menuitem_buy= new int[shop_count];
		menuitem_select= new int[shop_count];
	}
	
	private static uint _h = 0xFFFF0000;
	private static uint _l = 0x0000FFFF;
	/// <summary>
	/// Exchanges the high and low 16-bit halves, so 0x00010002 becomes 0x00020001; applying it
	/// twice gives back the input, which is why each setter and getter pair round-trips.
	/// </summary>
	private int _SwapInt32(int ivalue)
	{
		uint temp = 0;
		temp= (((uint)ivalue<<16) & _h) | (((uint)ivalue>>16) & _l);
		return (int)temp;
	}
	
	/// <summary>
	/// Creates the instance on first access; Copy may later replace the object this returns.
	/// </summary>
	public static SaveLoad instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new SaveLoad();
			}
			
			return _instance;
		}
	}
	
	
	////////////////////////////
	/// Option Setting
	////////////
	public int Get_LangCode()
	{
		return option_langcode;
	}
	
	public void Set_LangCode(int countryCode)
	{
		option_langcode = countryCode;
	}
	
	/// <summary>
	/// Reads the singleton's code, not this object's; kr, en, jp, du, fr and ru have names here,
	/// and every other code, including cn, es, it and pt, falls to "en".
	/// </summary>
	public string Get_LangName()
	{
		switch((_eCountryCode)instance.Get_LangCode())
		{
		case _eCountryCode.kr :
			return "kr";
		case _eCountryCode.en :
			return "en";
		case _eCountryCode.jp :
			return "jp";
		case _eCountryCode.du :
			return "du";
		case _eCountryCode.fr :
			return "fr";
		case _eCountryCode.ru :
			return "ru";
		default:
			return "en";
		}
	}
	
	/// <summary>
	/// Returns the field directly, so it is null until the instance getter or Copy has run.
	/// </summary>
	public SaveLoad GetInstance()
	{
		return _instance;
	}
	
	/////////////////////////////////
	//Set /Get Totoal Break Block Num
	public int Get_TotalBreakBlockNum()
	{
		return m_iTotalBreakBlockNum;
	}
	
	/// <summary>
	/// Adds to the running total and returns the new total; Get_TotalBreakBlock reads the same
	/// field.
	/// </summary>
	public int Add_TotalBreakBlockNum(int breakNum)
	{
		m_iTotalBreakBlockNum += breakNum;
		
		return m_iTotalBreakBlockNum;
	}

	public int Get_BreakBlockNum()
	{
		return m_iBreakBlockNum;
	}
	
	public int Add_BreakBlockNum( int breakNum )
	{
		m_iBreakBlockNum += breakNum;
		
		return m_iBreakBlockNum;
	}

	public void Set_BreakBlockNum( int breakNum )
	{
		m_iBreakBlockNum = breakNum;
	}

	//-------------------------
	//Copy Data	
	public void Copy(MemoryStream stream)
	{
		BinaryFormatter bf = new BinaryFormatter();
		
		//Header bypass
		stream.Seek(4,SeekOrigin.Begin);
	
		// Replaces the singleton, so references taken earlier from instance still point at the old
		// object.
		_instance = (SaveLoad)bf.Deserialize(stream);
	}
	
	/// <summary>
	/// Counts pets whose pet_shop flag is exactly 1; other nonzero values are not counted.
	/// </summary>
	public int GetCountPet()
	{
		int count = 0;
		for (int idx = 0; idx < chrNpet_count; idx++) {
			if(pet_shop[idx]==1) count++;
		}
		return count;
	}
		
	/// <summary>
	/// Resets every field to first-run defaults and sets bInit; character HP for the first eight
	/// slots comes from DataManager, so it must be available first.
	/// </summary>
	public void Init()
	{
		Set_RankLevel(1);
		Set_RankScore(0);
		Set_RankChar(0);
		Set_RankPet(0);
		
		review = 0;
		mRegist = 0;
		firsthelp = 2;
		save = 1;
		option_sound = 1;
		option_effect = 1;
		option_vibration = 1;
		option_speed = 3;
		option_control = 1;
		option_push = 1;
		option_langcode = (int)_eCountryCode.en;
		//Init Config
		
		
		Set_CurMaxScore(1);
		
		treasure_point = 0;
		treasure_count = 0;
		//Init HeroData

		chr_skill1_level = 1;
		chr_skill2_level = 1;
		chr_skill3_level = 1;
		chr_skill5_level = 1;

		for (int idx = 0; idx < chrNpet_count; idx++) {
			chr_buy[idx]=0;
			chr_level[idx]=1;
			chr_hp[idx]=0;
			// Only the first eight characters get HP from DataManager, using level minus one, so
			// level 1 looks up entry 0.
			if(idx<8){
				chr_hp[idx] = DataManager.instance.Get_CharHP(idx, chr_level[idx]-1);
			}else{
				chr_hp[idx] = 0;
			}

			pet_buy[idx]=0;
			pet_shop[idx]=0;
			pet_level[idx]=1;

			chr_skill4_level[idx] = 1;
		}
		
		//Init shopdata

		for (int idx = 0; idx < shop_count; idx++) {
			shopitem_buy[idx] = 0;
			baobab_info[idx] = 0;
		}

		// Menu entries start at idx+2, so slot 0 holds 2 and slot 9 holds 11.
		for (int idx = 0; idx < shop_count; idx++) {
			menuitem_buy[idx]=idx+2;
			menuitem_select[idx]=idx+2;
		}

		// Character 0 and pet 0 start owned, and pet 0 is also flagged in the shop list.
		chr_buy[0]=1;		
		pet_buy[0]=1;		
		pet_shop[0]=1;
		
		Set_Level(1);
		level_value = 0;
		

		selectchr = 0;
		selectpet = 0;
		
		paddle = 5;
		
		paddlebuy = 0;
		timepaddelTime = DateTime.Now;
		dailygiftTime = DateTime.Now;

		Save_Gold(0);
		Save_Ruby(0);
		
		Set_PreLevel(0);
	
		Set_PreTotalBreakBlock(0);
		
		Set_PreMaxScore(0);
		
		bInit = true;
		
	}
	
	public bool isInit()
	{
		return bInit;
	}
	
	/// <summary>
	/// Overwrites both balances, then asks the top panel, if one exists in the scene, to refresh
	/// through SendMessage.
	/// </summary>
	public void Set_RubyCoin(int nRuby, int nCoin)
	{
		Save_Ruby(nRuby);
		Save_Gold(nCoin);
		GameObject t = GameObject.Find("100_Top_Panel(Clone)");
		if(t!=null)
		t.SendMessage("Init_SetTop");
	}
	
	/// <summary>
	/// Splits the total so coin1 gets the floor half: 7 gives coin1 3 and coin2 4.
	/// </summary>
	public void Save_Gold(int _coin)
	{
		coin1 = _coin / 2;
		coin2 = _coin - coin1;
	}
	
	public int Load_Gold()
	{
		return coin1+coin2;
	}
	
	/// <summary>
	/// Leaves the balance untouched and returns false when the result would go below zero; 10 minus
	/// 12 fails, 10 minus 10 succeeds and leaves 0.
	/// </summary>
	public bool Use_Gold(int _use)
	{
		int result = Load_Gold();
		result -= _use;
		if (result >= 0) {
			Save_Gold(result);
			return true;
		}
		return false;
	}
	
	public void Plus_Gold(int _plus)
	{
		int result = Load_Gold();
		result += _plus;
		Save_Gold(result);
	}
	
	public void Save_Ruby(int _ruby)
	{
		ruby1 = _ruby / 2;
		ruby2 = _ruby - ruby1;
	}
	
	public int Load_Ruby()
	{
		return ruby1+ruby2;
	}
	
	public bool Use_Ruby(int _use)
	{
		int result = Load_Ruby();
		result -= _use;
		if (result >= 0) {
			Save_Ruby(result);
			return true;
		}
		return false;
	}

	public void Plus_Ruby(int _plus)
	{
		int result = Load_Ruby();
		result += _plus;
		Save_Ruby(result);
	}
	
	public int Get_Paddle()
	{
		return paddlebuy+paddle;
	}

	/// <summary>
	/// Takes the whole amount from bought paddles if they cover it, otherwise from free ones, never
	/// splitting across both: paddlebuy 1, paddle 5 and use 2 leave paddlebuy 1 and paddle 3.
	/// </summary>
	public bool Use_Paddle(int _use)
	{
		int result;
		result = paddlebuy - _use; 
		if (result >= 0) {
			paddlebuy-=_use;
			return true;
		}
		result = paddle - _use; 
		if (result >= 0) {
			paddle-=_use;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The flag chooses which counter is replaced; the other is unchanged.
	/// </summary>
	public void Set_Paddle(int _value, bool _isbuy)
	{
		if(_isbuy==true)
			paddlebuy = _value;
		else
			paddle = _value;
	}
	
	public void Plus_Paddle(int _plus, bool _isbuy)
	{
		if(_isbuy==true)
			paddlebuy += _plus;
		else
			paddle+=_plus;
	}
	    
	//---------------------------
	//TreasurePoint
	public void Plus_Treasure( int _plus )
	{
		// Every 100 points becomes one treasure, and the rest stays as points: 80 plus 45 adds 1
		// to treasure_count and leaves treasure_point 25.
		double overflow = Math.Truncate( ( double )( treasure_point + _plus ) / 100 );
		treasure_count += ( int )overflow;
		// With a negative sum below 100 in size, the truncation yields 0, so the point total
		// simply goes negative: 30 plus -50 leaves -20.
		int remain = treasure_point + _plus - ( ( int )overflow * 100 );
		treasure_point = remain;
	}

//	-------------------------
//	Load data from server
	public void Load_Data()
	{
		// The callback must be registered before the request is sent, so the reply reaches
		// onLoadData.
		netManager.Instance.onLoadData = new netManager.delegateReceiveBuff(onLoadData);
		netManager.Instance.Send_LoadData();
	}
	
	public void onLoadData(byte[] buff)
	{
		// Closes the connection, then pushes the stored character and pet selection into BaseGame
		// and takes the server's ruby and coin counts.
		netManager.Instance.Disconnect();
		BaseGame.SetSelect_chr(instance.selectchr);
		BaseGame.SetSelect_pet(instance.selectpet);
		
		instance.Set_RubyCoin(netManager.Instance.m_UserState.miRubyCnt,netManager.Instance.m_UserState.miCoinCnt);
	}
	
	public void Save_Data()
	{
		// Pulls the current selection from BaseGame first so the saved state carries it before the
		// send.
		instance.selectchr = BaseGame.GetSelect_chr();
		instance.selectpet = BaseGame.GetSelect_pet();
		netManager.Instance.Send_SaveData();
	}
	
	
	/////////////////////////////////////////////
	// ReservedData
	/////////////////////////////////////////////
	
	public int Get_PreLevel()
	{
		return _SwapInt32(_reservedData[(int)_eRservedValue._PreLevel]);
	}
	
	public void Set_PreLevel( int iPreLevel )
	{
		_reservedData[ (int)_eRservedValue._PreLevel ] = _SwapInt32(iPreLevel);
	}
	
	public int Get_Level()
	{
		return _SwapInt32(_sw_level);
	}
	
	public void Set_Level( int iLevel )
	{
		_sw_level = _SwapInt32(iLevel);
	}	

	public int Get_TotalBreakBlock()
	{
		return m_iTotalBreakBlockNum;
	}
	
	public int Get_PreTotalBreakBlock()
	{
		// This entry is stored unswapped, unlike its neighbours, yet CopyToBuff swaps it on write
		// and CopyFromBuff swaps it on read, so it still round-trips.
		return _reservedData[(int)_eRservedValue._PreTotalBreakBlock];
	}
	
	public void Set_PreTotalBreakBlock( int iPreTotalBreakBlock )
	{
		_reservedData[ (int)_eRservedValue._PreTotalBreakBlock ] = iPreTotalBreakBlock;
	}
	
	public int Get_PreMaxScore()
	{
		return _SwapInt32(_reservedData[(int)_eRservedValue._PreMaxScore]);
	}
	
	public void Set_PreMaxScore( int iScore )
	{
		_reservedData[ (int)_eRservedValue._PreMaxScore ] = _SwapInt32(iScore);
	}
	
	//////////////////////////////////////
	//Current Score
	public int Get_CurMaxScore()
	{
		return _SwapInt32(_sw_max_score);
	}
	
	/// <summary>
	/// Stored swapped, like the level and rank values.
	/// </summary>
	public void Set_CurMaxScore( int iScore )
	{
		_sw_max_score = _SwapInt32(iScore);
	}
	
	
	/////////////////////////////////
	//Rank Info
	
	public void Set_RankLevel( int iLevel )
	{
		// All four rank values are stored swapped and read back through the matching Get_Rank
		// methods.
		_sw_myRankLevel = _SwapInt32(iLevel);
	}
	
	public int Get_RankLevel()
	{
		return _SwapInt32(_sw_myRankLevel);
	}
	
	public void Set_RankScore( int iScore )
	{
		_sw_myRankScore = _SwapInt32(iScore);
	}
	
	public int Get_RankScore()
	{
		return _SwapInt32(_sw_myRankScore);
	}
	
	public void Set_RankChar( int iChar )
	{
		_sw_myRankChar = _SwapInt32(iChar);
	}
	
	public int Get_RankChar()
	{
		return _SwapInt32(_sw_myRankChar);
	}
	
	public void Set_RankPet( int iPet )
	{
		_sw_myRankPet = _SwapInt32(iPet);
	}
	
	public int Get_RankPet()
	{
		return _SwapInt32(_sw_myRankPet);
	}
	

	/////////////////////////////////
	//Notice
	public int Get_PreWeek()
	{
		return _SwapInt32(_reservedData[(int)_eRservedValue._PreWeek]);
	}
	
	public void Set_PreWeek(int iWeek)
	{
		_reservedData[ (int)_eRservedValue._PreWeek ] = _SwapInt32(iWeek);
	}
	
	public int Get_NoAd()
	{
		return _SwapInt32(_reservedData[(int)_eRservedValue._NoAd]);
	}
	
	public void Set_NoAd(int iNoAd)
	{
		_reservedData[ (int)_eRservedValue._NoAd ] = _SwapInt32(iNoAd);
	}
	
	public int Get_Notice()
	{
		return _SwapInt32(_reservedData[(int)_eRservedValue._Notice]);
	}
	
	public void Set_Notice( int iNotice )
	{
		_reservedData[ (int)_eRservedValue._Notice ] = _SwapInt32(iNotice);
	}

	////////////////////////////////
	//NET
	//--------------------------
	//Copy To Buff
	public int CopyToBuff(byte[] buff)
	{
		// Serializes the state in a fixed order with BitConverter's native byte order and returns
		// the byte count; buff must hold at least that many bytes, 2364 by this layout.
		int nWriterLength = 0;
		
		MemoryStream ms = new MemoryStream();
		ms.Capacity = 1024*10;
		
		// The save marker is written first; CopyFromBuff reads fields back in this exact order, so
		// any change must be made on both sides.
		ms.Write(System.BitConverter.GetBytes(save),0,4);
		int bI
		 = 0;
		if(bInit==true)
			bI = 1;
		ms.Write(System.BitConverter.GetBytes(bI),0,4);
		ms.Write(System.BitConverter.GetBytes(firsthelp),0,4);
		ms.Write(System.BitConverter.GetBytes(option_sound),0,4);
		ms.Write(System.BitConverter.GetBytes(option_effect),0,4);
		ms.Write(System.BitConverter.GetBytes(option_vibration),0,4);
		ms.Write(System.BitConverter.GetBytes(option_speed),0,4);
		ms.Write(System.BitConverter.GetBytes(option_control),0,4);
		ms.Write(System.BitConverter.GetBytes(option_push),0,4);
		ms.Write(System.BitConverter.GetBytes(option_langcode),0,4);
		// Swapped fields go out through their getters, so the plain value is what gets written.
		ms.Write(System.BitConverter.GetBytes(Get_Level()),0,4);
		ms.Write(System.BitConverter.GetBytes(level_value),0,4);
		ms.Write(System.BitConverter.GetBytes(Get_CurMaxScore()),0,4);
		ms.Write(System.BitConverter.GetBytes(treasure_point),0,4);
		ms.Write(System.BitConverter.GetBytes(treasure_count),0,4);
		ms.Write(System.BitConverter.GetBytes(coin1),0,4);
		ms.Write(System.BitConverter.GetBytes(coin2),0,4);
		ms.Write(System.BitConverter.GetBytes(ruby1),0,4);
		ms.Write(System.BitConverter.GetBytes(ruby2),0,4);
		ms.Write(System.BitConverter.GetBytes(selectchr),0,4);
		ms.Write(System.BitConverter.GetBytes(selectpet),0,4);
		ms.Write(System.BitConverter.GetBytes(paddle),0,4);
		ms.Write(System.BitConverter.GetBytes(paddlebuy),0,4);
		DateTime TempDate = System.DateTime.ParseExact  ("2009-05-25 23:59:59.000", "yyyy-MM-dd HH:mm:ss.fff",System.Globalization.CultureInfo.InvariantCulture) ;
		DateTime c1 = System.DateTime.ParseExact("1970-01-01 09:00:00", "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		// Each time is written as an 8-byte double of seconds since the reference instant, which
		// keeps fractional seconds.
		TimeSpan Var = timepaddelTime - c1;
		double temp = Var.TotalSeconds;
		ms.Write(System.BitConverter.GetBytes(temp),0,8);
		
		TempDate = System.DateTime.ParseExact  ("2009-05-25 23:59:59.000", "yyyy-MM-dd HH:mm:ss.fff",System.Globalization.CultureInfo.InvariantCulture) ;
		DateTime c2 = System.DateTime.ParseExact("1970-01-01 09:00:00", "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		Var = dailygiftTime - c2;
		temp = Var.TotalSeconds;
		ms.Write(System.BitConverter.GetBytes(temp),0,8);	
		
		// Seven ints per slot, interleaved pet then character; 64 slots take 1792 bytes.
		for (int idx = 0; idx < 64; idx++) {
			ms.Write(System.BitConverter.GetBytes(pet_buy[idx]),0,4);
			ms.Write(System.BitConverter.GetBytes(pet_shop[idx]),0,4);
			ms.Write(System.BitConverter.GetBytes(pet_level[idx]),0,4);

			ms.Write(System.BitConverter.GetBytes(chr_buy[idx]),0,4);
			ms.Write(System.BitConverter.GetBytes(chr_level[idx]),0,4);
			ms.Write(System.BitConverter.GetBytes(chr_hp[idx]),0,4);
			ms.Write(System.BitConverter.GetBytes(chr_skill4_level[idx]),0,4);
		}
		ms.Write(System.BitConverter.GetBytes(chr_skill1_level),0,4);
		ms.Write(System.BitConverter.GetBytes(chr_skill2_level),0,4);
		ms.Write(System.BitConverter.GetBytes(chr_skill3_level),0,4);

		for (int idx = 0; idx < 10; idx++) {
			ms.Write(System.BitConverter.GetBytes(baobab_info[idx]),0,4);
			ms.Write(System.BitConverter.GetBytes(menuitem_buy[idx]),0,4);	
			ms.Write(System.BitConverter.GetBytes(menuitem_select[idx]),0,4);
			ms.Write(System.BitConverter.GetBytes(shopitem_buy[idx]),0,4);
		}
		ms.Write(System.BitConverter.GetBytes(mRegist),0,4);
		ms.Write(System.BitConverter.GetBytes(countryCode),0,4);

		ms.Write(System.BitConverter.GetBytes(Get_RankLevel()),0,4);
		ms.Write(System.BitConverter.GetBytes(Get_RankScore()),0,4);
		ms.Write(System.BitConverter.GetBytes(Get_RankChar()),0,4);
		ms.Write(System.BitConverter.GetBytes(Get_RankPet()),0,4);	

		ms.Write(System.BitConverter.GetBytes(review),0,4);
		
		ms.Write(System.BitConverter.GetBytes(m_iTotalBreakBlockNum),0,4);
		ms.Write(System.BitConverter.GetBytes(m_iBreakBlockNum),0,4);
		
		// Reversing the swap here writes swapped entries as plain values, and CopyFromBuff swaps
		// them back on read.
		for (int idx = 0; idx < 63; idx++) {
			ms.Write(System.BitConverter.GetBytes(_SwapInt32(_reservedData[idx])),0,4);
		}
		
		// Written after the reserved block, so it is the last field in the layout.
		ms.Write(System.BitConverter.GetBytes(chr_skill5_level),0,4);

		// The stream position is the byte count written, since capacity is larger than the data.
		nWriterLength = ( int )ms.Position;
		
		// GetBuffer exposes the whole backing array, so only the written length is copied.
		Array.Copy(ms.GetBuffer(), buff, nWriterLength);
		
		return nWriterLength;
	}

	//--------------------------------
	//Copy From Buffer
	public void CopyFromBuff(byte[] buff, int startPos)
	{
		// Reads from startPos in the same order CopyToBuff writes; a buffer too short for the
		// layout makes BitConverter throw part way, leaving earlier fields already overwritten.
		int curPos = startPos;
	
		save = BitConverter.ToInt32(buff,curPos);
		curPos+=4;

		int bI = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		// Any value other than 1 clears the flag.
		if(bI==1)
			bInit = true;
		else
			bInit = false;
		firsthelp = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		option_sound = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		option_effect = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		option_vibration = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		option_speed = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		option_control = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		option_push = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		option_langcode = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		// Setters re-apply the swap, so the internal fields hold swapped form again.
		Set_Level(BitConverter.ToInt32(buff,curPos));
		curPos+=4;
		level_value = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		Set_CurMaxScore(BitConverter.ToInt32(buff,curPos));		
		curPos+=4;
		treasure_point = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		treasure_count = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		coin1 = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		coin2 = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		ruby1 = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		ruby2 = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		selectchr = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		selectpet = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		paddle = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		paddlebuy = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		
		//timepaddelTime
		DateTime c1 = System.DateTime.ParseExact("1970-01-01 09:00:00", "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		double tempData = BitConverter.ToDouble(buff,curPos);
		curPos+=8;
		timepaddelTime = c1.AddSeconds( tempData ); 
		//dailygift
		tempData = BitConverter.ToDouble(buff,curPos);
		curPos+=8;
		DateTime c2 = System.DateTime.ParseExact("1970-01-01 09:00:00", "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		dailygiftTime = c2.AddSeconds( tempData ); 
		
		for (int idx = 0; idx < 64; idx++) {
			pet_buy[idx] = BitConverter.ToInt32(buff,curPos);
			curPos+=4;
			pet_shop[idx] = BitConverter.ToInt32(buff,curPos);
			curPos+=4;
			pet_level[idx] = BitConverter.ToInt32(buff,curPos);
			curPos+=4;
			chr_buy[idx] = BitConverter.ToInt32(buff,curPos);
			curPos+=4;
			chr_level[idx] = BitConverter.ToInt32(buff,curPos);
			curPos+=4;
			chr_hp[idx] = BitConverter.ToInt32(buff,curPos);
			curPos+=4;
			// For the first eight characters, when owned, the stored HP is replaced by the value
			// DataManager gives for their level.
			if (idx < 8 && chr_buy[idx] == 1)
			{
				chr_hp[idx] = DataManager.instance.Get_CharHP(idx, chr_level[idx]-1);
			}
			chr_skill4_level[idx] = BitConverter.ToInt32(buff,curPos);
			curPos+=4;		
		}
		chr_skill1_level = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		chr_skill2_level = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		chr_skill3_level = BitConverter.ToInt32(buff,curPos);
		curPos+=4;

		// Same four-per-slot order as the write loop.
		for (int idx = 0; idx < 10; idx++) {
			baobab_info[idx] = BitConverter.ToInt32(buff,curPos);
			curPos+=4;
			menuitem_buy[idx] = BitConverter.ToInt32(buff,curPos);
			curPos+=4;			
			menuitem_select[idx] = BitConverter.ToInt32(buff,curPos);
			curPos+=4;
			shopitem_buy[idx] = BitConverter.ToInt32(buff,curPos);
			curPos+=4;
		}
		
		mRegist = BitConverter.ToInt32(buff,curPos);
		curPos+=4;		
		countryCode = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		
		Set_RankLevel(BitConverter.ToInt32(buff,curPos));
		curPos+=4;
		Set_RankScore(BitConverter.ToInt32(buff,curPos));
		curPos+=4;
		Set_RankChar(BitConverter.ToInt32(buff,curPos));
		curPos+=4;
		Set_RankPet(BitConverter.ToInt32(buff,curPos));
		curPos+=4;	


		review = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		m_iTotalBreakBlockNum = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		m_iBreakBlockNum = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
		
		for (int idx = 0; idx < 63; idx++) {
			// Swaps each entry back into its stored form; the getters undo this.
			_reservedData[idx] = _SwapInt32(BitConverter.ToInt32(buff,curPos));
			curPos+=4;
		}
		// Read last, matching its position at the end of CopyToBuff.
		chr_skill5_level = BitConverter.ToInt32(buff,curPos);
		curPos+=4;
	}
}
