/*
 * Builds the end-of-game result screen and commits its rewards. Show_Result is the entry point: it
 * scores the run with level, pet and character bonuses, grants experience and handles level-up,
 * fills the result labels and adds bonus gold before saving it, then reports achievements and the
 * leaderboard. It finally starts a server chain in which each reply handler sends the next
 * request: register score, sync money, save, disconnect. Update animates the gold and experience
 * counters from their base values up to the bonus totals. Init must run before the OK button,
 * because Set_MainMenu uses the controller it finds.
 */
using UnityEngine;


public class game_result : MonoBehaviour
{
	/// <summary>
	/// Set only by Init; Set_MainMenu sends ChangeMode to it.
	/// </summary>
	GameObject mGameController;

	// 결과에 중앙부
	GameObject result_detail;

	public GameObject share_waiting;
	
	/// <summary>
	/// Level bonus percent from Util.Get_LevelBonus, also shown beside the bonus score label.
	/// </summary>
	float _pecent;
	/// <summary>
	/// True when Save_GameScore stored a new best score; Show_Score uses it to show the best
	/// marker.
	/// </summary>
	bool _isnew;
	/// <summary>
	/// Experience target for this game: blocks broken plus one, doubled by the shop item, plus any
	/// character or pet bonus.
	/// </summary>
	int _expValue;
	int _isLevelUp;
	int _gotExp;
	int _gotGold;
	
	// 결과값에서 각각이 올라가는 값
	int _baseGold = 0;
	/// <summary>
	/// Show_Gold and Update_Exp set these to the pre-bonus amounts, so Update counts up from there
	/// to the bonus totals.
	/// </summary>
	int _baseExp = 0;
	int _totalScore = 0;
	
	/// <summary>
	/// Exponent for the largest step Update adds per frame; it grows by one each time the counter
	/// lands on a multiple of ten.
	/// </summary>
	int m_nGoldFrame = 0;
	int m_nExpFrame = 0;
	
	public UISprite coinhero11;
	public UISprite coinhero12;
	public UISprite coinpet11;
	public UISprite coinpet12;
	
	//탈것 이벤트 스샷 이벤트 부분.
	public GameObject _shareBtn;
	public GameObject _FBshareBtn;
	
	bool bSendingLevelUp = false;
	
