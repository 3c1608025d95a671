/*
 * Runs the treasure map screen and its box lottery. Show_Treasure fills in the localized captions
 * and the point and map counters. Spending a map in Set_Treasure_Lottery opens the lottery popup
 * and rolls a prize for each box into random_index. Picking a box sets the m_bBoxSelect lock and
 * starts a chain of iTween callbacks (shake, enlarge, light effect) that awards gold, reveals the
 * other boxes and shows the prize popup. Confirming the prize clears the lock and refreshes the
 * map. Init must run before Set_Mainmenu, because Set_Mainmenu uses the controller that Init
 * finds.
 */
using UnityEngine;

public class menu_treasure : MonoBehaviour 
{
	GameObject mGameController;

	public UILabel treasurePoint;
    UISprite treasure_img;
    tk2dButton treasure_btn;

	public UISprite treasure_ex1;
	public UISprite treasure_ex2;
	public UISprite treasure_ex3;
	
	public UILabel treasure_map_count;
	public UISprite treasure_progress;

	/// <summary>
	/// Set to true when a box is picked and cleared when the prize is confirmed, so further box
	/// clicks are ignored while the animation chain runs.
	/// </summary>
	bool m_bBoxSelect;

	/// <summary>
	/// Gold for each prize, indexed by a roll of 0, 1 or 2: 1000, 5000 or 10000.
	/// </summary>
	int[] item_coin_num = {1000,5000,10000,3000,5000,10000};
	/// <summary>
	/// The rolled prize for each box. Box n (1 to 3) reads entry n-1.
	/// </summary>
	int[] random_index = new int[5];

	/// <summary>
	/// The box the player picked, 1 to 3, or -1 before any pick. Every shake and reveal step finds
	/// its objects by this number.
	/// </summary>
	int nSelect_index = -1;

	void Start()
	{
		m_bBoxSelect = false;
	}
	
	void Update () 
	{
       
	}

	void Show_Interstitial()
	{
        androidMng.Instance.ADMOB_ShowInterstitial();
	}

