/*
 * A falling pickup on the board. The type-only Set_ItemCreate caches child components, picks a
 * random fall speed and parks the item inactive, and the positioned overload then places and
 * activates it. Each unpaused GAME frame it falls, or homes on the player once a magnet collider
 * has touched it. Touching the paddle reports its kind to BaseGame.boardcontrol; bonus letters
 * then fly by tween to their alphabet slot, where repositionEnd records them, while other kinds
 * are removed at once.
 */
using UnityEngine;

public class item_script : MonoBehaviour {
	private bool isMagnet = false;
	private bool isActive = false;
	private bool isMoving = false;
	private bool isBonusItem=false;
    public ITEM_KIND itemtype;
	tk2dAnimatedSprite animSprite;

	GameObject obj_itemeffect;
	GameObject obj_itemanieffect;

	tk2dSprite sprite_itemeffect;
	tk2dAnimatedSprite ani_itemeffect;

	Vector2 myPosition;
	Vector3 velocity = Vector3.zero;
	/// <summary>
	/// Fall velocity in units per second; only y is set, in the type-only Set_ItemCreate.
	/// </summary>
	Vector3 movePosition;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update () {
        // Movement and the off-screen check run only in the GAME state and not paused, so a paused
        // item holds still.
        if (BaseGame.game_state == GAME_STATE.GAME && !BaseGame.isPause) {
            if (isMoving) {
                transform.position += movePosition * Time.deltaTime;
            }
            Update_Magnet();
            Update_BonusItem();

			// Items that drop past -1500 without touching the paddle or the bottom wall are handed
			// back to the board control.
			if (transform.position.y < -1500f)
			{
                BaseGame.boardcontrol.RemoveGameitem(gameObject);
            }		
        }        
    }

	/// <summary>
	/// Both tables are indexed by enum value, so their order must match ITEM_KIND and TILE_STATE; a
	/// kind of value 9 with a state of value 0 gives item_coin_00.
	/// </summary>
	string Get_AniName(ITEM_KIND Type, TILE_STATE State)
	{
        string[] Itemtype = { "fire", "fire", "gune", "magnetic", "multy", "large", "small", "bonus5", "hammer", "coin", "heart_small", "heart_big", "bonus1", "bonus2", "bonus3", "bonus4", "speed", "bonus6","bonus7","bonus8","coin3", "shild" };
		string[] state = { "00", "01", "02" };
        string aniTitle = "item_" + Itemtype[(int)Type] + "_" + state[(int)State];
		return aniTitle;
	}
    public void Set_ItemCreate(ITEM_KIND Type, Vector3 _position)
    {
        itemtype = Type;
        string aniTitle = Get_AniName(Type, TILE_STATE.IDLE);
		// The three-coin pickup picks its clip by wave: above level 6 it plays item_coin3_2, above
		// 3 item_coin3_1, otherwise the idle name, so level 5 gives item_coin3_1.
		if(aniTitle == "item_coin3_00")
		{
			if(BaseGame.GetPlaywavelevel() > 6)
				aniTitle = "item_coin3_2";
			else if (BaseGame.GetPlaywavelevel() > 3)
				aniTitle = "item_coin3_1";
			else
				aniTitle = "item_coin3_00";
		}
			
        animSprite.Play(aniTitle);
        myPosition = _position;

		// myPosition is a Vector2, so any z in _position is dropped and -15 is used.
		transform.position = new Vector3(myPosition.x, myPosition.y, -15);
        
        Set_Active(true);
    }
    public void Set_ItemCreate(ITEM_KIND Type)
    {
		// The first call caches the sprite and both effect children; the positioned overload and
		// Set_Active use them, so this overload has to run first on a new item.
		if (animSprite == null)
		{
			animSprite = GetComponent<tk2dAnimatedSprite>();
			obj_itemeffect = ObjectTools.findChild(gameObject, "item_effect");
			sprite_itemeffect = obj_itemeffect.GetComponent<tk2dSprite>();
			obj_itemanieffect = ObjectTools.findChild(gameObject, "item_ani_effect");
			ani_itemeffect = obj_itemanieffect.GetComponent<tk2dAnimatedSprite>();
		}
		itemtype = Type;
	    animSprite.Play(Get_AniName(Type, TILE_STATE.IDLE));
        Set_Active(false);
        movePosition = Vector3.zero;
        // Downward speed is random per item, 300 to 350 units per second, or 450 to 550 on a bonus
        // stage.
        movePosition.y = Random.Range(-350f, -300f);
        if (BaseGame.boardcontrol.bisBonusStage)
        {
            movePosition.y = Random.Range(-550f, -450f);
        }
    }
    public void Set_Active(bool _isActive)
    {
        isActive = _isActive;
        isMoving = _isActive;
        transform.localScale = BoardControl.generalScale;        
        obj_itemeffect.transform.localScale = Vector3.one;
        // The collider follows the active flag, so a parked item can't trigger paddle or magnet
        // hits.
        transform.collider.enabled = _isActive;
        if( !_isActive )
        {
            isMoving = false;
            transform.position = BoardControl.endPosition;            
            animSprite.Stop();
            // Coins, speed and hammer items have no rotating glow, so their effect tween is
            // neither stopped here nor started below.
            if (itemtype != ITEM_KIND.COIN && itemtype != ITEM_KIND.SPEED && itemtype != ITEM_KIND.HAMMER)
                iTween.Stop(obj_itemeffect);
            sprite_itemeffect.color = new Color(1, 1, 1, 0);
        }
        else
        {
			if (itemtype != ITEM_KIND.COIN && itemtype != ITEM_KIND.SPEED && itemtype != ITEM_KIND.HAMMER)
			{
				sprite_itemeffect.color = new Color(1, 1, 1, 1);
				iTween.RotateAdd(obj_itemeffect, iTween.Hash("z", 360, "time", 2, "easeType", "linear", "looptype", "loop"));
				iTweenExtensions.ScaleTo(obj_itemeffect, new Vector3(0.7f, 0.7f, 1), 0.6f, 0f, EaseType.linear, LoopType.pingPong);
			}
        }
        isMagnet = false;
        isBonusItem = false;
    }