	/// <summary>
	/// Hides the share waiting overlay both when the app pauses and when it resumes.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if (pause) {
			share_waiting.SetActive(false);
		} else {
			share_waiting.SetActive(false);
		}
	}
	
	// Use this for initialization
	void Start()
	{
		result_detail = GameObject.Find("02_result_detail");
		
		_isLevelUp = 0;
		_gotExp = 0;
		_gotGold = 0;
		_baseGold = 0;
		_baseExp = 0;
	}
	
	private void Set_Shared(){
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		Util.Shared_picture();
	}
	
	private void Set_FBShared(){
		UILabel playscore = GameObject.Find("03_result_score").GetComponent<UILabel>();
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		Util.FBShared_ScreenShot();
	}
	
	
	
	// 확인버튼 눌렀을때 공유다 뭐다해서 한번에 이동

	void OKButtonClick(){
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		Set_MainMenu();
	}
	
	private void Set_MainMenu(){
		
		// Returns to the title main menu and restores normal time scale, since gameplay may have
		// changed it.
		mGameController.SendMessage("ChangeMode", new ChangeModeOption( ChangeModeOption.MAIN_MODE.MODE_TITLE, ChangeModeOption.SUB_MODE.SUBMODE_MAINMENU));
		Time.timeScale = 1f;
		BaseGame.timeScale = 1f;
		// Players who have not bought ad removal get a play counter; from the third game on,
		// Random.Range(0,10) > 4 (5 to 9 out of 0 to 9) gives a 50% chance to reset it. The
		// interstitial shows only at level 6 or above, but the counter resets either way.
		if( SaveLoad.instance.Get_NoAd() != 1 ){
			BaseGame.iPlayGameCountforAdmob ++;
			if( BaseGame.iPlayGameCountforAdmob >= 3 && Random.Range( 0,10 ) > 4 ){
				BaseGame.iPlayGameCountforAdmob = 0;
				if( SaveLoad.instance.Get_Level() >= 6 ){
					androidMng.Instance.ADMOB_ShowInterstitial();
				}
			}
		}
		
		
		
		// Removes the entry that Show_Result registered, so that entry no longer points at this
		// object.
		androidMng.Instance.Delete_ProcCancel( gameObject );
	}
	
	public void Init(){
		mGameController = GameObject.FindGameObjectWithTag("GameController");
	}

	void Check_GPGS(){
		// PreLevel is set to the old level by Check_LevelUp. The level achievement is sent only
		// for the levels 5, 10, 15, 30 and 50, and PreLevel then catches up so it is not sent
		// twice.
		if( SaveLoad.instance.Get_PreLevel() < SaveLoad.instance.Get_Level() ){
			int m_iLevel = SaveLoad.instance.Get_Level();
			if( m_iLevel == 5 || m_iLevel == 10 || m_iLevel == 15 || m_iLevel == 30 || m_iLevel == 50 ){
				androidMng.Instance.GPGS_Achievement_Unlock( 1, m_iLevel );
			}
			SaveLoad.instance.Set_PreLevel(SaveLoad.instance.Get_Level());
		}
		if( SaveLoad.instance.Get_PreTotalBreakBlock() < SaveLoad.instance.Get_TotalBreakBlock() ){
			int m_iBreakBlock = SaveLoad.instance.Get_TotalBreakBlock();
			// Rounds the total down to a whole thousand; for example 3457 becomes 3000, which
			// unlocks the 3000 block achievement.
			m_iBreakBlock /= 1000;
			m_iBreakBlock *= 1000;
			if( m_iBreakBlock == 1000 || m_iBreakBlock == 3000 || m_iBreakBlock == 10000 || m_iBreakBlock == 30000 || m_iBreakBlock == 50000 ){
				androidMng.Instance.GPGS_Achievement_Unlock( 0, m_iBreakBlock );
			}
			SaveLoad.instance.Set_PreTotalBreakBlock( SaveLoad.instance.Get_TotalBreakBlock() );
		}
		// Save_GameScore sets PreMaxScore to the old best before raising CurMaxScore, so a new
		// record is submitted once here.
		if( SaveLoad.instance.Get_PreMaxScore() < SaveLoad.instance.Get_CurMaxScore() ){
			androidMng.Instance.GPGS_Leaderboard_Submit( SaveLoad.instance.Get_CurMaxScore() );
			SaveLoad.instance.Set_PreMaxScore( SaveLoad.instance.Get_CurMaxScore() );
		}
	}
	
	private void onSaveData( byte[] buff ){
		netManager.Instance.Disconnect();
	}
	
	/// <summary>
	/// Last step before saving: stores the server's ruby and coin counts locally, then saves and
	/// lets onSaveData disconnect.
	/// </summary>
	private void onUpdateMoney( byte[] buff ){
		SaveLoad.instance.Set_RubyCoin( netManager.Instance.m_UserState.miRubyCnt, netManager.Instance.m_UserState.miCoinCnt );
		
		netManager.Instance.onSaveData = onSaveData;
		SaveLoad.instance.Save_Data();
	}
	
	private void onRegistScore( byte[] buff ){
		netManager.Instance.onUpdateMoney2 = onUpdateMoney;
		// Sends the local minus server difference for ruby and gold, so the server adds only what
		// this game changed.
		netManager.Instance.Send_UpdateMoney( SaveLoad.instance.Load_Ruby() - netManager.Instance.m_UserState.miRubyCnt, SaveLoad.instance.Load_Gold() - netManager.Instance.m_UserState.miCoinCnt, SaveLoad.instance.Get_Level() );
	}
	
	/// <summary>
	/// The order matters: Update_Score must set _totalScore before Show_Score shows it and the
	/// server receives it, and Update_Exp must settle the level before Check_GPGS and
	/// Send_RegistScore read it.
	/// </summary>
	public void Show_Result(){
		Update_Score();
		Update_Exp();
		
		Util.Move_Panel(GameObject.FindGameObjectWithTag("GAME_RESULT_PANEL").name, true);
		
		// Records the total before adding this game's blocks, so Check_GPGS sees Pre < Total
		// whenever any block was broken.
		SaveLoad.instance.Set_PreTotalBreakBlock( SaveLoad.instance.Get_TotalBreakBlock() );
		SaveLoad.instance.Add_TotalBreakBlockNum( SaveLoad.instance.Get_BreakBlockNum() );
		
		Show_Result_Detail();
		Check_GPGS();
		
		netManager.Instance.onRegistScore = onRegistScore;
		netManager.Instance.Send_RegistScore( _totalScore, SaveLoad.instance.Get_Level(), SaveLoad.instance.selectchr, SaveLoad.instance.selectpet, (int)BaseGame.gamecontrol.playTime );
		netManager.Instance.Enable_SendRank();
		// Registers this object with the method name Set_MainMenu in androidMng; Set_MainMenu
		// removes it again.
		androidMng.Instance.Insert_ProcCancel( gameObject, "Set_MainMenu" );
		
	}
	
	/// <summary>
	/// Returns minutes and seconds only, with seconds zero-padded; hours are dropped, so 3725
	/// seconds gives hour 1, minute 2, second 5 and returns "2:05".
	/// </summary>
	string getPlayTiem(float t) // 플레이시간을 hh:mm:ss 형식으로 받아온다. 
	{
	    int second = (int)t;
	    int hour = second / 3600;
	    int minute = (second - (3600*hour)) / 60;
	    int sec = (second - (3600*hour)) % 60;
	    string playTime = string.Format("{0:0}:{0:00}:{0:00}", hour, minute, sec);
		if(minute < 10){
			if(sec < 10){
				playTime = minute + ":0" + sec;
			}else{
				playTime = minute + ":"+ sec;
			}
		}else{
			if(sec < 10){
				playTime = minute + ":0" + sec;
			}else{
				playTime = minute + ":"+ sec;
			}
		}
		
		
		return playTime;
	}
	
	void Show_Result_Detail(){
		result_detail.SetActive(true);
		Show_Exp();
		Show_Score();
		Show_Gold();
	}
	
	void Update_Score(){
		_pecent = Util.Get_LevelBonus(SaveLoad.instance.Get_Level());
		BaseGame.SetPlayScoreBonus(0);
		if( BaseGame.GetPlayScore() != 0 )
		{
			// Truncated percentage of the raw score; for example, score 1234 at 5% gives a bonus
			// of 61.
			BaseGame.SetPlayScoreBonus( (int)( BaseGame.GetPlayScore() * _pecent / 100.0f ) );
		}
		_isnew = Save_GameScore();
	}
	
	void Show_Score()
	{
		UILabel favorite_score = GameObject.Find("05_result_best_score").GetComponent<UILabel>();
		UILabel playscore = GameObject.Find("03_result_score").GetComponent<UILabel>();
		UILabel levelscore = GameObject.Find("05_result_get_level_box_text").GetComponent<UILabel>();
		
		playscore.text = string.Format("{0:###,###,###,##0}",_totalScore);
		levelscore.text = string.Format("{0:###,###,###,##0}",BaseGame.GetPlayScoreBonus()) + "("+_pecent+"%)";
		
		UISprite best = GameObject.Find("10_result_best_text").GetComponent<UISprite>();
		
		// On a new best, also stores the level, character and pet it was made with.
		if( _isnew )
		{
			best.enabled = true;
			//레벨과 캐릭터 펫을 저장한다. 
			SaveLoad.instance.Set_RankLevel(SaveLoad.instance.Get_Level());
			SaveLoad.instance.Set_RankChar(SaveLoad.instance.selectchr);
			SaveLoad.instance.Set_RankPet(SaveLoad.instance.selectpet);
			
		}
		else
		{
			best.enabled = false;
		}
		
		UISprite charicon = GameObject.Find("10_result_chr").GetComponent<UISprite>();
		// Sprite names are one-based; for example, selectchr 0 shows "hero_1".
		charicon.spriteName = "hero_" + (SaveLoad.instance.selectchr + 1);
		charicon.MakePixelPerfect();
		
		favorite_score.text = string.Format("{0:###,###,###,##0}",SaveLoad.instance.Get_CurMaxScore());
	}
	
	void Update(){
		
		// Animates only while the result panel sits at x = 0, meaning it has been moved into view.
		if(transform.localPosition.x != 0f)
			return;
		
		int nGold = BaseGame.GetPlayGold();
		// Outside the last 20 units, each frame adds 1 and then, for i from m_nGoldFrame down to
		// 1, adds 10^i. With frame 2 that is 1 + 100 + 10 per frame, and any step that would reach
		// the target snaps to it and stops. The last 20 units go one per frame.
		if(_baseGold < nGold - 20)
		{
			_baseGold++;
			if((_baseGold % 10) == 0)
				m_nGoldFrame++;
			for(int i = m_nGoldFrame; i > 0; i--)
			{
				int nIncGold = (int)System.Math.Pow(10, i);
				if(_baseGold + nIncGold < nGold)
					_baseGold += nIncGold;
				else
				{
					_baseGold = nGold;
					break;
				}
			}
		}
		else if(_baseGold < nGold)
			_baseGold++;
		
		UILabel get_coin = GameObject.Find("05_result_get_coin").GetComponent<UILabel>();
		
		get_coin.text = string.Format("{0:###,###,###,##0}",_baseGold) + "";
		
		if(_baseExp < _expValue - 20)
		{
			_baseExp++;
			
			if((_baseExp % 10) == 0)
				m_nExpFrame++;
			
			for(int i = m_nExpFrame; i > 0; i--)
			{
				int nIncExp = (int)System.Math.Pow(10, i);
				if(_baseExp + nIncExp < _expValue)
					_baseExp += nIncExp;
				else
				{
					_baseExp = _expValue;
					break;
				}
			}
		}
		else if(_baseExp < _expValue)
			_baseExp++;
		
		UILabel get_level = GameObject.Find("05_result_get_level").GetComponent<UILabel>();

		get_level.text = string.Format("{0:###,###,###,##0}",_baseExp) + "";
	}
	
	public bool Save_GameScore()
	{
		// 스코어 자체
		int score = BaseGame.GetPlayScore();
		// Pet_4 adds a percent from its pet level; hero_2 uses its main skill and hero_8 its
		// fourth sub skill. Each is a truncated percent of the raw score, not of the level bonus.
		int bonusScore = 0;
		
		//탈것 보너스
		if( BaseGame.GetSelect_pet() == (int)CM_PET.pet_4 && SaveLoad.instance.pet_level[4] > 0 )
		{
			float value = DataManager.instance.Get_PetStat((int)CM_PET.pet_4, SaveLoad.instance.pet_level[4]);
			int value2 = (int)(score * (value/100) );
			
			bonusScore += value2;
		}
		
		//캐릭터보너스
		if(BaseGame.GetSelect_chr() == (int)CM_CHR.hero_2)
		{
			float value = DataManager.instance.get_MainSkill((int)CM_CHR.hero_2, SaveLoad.instance.chr_level[(int)CM_CHR.hero_2]);
			int value2 = (int)(score * (value/100) );
			
			bonusScore += value2;
		}
		else if(BaseGame.GetSelect_chr() == (int)CM_CHR.hero_8)
		{
			float value = DataManager.instance.get_SubSkill4_value((int)CM_CHR.hero_8, SaveLoad.instance.chr_level[(int)CM_CHR.hero_8]);
			int value2 = (int)(score * (value/100) );
			
			bonusScore += value2;
		}
		
		// Returns true only when the total beats the stored best strictly; a tie is not a new
		// record.
		_totalScore = score + BaseGame.GetPlayScoreBonus() + bonusScore;
		
		if( SaveLoad.instance.Get_CurMaxScore() < _totalScore)
		{
			SaveLoad.instance.Set_PreMaxScore( SaveLoad.instance.Get_CurMaxScore() );
			SaveLoad.instance.Set_CurMaxScore(_totalScore);
			return true;
		}
		return false;

	}
	
	void Update_Exp(){
		
		// 블럭을 깬만큼 경험치를 준다.(부셔진 것 자체)
		_expValue = BaseGame.GetPlayBlockBreak() + 1;
		
		// Starts the display at the unboosted value, so Update animates only the doubling and
		// bonus part.
		_baseExp = _expValue;
		
		UILabel get_level = GameObject.Find("05_result_get_level").GetComponent<UILabel>();
		
		get_level.text = string.Format("{0:###,###,###,##0}",_baseExp) + "";
		
		// 아이템(★ 경험치 2배)
		if( SaveLoad.instance.shopitem_buy[(int)CM_SHOPITEM.SHOP_ITEM_2] > 0 )
		{
			// 아이템을 정해진만큼 사용하여 남은 횟수만큼을 가지고 있는다.
			_expValue = _expValue * 2;		// 현재 획득 하고 있는 경험치에서 2배를 한다.
			
			// Each use of the double experience item spends one of the player's stored charges.
			SaveLoad.instance.shopitem_buy[(int)CM_SHOPITEM.SHOP_ITEM_2] --;
		}
		
		// Bonus icons are placed left to right, starting at x = -120 and moving 80 per icon shown.
		int coinpos = -120;
		
		// 캐릭터
		if( BaseGame.GetSelect_chr() == (int)CM_CHR.hero_4 )
		{
			float value = DataManager.instance.get_MainSkill((int)CM_CHR.hero_4, SaveLoad.instance.chr_level[(int)CM_CHR.hero_4]);
			// Character and pet bonuses are percents of _baseExp, the value before doubling, so
			// the shop item does not multiply them.
			int value2 = (int)(_baseExp * (value/100) );
			
			_expValue += value2;
			
			if( value2 > 0 )
			{
				coinhero12.gameObject.SetActive(true);
				coinhero12.spriteName = "hero_" + (SaveLoad.instance.selectchr + 1);
				coinhero12.MakePixelPerfect();
				
				Vector3 parentPos = coinhero12.transform.parent.localPosition;
				parentPos.x = coinpos;
				coinhero12.transform.parent.localPosition = parentPos;
				
				coinpos += 80;
			}
			
		}
		
		if( BaseGame.GetSelect_chr() == (int)CM_CHR.hero_2 && SaveLoad.instance.chr_skill4_level[(int)CM_CHR.hero_2] > 1 )
		{
			float value = DataManager.instance.get_SubSkill4_value((int)CM_CHR.hero_2, SaveLoad.instance.chr_skill4_level[(int)CM_CHR.hero_2]);
			int value2 = (int)(_baseExp * (value/100) );
			
			_expValue += value2;
			
			if( value2 > 0 )
			{
				coinhero12.gameObject.SetActive(true);
				coinhero12.spriteName = "hero_" + (SaveLoad.instance.selectchr + 1);
				coinhero12.MakePixelPerfect();
				
				Vector3 parentPos = coinhero12.transform.parent.localPosition;
				parentPos.x = coinpos;
				coinhero12.transform.parent.localPosition = parentPos;
				coinpos += 80;
			}
		}
		// 마리사 패시브 기본 추가는 뺀다..
		if( BaseGame.GetSelect_chr() == (int)CM_CHR.hero_1 && BaseGame.GetSelect_pet() == (int)CM_PET.pet_1 )
		{
			int value2 = _baseExp * 0;
			_expValue += value2;
		}
		
		
		// 탈것
		if( BaseGame.GetSelect_pet() == (int)CM_PET.pet_6 && SaveLoad.instance.pet_level[(int)CM_PET.pet_6] > 0 )
		{
			float value = DataManager.instance.Get_PetStat((int)CM_PET.pet_6, SaveLoad.instance.pet_level[(int)CM_PET.pet_6]);
			int value2 = (int)(_baseExp * (value/100) );
			
			_expValue += value2;
			
			if( value2 > 0 )
			{
				coinpet12.gameObject.SetActive(true);
				coinpet12.spriteName = "pet_" + (7);
				coinpet12.MakePixelPerfect();
				
				Vector3 parentPos = coinpet12.transform.parent.localPosition;
				parentPos.x = coinpos;
				coinpet12.transform.parent.localPosition = parentPos;
				coinpos += 80;
			}
		}
		
		// Adds this game's experience to the stored progress within the current level.
		SaveLoad.instance.level_value += _expValue;
		
		if(Check_LevelUp())
		{
			// On level-up the level-up panel is shown; the item table is refreshed either way.
			GameObject.FindGameObjectWithTag("GAME_LEVELUP_PANEL").SendMessage("Show_LevelUp");
			
			_isLevelUp = 1;
			_gotExp = SaveLoad.instance.level_value;
			
			bSendingLevelUp = true;
		}
		GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
	}
	
	void Show_Exp(){
		
	}
	
	bool Check_LevelUp(){
		
		bool bLevelUp = false;
		bool is_LevelUp = false;
		
		int levelCheck = SaveLoad.instance.Get_Level();
		is_LevelUp = false;
		
		// Util.Check_MaxStetLv gives the experience needed to finish the current level.
		int nMaxLevel_EXP = Util.Check_MaxStetLv( levelCheck );
		
		// Raises the level by at most one per call and resets progress to zero. BaseGame.isReview
		// is set on reaching level 3, 10 or 15 while review is still 0.
		if( SaveLoad.instance.level_value >= nMaxLevel_EXP )
		{
			SaveLoad.instance.Set_PreLevel( levelCheck );
			
			SaveLoad.instance.Set_Level(levelCheck + 1);
			SaveLoad.instance.level_value = 0;
			
			is_LevelUp = true;
			bLevelUp = true;
			if( SaveLoad.instance.Get_Level() == 3 && SaveLoad.instance.review == 0 )
			{
				BaseGame.isReview = true;
			}
			if( SaveLoad.instance.Get_Level() == 10 && SaveLoad.instance.review == 0 )
			{
				BaseGame.isReview = true;
			}
			if( SaveLoad.instance.Get_Level() == 15 && SaveLoad.instance.review == 0 )
			{
				BaseGame.isReview = true;
			}
		}
		
		return is_LevelUp;
	}
	
	void Show_Gold(){
		UILabel get_coin = GameObject.Find("05_result_get_coin").GetComponent<UILabel>();

		// Gold earned in play before any skill or pet bonus; all percent bonuses below use this
		// base.
		int result = BaseGame.GetPlayGold();
		
		_baseGold = result;
		get_coin.text = string.Format("{0:###,###,###,##0}",result) + "";
		
		int coinpos = -120;
		
		int _addGold = 0;
		if( BaseGame.GetSelect_chr() == (int)CM_CHR.hero_3 )
		{
			float value = DataManager.instance.get_MainSkill((int)CM_CHR.hero_3, SaveLoad.instance.chr_level[BaseGame.GetSelect_chr()]);
			_addGold = (int)(result * (value/100) );
			
			BaseGame.AddPlayGold( _addGold );
			if( _addGold > 0 )
			{
				coinhero11.gameObject.SetActive(true);
				coinhero11.spriteName = "hero_" + (SaveLoad.instance.selectchr + 1);
				coinhero11.MakePixelPerfect();
				
				Vector3 parentPos = coinhero11.transform.parent.localPosition;
				parentPos.x = coinpos;
				coinhero11.transform.parent.localPosition = parentPos;
				coinpos += 80;
			}
		}
		//마리사 스킬4
		if( BaseGame.GetSelect_chr() == (int)CM_CHR.hero_1 && SaveLoad.instance.chr_skill4_level[(int)CM_CHR.hero_1] > 1 )
		{
			// Unlike the other gold bonuses, hero_1's fourth skill adds a flat amount, looked up
			// at skill level minus one.
			float value = DataManager.instance.get_SubSkill4_value((int)CM_CHR.hero_1, (SaveLoad.instance.chr_skill4_level[(int)CM_CHR.hero_1])-1);
			_addGold = (int)value;
			
			BaseGame.AddPlayGold( _addGold );
			if( _addGold > 0 )
			{
				coinhero11.gameObject.SetActive(true);
				coinhero11.spriteName = "hero_" + (SaveLoad.instance.selectchr + 1);
				coinhero11.MakePixelPerfect();
				
				Vector3 parentPos = coinhero11.transform.parent.localPosition;
				parentPos.x = coinpos;
				coinhero11.transform.parent.localPosition = parentPos;
				coinpos += 80;
			}
		}
		else if( BaseGame.GetSelect_chr() == (int)CM_CHR.hero_4 && SaveLoad.instance.chr_skill4_level[(int)CM_CHR.hero_4] > 1 )
		{
			float value = DataManager.instance.get_SubSkill4_value((int)CM_CHR.hero_4, SaveLoad.instance.chr_skill4_level[(int)CM_CHR.hero_4]);
			_addGold = (int)(result * (value/100) );
			
			BaseGame.AddPlayGold( _addGold );
			if( _addGold > 0 )
			{
				coinhero11.gameObject.SetActive(true);
				coinhero11.spriteName = "hero_" + (SaveLoad.instance.selectchr + 1);
				coinhero11.MakePixelPerfect();

				Vector3 parentPos = coinhero11.transform.parent.localPosition;
				parentPos.x = coinpos;
				coinhero11.transform.parent.localPosition = parentPos;
				coinpos += 80;
			}
			
			// 패시브 스킬 액티브.
			if( BaseGame.GetSelect_pet() == (int)CM_PET.pet_12 )
			{
				_addGold = result * 0;
				BaseGame.AddPlayGold( _addGold );
			}
		}
		else if( BaseGame.GetSelect_chr() == (int)CM_CHR.hero_6 )
		{
			float value = DataManager.instance.get_MainSkill((int)CM_CHR.hero_6, SaveLoad.instance.chr_level[(int)CM_CHR.hero_6]);
			_addGold = (int)(result * (value/100) );
			
			BaseGame.AddPlayGold( _addGold );
			if( _addGold > 0 )
			{
				coinhero11.gameObject.SetActive(true);
				coinhero11.spriteName = "hero_" + (SaveLoad.instance.selectchr + 1);
				coinhero11.MakePixelPerfect();
				
				Vector3 parentPos = coinhero11.transform.parent.localPosition;
				parentPos.x = coinpos;
				coinhero11.transform.parent.localPosition = parentPos;
				coinpos += 80;
			}
		}
		//탈것보너스.
		if( BaseGame.GetSelect_pet() == (int)CM_PET.pet_5 && SaveLoad.instance.pet_level[(int)CM_PET.pet_5] > 0 )
		{
			float value = DataManager.instance.Get_PetStat((int)CM_PET.pet_5, SaveLoad.instance.pet_level[(int)CM_PET.pet_5]);
			_addGold = (int)(result * (value/100) );
			
			BaseGame.AddPlayGold( _addGold );
			if( _addGold > 0 )
			{
				coinpet11.gameObject.SetActive(true);
				coinpet11.spriteName = "pet_" + (SaveLoad.instance.selectpet + 1);
				coinpet11.MakePixelPerfect();
				
				Vector3 parentPos = coinpet11.transform.parent.localPosition;
				parentPos.x = coinpos;
				coinpet11.transform.parent.localPosition = parentPos;
				coinpos += 80;
			}
		}
		
		
		_gotGold = _addGold;
		// Runs after every bonus has gone into BaseGame's play gold, so the saved gold includes
		// them.
		Save_GameGold();
	}
	
	void Save_GameGold(){
		// Adds this game's gold, bonuses included, to the stored gold balance.
		SaveLoad.instance.Save_Gold(SaveLoad.instance.Load_Gold() + BaseGame.GetPlayGold());
	}
	
	void Set_ResultEnd(){
		
	}
}