	void CloseButtonClick()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);
		Set_Mainmenu();
	}
	
	void Set_Mainmenu()
	{
		Show_Interstitial();

		Util.Move_Panel(this.name,false);
		Util.Move_Panel("02_treasure_map",false);
		// Switches the game to the title main menu through the controller found in Init.
		mGameController.SendMessage("ChangeMode", new ChangeModeOption(ChangeModeOption.MAIN_MODE.MODE_TITLE, ChangeModeOption.SUB_MODE.SUBMODE_MAINMENU));
		androidMng.Instance.Delete_ProcCancel();
	}	
	
	public void Init()
	{
		mGameController = GameObject.FindGameObjectWithTag("GameController");
		// Registers Set_Mainmenu with androidMng's cancel list. Set_Mainmenu and
		// Show_Treasure_Result remove that registration.
		androidMng.Instance.Insert_ProcCancel(this.gameObject, "Set_Mainmenu");
	}

	public void Show_Treasure()
	{
		Init_Treasure();

		Util.Move_Panel(this.gameObject.name,true);
		Util.Move_Panel("02_treasure_map",true);
	}

	void Ignore_CancelMessage_for_Treasure_Lottery()
	{
		//do nothing
	}

	void Show_Treasure_Lottery()
	{
		Init_Treasure_Lottery();

        GameObject popup = GameObject.Find("03_treasure_lottery");
        popup.GetComponent<Popup_basic>().Show();
	}

	void Hide_Treasure_Lottery()
	{
	}

	void Show_Treasure_Result()
	{
        androidMng.Instance.Delete_ProcCancel();

		GameObject _obj = GameObject.Find("10_treasure_prize");
        _obj.GetComponent<Popup_basic>().Show();
        // Points the prize popup's target at Treasure_Prize_Confirm, which is the step that
        // unlocks box picks again.
        _obj.GetComponent<Popup_basic>().TargetObject = this.gameObject;
        _obj.GetComponent<Popup_basic>().TargetFunctionName = "Treasure_Prize_Confirm";
	}	

	void Treasure_Prize_Confirm()
	{
		m_bBoxSelect = false;

		Hide_Treasure_Result();
	}

	void Hide_Treasure_Result()
	{
		Util.Move_Panel("10_treasure_prize",false);
		Util.Move_Panel("03_treasure_lottery",false);

		Init_Treasure();
	}	

	void Init_Treasure()
	{
		// Uses the same language fallback as the other captions: if the localized sprite is
		// missing, the _en name is used.
		treasure_ex1.spriteName = "map_point_1_"+SaveLoad.instance.Get_LangName();	
		UIAtlas.Sprite sp = treasure_ex1.atlas.GetSprite(treasure_ex1.spriteName);
		if(sp == null)
			treasure_ex1.spriteName = "map_point_1_en";
		
		treasure_ex1.MakePixelPerfect();

		treasure_ex2.spriteName = "map_point_2_"+SaveLoad.instance.Get_LangName();	
		sp = treasure_ex2.atlas.GetSprite(treasure_ex2.spriteName);
		if(sp == null)
			treasure_ex2.spriteName = "map_point_2_en";
		
		treasure_ex2.MakePixelPerfect();

		treasure_ex3.spriteName = "map_point_3_"+SaveLoad.instance.Get_LangName();	
		sp = treasure_ex3.atlas.GetSprite(treasure_ex3.spriteName);
		if(sp == null)
			treasure_ex3.spriteName = "map_point_3_en";
		
		treasure_ex3.MakePixelPerfect();

		if(SaveLoad.instance.treasure_count == 0)
			treasure_map_count.text = "+"+SaveLoad.instance.treasure_count;
		else
			treasure_map_count.text = "+"+SaveLoad.instance.treasure_count;

		UISprite popup_btn = GameObject.Find("09_treasure_lottery_txt").GetComponent<UISprite>();
		popup_btn.spriteName = "txt_but_draw_"+SaveLoad.instance.Get_LangName();
		sp = popup_btn.atlas.GetSprite(popup_btn.spriteName);
		if(sp == null)
			popup_btn.spriteName = "txt_but_draw_en";
		
		popup_btn.MakePixelPerfect();

        treasurePoint.text = SaveLoad.instance.treasure_point.ToString() + "/100";
		// Points run up to 100. For example, 45 points shows as 45/100 and fills the bar to 0.45.
		treasure_progress.fillAmount = SaveLoad.instance.treasure_point/100.0f;
	}

	void Init_Treasure_Lottery()
	{
		tk2dAnimatedSprite treasure_box = GameObject.Find("02_treasure_box_Title").GetComponent<tk2dAnimatedSprite>();
		treasure_box.renderer.enabled = true;
		treasure_box.SetSprite("select_2");

		// Resets the boxes named 1_ to 3_ to normal scale, hides their items and plays the
		// closed-box clip.
		for(int i=1; i <4; i++)
		{
			tk2dAnimatedSprite treasure_box_btn 
					= GameObject.Find(i+"_treasure_box_btn").GetComponent<tk2dAnimatedSprite>();
			treasure_box_btn.transform.localScale = new Vector3( 1, 1, 1);

			MeshRenderer item = GameObject.Find(i+"_treasure_item").GetComponent<MeshRenderer>();
			MeshRenderer selected_item = GameObject.Find(i+"_treasure_selected_item").GetComponent<MeshRenderer>();

			item.enabled = false;
			selected_item.enabled = false;

			treasure_box_btn.Play("box_selected_1");
		}
	}

	void Set_Treasure_Lottery()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_SELECT);

		// Without a map, nothing happens beyond the click sound. Otherwise each draw spends one
		// map.
		if(SaveLoad.instance.treasure_count <= 0)
			return;

		if(SaveLoad.instance.treasure_count > 0)
		{
			Show_Treasure_Lottery();
			SaveLoad.instance.treasure_count--;
			Treasure_Lottery_Calculate();
		}
	}

	void Treasure_Lottery_Calculate()
	{
		Init_Treasure_Lottery();

		for(int i=0; i<5; i++){
			// Random.Range(0,100) returns 0 to 99, so each roll is 0, 1 or 2 (covering 34, 33 and
			// 33 of the 100 values).
			random_index[i] = Random.Range(0,100)%3;
		}
	}

	void Set_Treasure_Box1()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		Set_Open_Box(1);
	}

	void Set_Treasure_Box2()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		Set_Open_Box(2);
	}

	void Set_Treasure_Box3()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SOUND_ITEMSELECT);
		Set_Open_Box(3);
	}

	void Set_Open_Box(int index)
	{
		// Ignores a second pick while the first one is still animating.
		if(m_bBoxSelect)
			return;

		m_bBoxSelect = true;

		nSelect_index = index;

		tk2dAnimatedSprite treasure_title = GameObject.Find("02_treasure_box_Title").GetComponent<tk2dAnimatedSprite>();
		treasure_title.Play();
		// When the title animation ends, SelectTitleAni_CompleteDelegate stops and hides it.
		treasure_title.animationCompleteDelegate = SelectTitleAni_CompleteDelegate;

		Box_Shake_Start();
	}

	void Exception_Treasure_Open()
	{
		for(int i=1; i <4; i++)
		{
			if(nSelect_index != i) //제일 처음 선택한 박스는 제외
			{
				GameObject treasure_box_btn 
							= GameObject.Find(i+"_treasure_box_btn");
				tk2dAnimatedSprite item_box_btn = treasure_box_btn.GetComponent<tk2dAnimatedSprite>();
				item_box_btn.Play("box_selected_0");	

				tk2dSprite item = GameObject.Find(i+"_treasure_item").GetComponent<tk2dSprite>();
				item.renderer.enabled = true;
				// Reveals the prizes in the boxes that were not picked. For example, a roll of 2
				// shows box_item_3_2.
				item.SetSprite("box_item_"+(random_index[i-1]+1)+"_2");
			}
		}
	}

	void Treasure_Prize()
	{
		Exception_Treasure_Open();

		Show_Treasure_Result();

		tk2dSprite treasure_item = GameObject.Find("04_tresaure_prize_item").GetComponent<tk2dSprite>();
		treasure_item.SetSprite("box_item_"+(random_index[nSelect_index-1]+1)+"_2");

		tk2dSprite treasure_item_num = GameObject.Find("04_tresaure_prize_item_num").GetComponent<tk2dSprite>();

		// Rolls 0, 1 and 2 map to box_price_1, box_price_5 and box_price_6.
		if(random_index[nSelect_index-1]+1 == 1)
            treasure_item_num.SetSprite("box_price_1");
		else if(random_index[nSelect_index-1]+1 == 2)
            treasure_item_num.SetSprite("box_price_5");
		else if(random_index[nSelect_index-1]+1 == 3)
            treasure_item_num.SetSprite("box_price_6");

		// Refreshes the top bar so it includes the gold added in BoxEffect_CompleteDelegate.
		GameObject.Find("100_Top_Panel(Clone)").SendMessage("Init_SetTop");

        netManager.Instance.onUpdateMoney2 = onUpdateMoney;
        // Reports the gold won to the server. onUpdateMoney then saves, and onSaveData
        // disconnects.
        netManager.Instance.Send_UpdateMoney(0, item_coin_num[random_index[nSelect_index - 1]], SaveLoad.instance.Get_Level());
	}

    void onUpdateMoney(byte[] buff)
    {
        netManager.Instance.onSaveData = this.onSaveData;
        SaveLoad.instance.Save_Data();
    }

    void onSaveData(byte[] buff)
    {
        netManager.Instance.Disconnect();
    }
		
	void SelectTitleAni_CompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		sprite.Stop();
		
		sprite.renderer.enabled = false;
	}

	void Box_Shake_Start()
	{
		GameObject gmObj = GameObject.Find(nSelect_index+"_treasure_box_btn");
		// The shake chain rotates the picked box to -10, 10, -10 and 10 degrees and then back to
		// 0, taking 0.3 s per step. Each step's oncomplete names the next one, so the wobble lasts
		// 1.5 s before Show_Box_Open.
		iTween.RotateTo(gmObj, iTween.Hash("z", -10, "time",0.3f, "delay",0,
		                                   "easetype",iTween.EaseType.easeInOutBounce, "loopType","none",
		                                   "oncomplete", "Box_Shake1", "oncompletetarget", gameObject));
	}

	void Box_Shake1()
	{
		GameObject gmObj = GameObject.Find(nSelect_index+"_treasure_box_btn");
		iTween.RotateTo(gmObj, iTween.Hash("z", 10, "time",0.3f,  "delay",0, 
		                                   "easetype", iTween.EaseType.easeInOutBounce, "loopType","none",
		                                   "oncomplete", "Box_Shake2", "oncompletetarget", gameObject));
	}

	void Box_Shake2()
	{
		GameObject gmObj = GameObject.Find(nSelect_index+"_treasure_box_btn");
		iTween.RotateTo(gmObj, iTween.Hash("z", -10, "time",0.3f, "delay",0,
		                                   "easetype",iTween.EaseType.easeInOutBounce, "loopType","none",
		                                   "oncomplete", "Box_Shake3", "oncompletetarget", gameObject));
	}

	void Box_Shake3()
	{
		GameObject gmObj = GameObject.Find(nSelect_index+"_treasure_box_btn");
		iTween.RotateTo(gmObj, iTween.Hash("z", 10, "time",0.3f,  "delay",0, 
		                                   "easetype", iTween.EaseType.easeInOutBounce, "loopType","none",
		                                   "oncomplete", "Box_Shake_End", "oncompletetarget", gameObject));
	}

	void Box_Shake_End()
	{
		GameObject gmObj = GameObject.Find(nSelect_index+"_treasure_box_btn");
		iTween.RotateTo(gmObj, iTween.Hash("z", 0, "time",0.3f,"delay",0,
		                                   "easetype", iTween.EaseType.easeInOutBounce, "loopType","none",
		                                   "oncomplete", "Show_Box_Open", "oncompletetarget", gameObject));
	}

	void Show_Box_Open()
	{
		GameObject gmObj = GameObject.Find(nSelect_index+"_treasure_box_btn");
		// Waits 0.5 s, then springs the box to 1.3 times its size over 0.75 s.
		// Init_Treasure_Lottery resets the scale to 1.
		iTween.ScaleTo(gmObj, iTween.Hash("x", 1.3, "y", 1.3, "z", 1, "time", 0.75f, "delay",0.5,
		                                  "easetype", "spring",
		                                  "oncomplete", "Show_Light", "oncompletetarget", gameObject));
	}

	void Show_Light()
	{
		GameObject gmObj = GameObject.Find(nSelect_index+"_treasure_box_btn");
		tk2dAnimatedSprite tAniSprite = gmObj.GetComponent<tk2dAnimatedSprite>();
		tAniSprite.Play("box_selected_4");

		GameObject effect = GameObject.Find(nSelect_index+"_treasure_box_btn_effect");
		tk2dAnimatedSprite effect_box_btn = effect.GetComponent<tk2dAnimatedSprite>();
		effect_box_btn.renderer.enabled = true;

		// When the light effect completes, it triggers the award step.
		effect_box_btn.animationCompleteDelegate = BoxEffect_CompleteDelegate;
		effect_box_btn.Play();
	}

	void BoxEffect_CompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		sprite.Stop();
		sprite.renderer.enabled = false;

		// Unhooks the delegate so later clips on this sprite do not run the award again, unless
		// Show_Light hooks it again.
		sprite.animationCompleteDelegate = null;

		tk2dBaseSprite item = GameObject.Find(nSelect_index+"_treasure_selected_item").GetComponent<tk2dBaseSprite>();
		item.renderer.enabled = true;

		if(random_index[nSelect_index-1]==0)
		{
			item.SetSprite("box_item_1_1");
			// Adds the gold locally here. The server update follows in Treasure_Prize.
			SaveLoad.instance.Plus_Gold(item_coin_num[random_index[nSelect_index-1]]);
		}
		else if(random_index[nSelect_index-1]==1)
		{
			item.SetSprite("box_item_2_1");
			SaveLoad.instance.Plus_Gold(item_coin_num[random_index[nSelect_index-1]]);
		}
		else if(random_index[nSelect_index-1]==2)
		{
			item.SetSprite("box_item_3_1");
			SaveLoad.instance.Plus_Gold(item_coin_num[random_index[nSelect_index-1]]);
		}
		
		BaseGame.sound.Play_MultySound(CM_SOUND.SOUND_TREASUREBOX);

		// Delays the prize popup by 0.7 s so the revealed item can be seen first.
		Invoke("Treasure_Prize",0.7f);
	}
}