	// 직접 주인공이 가서 획득하는 아이템
	public void Set_Magnet() {
		isMoving = false;
		isMagnet = true;
	}
    void Update_Magnet()
    {
        if( isMagnet )
        {
            velocity = bar_script.obj_player.position - transform.position;
			var length = velocity.magnitude;
			// The step is distance/0.1 per second, ten times the gap: 50 units away with a 0.02 s
			// frame moves 10 units. Within a squared distance of 0.2 it snaps onto the player.
			if (velocity.sqrMagnitude < 0.2f)
            {
				transform.position = bar_script.obj_player.position;
            }
            else
            {
				velocity.Normalize();
				transform.position = transform.position + velocity * Time.deltaTime * (length / 0.1f);
            }            
        }
    }

    public void Set_BonusItem()
    {
        tk2dAnimatedSprite animsp = GetComponent<tk2dAnimatedSprite>();
        if( itemtype == ITEM_KIND.BONUS_5 )
        {
            itemtype = ITEM_KIND.SPEED;
        }
        // The clip uses the kind value minus 11 while alphabet slots use minus 12, so a value of
        // 13 plays item_bonus2_01 and maps to slot 1. BONUS_5 is swapped for SPEED first, so that
        // value supplies both numbers.
        string aniName = "item_bonus" + ((int)itemtype-11) + "_01";
        animsp.Play(aniName);
        ani_itemeffect.color = new Color(1, 1, 1, 1);
        transform.position = new Vector3(bar_script.obj_player.position.x, bar_script.obj_player.position.y + 40, -140);
        ani_itemeffect.Play("effect_bonus");
        isBonusItem = true;
        // Only a letter not yet collected, outside a bonus event, flies to the alphabet bar;
        // otherwise the item is removed at once.
        if (BaseGame.boardcontrol.Check_GetAlphabet((int)itemtype - 12) == false && BaseGame.boardcontrol.bisBonusEvent == false )
        {
            if (BaseGame.boardcontrol.Check_LastAlphabet((int)itemtype - 12))
            {
                // When this is the last letter needed, every other game item is cleared and
                // bBlockBreak reset before the fly-in.
                BaseGame.boardcontrol.RemoveAllGameItemExceptOne(gameObject);
				BaseGame.bBlockBreak = false;
            }
            bonusItemMove((int)itemtype);
        }
        else
        {
			BaseGame.boardcontrol.RemoveGameitem(gameObject);
        }           
    }
    void bonusItemMove(int index)
    {
        // The slot object is named from the value minus 11 with a leading zero, so 13 finds
        // 02_alphabet.
        GameObject obj_endpos = GameObject.Find("0" + (index - 11) + "_alphabet");
        TweenPosition twp = gameObject.AddComponent<TweenPosition>();
        twp.method = UITweener.Method.EaseOut;
        twp.style = UITweener.Style.Once;
        // After one second of ease-out to the slot's x and y at z -200, the tween calls
        // repositionEnd by name on this object.
        twp.eventReceiver = gameObject;
        twp.from = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        twp.to = new Vector3(obj_endpos.transform.localPosition.x, obj_endpos.transform.localPosition.y, -200f);
        twp.callWhenFinished = "repositionEnd";
        twp.duration = 1;
        twp.enabled = true;
        BaseGame.boardcontrol.Check_SetAlphabet((int)itemtype - 12);
    }
    void repositionEnd()
    {
        // Removing the tween lets a later bonusItemMove start with a fresh one.
        Object.Destroy(gameObject.GetComponent<TweenPosition>());
        BaseGame.boardcontrol.Set_BonusAlphabet((int)itemtype - 12);
    }
    void Update_BonusItem() {
        // Only kinds from BONUS_1 to BONUS_8 by enum order pass; once effect_bonus ends, its
        // sprite is made transparent rather than stopped.
        if (itemtype < ITEM_KIND.BONUS_1 || itemtype > ITEM_KIND.BONUS_8)
        {
            return;
        }
        if ( isBonusItem ) {
            if (!ani_itemeffect.IsPlaying("effect_bonus"))
                ani_itemeffect.color = new Color(1,1,1,0);
        }
    }

    public bool Get_Active()
    {
        return isActive;
    }

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "mover_bar") {
			// Set_Active(false) runs first and clears isBonusItem; Set_BonusItem then moves the
			// item above the player and sets the flag again.
			Set_Active (false);
            BaseGame.boardcontrol.Set_GameItemState(itemtype);            
			switch(itemtype)
			{
			case ITEM_KIND.BONUS_5:
			case ITEM_KIND.BONUS_1:
			case ITEM_KIND.BONUS_2:
			case ITEM_KIND.BONUS_3:
			case ITEM_KIND.BONUS_4:
			case ITEM_KIND.BONUS_6:
			case ITEM_KIND.BONUS_7:
			case ITEM_KIND.BONUS_8:
				Set_BonusItem ();
				break;
			default:
				BaseGame.boardcontrol.RemoveGameitem (gameObject);
				break;
			}
		} else if (other.gameObject.name == "wall_bottom") {
			Set_Active (false);
            BaseGame.boardcontrol.RemoveGameitem(gameObject);
		} else if (other.gameObject.name == "mover_magnetcollider") {
			// Only coins, hearts, diamond coins and bonus letters are pulled by the magnet; other
			// kinds keep falling.
			switch (itemtype) {
			case ITEM_KIND.BONUS_5:
            case ITEM_KIND.COIN:
            case ITEM_KIND.HEART_SMALL:
            case ITEM_KIND.HEART_BIG:
			case ITEM_KIND.BONUS_1:
			case ITEM_KIND.BONUS_2:
			case ITEM_KIND.BONUS_3:
			case ITEM_KIND.BONUS_4:
			case ITEM_KIND.BONUS_6:
			case ITEM_KIND.BONUS_7:
			case ITEM_KIND.BONUS_8:
			case ITEM_KIND.COIN_DIA:
				Set_Magnet ();
				break;
			}
		}
	}







}
