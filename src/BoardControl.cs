/*
 * Runs a block-breaking board as a Unity component. It lays out a 13-column by 25-row grid of
 * world positions from the board's transform, keeps the tiles on the board and a pool of inactive
 * tiles in two static lists, holds four balls found in the scene, and tracks spawned item pickups.
 * Item pickups change the bar, balls, tiles, HP and gold. Local_Start must run first, because it
 * computes the step sizes and start position. After it, init_Data builds the pools once and
 * Init_BoardValue resets each round, while Clear_Data tears the pools down. Collecting all eight
 * letter slots starts a bonus sequence that moves through Effect_Change_State by iTween completion
 * callbacks and animation-complete delegates until it reaches COMPLETE.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoardControl : MonoBehaviour {

	// prefabs for instantiate
    public GameObject[] Block_List = new GameObject[10];
    /// <summary>
    /// Parent transform for every pooled tile and every item object, so it must be assigned before
    /// init_Data or Create_GameItem runs.
    /// </summary>
    public GameObject ParentGameObject;

    // for board position, scale, scrren size & position
    private Vector3 boardPosition = new Vector3(0, 0, 0);
    private Vector3 boardScale = new Vector3(0, 0, 0);
    private const string ITEM_PREFAB = "Prefabs/Item_Prefabs";

    /// <summary>
    /// Template instantiated once for each item pickup by Instantiate_Gameitem.
    /// </summary>
    public GameObject Item_Prefabs;

    // for screen adjust
    internal static int rows = 25;
    internal static int columns = 13;
    /// <summary>
    /// Set in Local_Start. They stay 0 until then, which would put every grid position on top of
    /// startPosition.
    /// </summary>
    internal static float stepX = 0f;
    internal static float stepY = 0f;
    internal static float halfStepX = 0f;
    internal static float halfStepY = 0f;
    /// <summary>
    /// Scale applied to every pooled tile when init_Data creates it.
    /// </summary>
    internal static Vector3 generalScale = new Vector3(1f, 1f, 1f);
    /// <summary>
    /// Centre of the top-left cell. Columns step right by stepX from here and rows step down by
    /// stepY.
    /// </summary>
    internal static Vector3 startPosition = new Vector3(0, 0, 0);
    internal static Vector3 endPosition = new Vector3(-800f, 0f, 100f);

    // TILE Block Data
    internal static int[,] m_blockType = null;
    /// <summary>
    /// Tiles currently on the board. The list is static, and a null value is what tells init_Data
    /// that the pools still have to be built.
    /// </summary>
    internal static List<PlayingTile> PlayingTiles = null;
    /// <summary>
    /// Pool of inactive tiles: init_Data fills it with 100 tiles, and Break_BoardTile moves tiles
    /// back into it from PlayingTiles.
    /// </summary>
    internal static List<PlayingTile> EmptyTiles = null;

    // Item Tile Data
	internal static int[,] m_itemType = null;
	/// <summary>
	/// Holds the previous persistent item kind, so Set_GameItemState can tell when the state has
	/// just left FIRE.
	/// </summary>
	private ITEM_KIND item_restate;
    /// <summary>
    /// Last persistent item kind. Coins, hearts, letters and diamond coins never overwrite it.
    /// </summary>
    public ITEM_KIND item_state;
	/// <summary>
	/// Number of item objects that init_Data creates up front.
	/// </summary>
	private int item_Maxcount;
    /// <summary>
    /// Holds every live item object made by Instantiate_Gameitem. Entries are destroyed and removed
    /// rather than reused.
    /// </summary>
    private List<ItemTile> itemEmptyList;

    /// <summary>
    /// Ramps from 0 by 1 per period in Update_BallSpeed and is capped at 100.
    /// </summary>
    public int m_ballSpeed = 0;
    /// <summary>
    /// Frame counter for the ramp. m_ballMaxTime is the period, set to 300 by Set_BallSpeed.
    /// </summary>
    private int m_ballTime;
    private int m_ballMaxTime;

	// ball data
	public int ball_mainIndex = 0;
    /// <summary>
    /// Number of active balls, kept between 0 and ball_maxcount (4 after init_Data).
    /// </summary>
    public int ball_currentcount;
	public int ball_maxcount;
	public List<ball_script> ballList;

    /// <summary>
    /// Set_TileMoveState acts only on FAST and STOP. NORMAL changes nothing but the step size
    /// chosen in Set_TileMoveNow.
    /// </summary>
    public TILE_SPEED_STATE tile_movestate;
    /// <summary>
    /// Counts physics steps after movement starts. Only Init_TileMoveSpeed resets it, so once it
    /// passes tile_moveMaxCount, every later physics step moves the tiles.
    /// </summary>
    private int tile_moveCount = 0;
    private int tile_moveMaxCount = 0;
    /// <summary>
    /// Gate for Update_TilePosition. It is set only by FAST and cleared by STOP.
    /// </summary>
    private bool istile_moveUpdate;

    private bool ishamer_update;
    /// <summary>
    /// Alpha of the glass-crack overlay. It goes to 1 on a hammer pickup and fades by 0.004 each
    /// frame.
    /// </summary>
    private float hamer_effect_value;
    private tk2dSprite game_effect_glass;

    /// <summary>
    /// Current state of the bonus sequence driven by Effect_Change_State. NULL means no bonus is
    /// running.
    /// </summary>
    public BONUS_EFFECT m_effecttype;
    /// <summary>
    /// While true, the FIRE, GUNE, MAGNETIC and MULTY pickups skip their effects, and collected
    /// letters are not lit.
    /// </summary>
    public bool bisBonusEvent;
    /// <summary>
    /// Set when all eight letters start a bonus and cleared at ANI3, which blocks a second start
    /// while the sequence runs.
    /// </summary>
    public bool isBonusEffect;
    /// <summary>
    /// Read by the gun methods: when true, Auto_gune does nothing and Set_ItemGune fires without
    /// spending a charge.
    /// </summary>
    public bool bisBonusStage;
    public bool bisAlchemy;
    private tk2dSprite showtime_effect;
    private tk2dAnimatedSprite ani_bonuseffect1;
    private tk2dAnimatedSprite ani_bonuseffect2;

    /// <summary>
    /// After the show-time HP bonus, this receives gamecontrol.elapsedTime, not an HP value.
    /// </summary>
    public float Old_Hp;
    public int prev_loadlevel;
    /// <summary>
    /// One guard per completion delegate, so each delegate advances the bonus sequence only once
    /// per bonus. Set_BonusItem_Effect resets all three.
    /// </summary>
    private int m_count1;
    private int m_count2;
    private int m_count3;
    /// <summary>
    /// Starts at the skill-3 level, and character 3 with pet 9 adds one.
    /// </summary>
    public int autoGuneCount;
    /// <summary>
    /// Selected character, cached by init_Data and read by the heart and letter pickups.
    /// </summary>
    private int m_chr;
    
	/// <summary>
	/// Must run before Set_GridPositions and init_Data. It registers this component as
	/// BaseGame.boardcontrol, derives the cell sizes from the board's transform, and caches the
	/// bonus sprites that Update and Effect_Change_State use without null checks.
	/// </summary>
	public void Local_Start()
	{
        // Spends one unit of shopitem_buy[1] on each start where any is left, and switches the
        // wall shield on.
        if (SaveLoad.instance.shopitem_buy[1] > 0)
        {
            SaveLoad.instance.shopitem_buy[1]--;
            BaseGame.useShild = true;
            GameObject.Find("wall_shild").SendMessage("init");
        }
        else { }

        autoGuneCount = SaveLoad.instance.chr_skill3_level;

        if(BaseGame.GetSelect_chr() == 3 && BaseGame.GetSelect_pet() == 9)
        {
            autoGuneCount += 1;
        }
        
        BaseGame.boardcontrol = GetComponent<BoardControl>();

        //tile board
        stepX = transform.localScale.x / columns;
        // With a local scale of 650 by 1000 this gives 50 by 40, so the half steps are 25 and 20.
        stepY = transform.localScale.y / rows;

        halfStepX = stepX / 2f;
        halfStepY = stepY / 2f;

        boardPosition = transform.position;
        boardScale = transform.localScale;

        // The left edge plus half a cell gives the first column's centre, and the top edge minus
        // half a cell gives the first row's centre. Example: board x 0, scale 650, stepX 50 gives
        // -325 + 25 = -300. The z is one unit behind the board.
        startPosition = new Vector3(boardPosition.x - (boardScale.x / 2) + halfStepX,
            boardPosition.y + (boardScale.y / 2) - halfStepY, boardPosition.z + 1);

        //tile scale
        generalScale = new Vector3(1f, 1f, 1f);

        m_effecttype = BONUS_EFFECT.NULL;
        // These objects are looked up by name, so a scene missing any of them throws here.
        showtime_effect = GameObject.Find("10_showtime_effect").GetComponent<tk2dSprite>();
        ani_bonuseffect1 = GameObject.Find("20_bonus_effect").GetComponent<tk2dAnimatedSprite>();
        ani_bonuseffect2 = GameObject.Find("30_bonus_shoot_effect").GetComponent<tk2dAnimatedSprite>();

        //보호막
        if (SaveLoad.instance.Get_Level() <= 5)
        {
            // Levels 5 and below get the shield with a time value of 30 sent through setTime.
            GameObject.Find("wall_shild").SendMessage("initShild");
            GameObject.Find("wall_shild").SendMessage("setTime", 30);
        }
	}

    /// <summary>
    /// Fills GridPositions column by column with the centre of all 13 × 25 cells. Cell (i, j) is at
    /// startPosition.x + i·stepX and startPosition.y − j·stepY. For example, with stepX 50 and
    /// stepY 40, cell (2, 3) sits 100 right of and 120 below the first cell.
    /// </summary>
    public void Set_GridPositions()
    {
        boardPosition = transform.position;
        // The board's y is forced to 50 while x and z follow the transform, so startPosition is
        // rebuilt from that fixed height and not from the one Local_Start used.
        boardPosition = new Vector3(transform.position.x, 50, transform.position.z);

        startPosition = new Vector3(boardPosition.x - (boardScale.x / 2) + halfStepX,
            boardPosition.y + (boardScale.y / 2) - halfStepY, boardPosition.z + 1);

        float tempX = 0, tempY = 0;

        for (int i = 0; i < columns; i++)
        {
            for (int j = 0; j < rows; j++)
            {
                tempX = startPosition.x + (i * stepX);
                tempY = startPosition.y - (j * stepY);

                GridPositions.SetPosition(i, j, tempX, tempY);
            }
        }
    }

    // Clear Variable Data
    public void Clear_Data()
    {
        // Destroys the tile GameObjects in both lists and sets the lists to null. Setting
        // PlayingTiles to null is what lets the next init_Data rebuild the pools.
        if (PlayingTiles != null)
        {
            foreach (PlayingTile tile in PlayingTiles)
            {
                if (tile.Tile != null)
                {
                    Destroy(tile.Tile);
                }

                tile.Tile = null;
            }

            PlayingTiles = null;
        }

        if (EmptyTiles != null)
        {
            foreach (PlayingTile BTile in EmptyTiles)
            {
                if (BTile.Tile != null)
                {
                    Destroy(BTile.Tile);
                }

                BTile.Tile = null;
            }

            EmptyTiles = null;
        }

        // Destroys the ball GameObjects too, not just the list that refers to them.
        if (ballList != null)
		{
			foreach (var ball in ballList)
			{
                if (ball != null)
                {
                    Destroy(ball.gameObject);
                }
			}

			ballList = null;
		}
    }

    // init tile & ball Variable Data
    public void init_Data()
    {
        // Pools are built only while PlayingTiles is null, so repeated calls skip this block until
        // Clear_Data runs. The lines after the block run on every call.
        if (PlayingTiles == null)
        {
            Set_GridPositions();
            
            // TILE Data
            PlayingTiles = new List<PlayingTile>();
            EmptyTiles = new List<PlayingTile>();

            // BALL Data
            ballList = new List<ball_script>();

            // Creates 100 inactive tiles from Block_List[0]. The EmptyTiles[i] indexing relies on
            // the list being new and empty here.
            for(int i=0; i< 100; ++i)
            {
                EmptyTiles.Add(new PlayingTile((GameObject)Instantiate(Block_List[0]), BLOCK_KIND.BLUE));
                EmptyTiles[i].Tile.transform.localScale = generalScale;
                EmptyTiles[i].Tile.transform.parent = ParentGameObject.transform;
                EmptyTiles[i].blockScript.Set_Active(false);
            }
            
            // Item Data
            itemEmptyList = new List<ItemTile>();
            item_Maxcount = 1;

            // Records NULL as the item state at startup, before any item objects exist.
            Set_GameItemState(ITEM_KIND.NULL);
            itemEmptyList.Clear();

            for (int i = 0; i < item_Maxcount; i++)
            {
                // Instantiate_Gameitem indexes the list by its argument, so i must equal the
                // list's count before each call, as it does in this loop.
                Instantiate_Gameitem(i);
            }

            // 볼 만들기
            ball_currentcount = 1;
            ball_maxcount = 4;
            ballList.Clear();
            for (int i = 0; i < ball_maxcount; i++)
            {
                ballList.Add(GameObject.Find("ball_" + (i + 1)).GetComponent<ball_script>());
            }
        }

        // These two lines run on every call, including the calls that skip pool setup.
        BaseGame.bBlockBreak = true;

        m_chr = BaseGame.GetSelect_chr();
    }

    // init speed, tile, ball Variable States
    public void Init_BoardValue()
    {
        // Per-round reset: it clears the glass overlay, stops tile movement, goes back to one
        // active ball at speed 0, and destroys every item object.
        Set_HammerEffect(false);
        Init_TileMoveSpeed(true);
        // tile state init, init = ignore set count value
        Init_Ball();
        Init_GameItem();
    }

    public void Reset_BoardValue()
    {
        // A lighter reset that keeps tiles, items and tile movement as they are and only clears
        // the overlay and the balls.
        Set_HammerEffect(false);
        Init_Ball();
    }

    // Fixedpdate frame update
    void FixedUpdate()
    {
        // Tile movement counts physics steps, so how fast tiles move depends on the fixed
        // timestep, not on the frame rate.
        Update_TilePosition();
    }

    // Update frame update
    void Update()
    {
        // Applies a purchased fireball once per game. Setting the fireball count to 1 keeps this
        // branch from spending another purchase until that count changes.
        if (BaseGame.GetFireball_count() != 1 &&
            SaveLoad.instance.shopitem_buy[3] > 0 &&
            BaseGame.game_state == GAME_STATE.GAME)
        {
            BaseGame.SetFireball_count(1);
            SaveLoad.instance.shopitem_buy[3]--;
            Set_ItemFire();
        }

        Update_HammerEffect();
        Update_BallSpeed();

        // Polled every frame during the START state. When the intro clip stops, the letters are
        // cleared and the sequence moves on to SHOWTIME_IN.
        if (isBonusEffect && m_effecttype == BONUS_EFFECT.START && !ani_bonuseffect1.IsPlaying("bonus_effect_3"))
        {
            Clear_BonusItem();
            Effect_Change_State(BONUS_EFFECT.SHOWTIME_IN);
        }
    }

    /// <summary>
    /// Runs per frame, not per physics step, and only while blocks have been broken. A step happens
    /// when m_ballTime passes m_ballMaxTime. With a period of 300 that takes 301 frames, so
    /// reaching 100 takes about 30,100 frames.
    /// </summary>
    private void Update_BallSpeed()
    {
        if (BaseGame.game_state != GAME_STATE.GAME) return;
        if(BaseGame.isPause) return;

        if(BaseGame.GetPlayBlockBreak() > 0)
        {
            m_ballTime++;

            if(m_ballTime > m_ballMaxTime)
            {
                m_ballTime = 0;
                m_ballSpeed++;

                if (m_ballSpeed > 100)
                {
                    m_ballSpeed = 100;
                }
            }
        }
    }

    // 보드 전체 또는 선택타일 파괴
    public void Break_BoardTile(bool _isall)
    {
        // Walks backward so RemoveAt does not shift tiles that have not been visited yet. With
        // _isall, every tile is deactivated and pooled. Otherwise only tiles that are already
        // inactive move to EmptyTiles, and then the current wave is checked.
        for (int i = PlayingTiles.Count - 1; i >= 0; --i)
        {
            if(_isall)
            {
                PlayingTiles[i].blockScript.Set_Active(false);
                EmptyTiles.Add(PlayingTiles[i]);
                PlayingTiles.RemoveAt(i);
            }
            else
            {
                if(!PlayingTiles[i].blockScript.Get_Active())
                {
                    EmptyTiles.Add(PlayingTiles[i]);
                    PlayingTiles.RemoveAt(i);
                }
            }
        }

        // 체크 한번
        if(!_isall) Util_Game.Check_CurrentWavetile();
    }

    // tile speed Init
    private void Init_TileMoveSpeed(bool isSetMaxCount)
    {
        // Resets the step counter and stops movement. Its argument has no effect.
        tile_moveCount = 0;
        Set_TileMoveState(TILE_SPEED_STATE.STOP);
    }

    /// <summary>
    /// FAST makes tiles move on every physics step after the first. STOP only clears the gate. Any
    /// other state just records the value and leaves the gate and the threshold as they were.
    /// </summary>
    public void Set_TileMoveState(TILE_SPEED_STATE _state)
    {
        tile_movestate = _state;

        switch (_state)
        {
            case TILE_SPEED_STATE.FAST:
                tile_moveMaxCount = 1;
                istile_moveUpdate = true;
                break;

            case TILE_SPEED_STATE.STOP:
                istile_moveUpdate = false;
                break;
        }
    }

    /// <summary>
    /// The step is -1 by default and -6 in NORMAL, and an item pickup uses -50 whatever the state
    /// is. Only active tiles are moved.
    /// </summary>
    private void Set_TileMoveNow(bool _isitem)
    {
        float tempmove = -1;

        if (tile_movestate == TILE_SPEED_STATE.NORMAL)
            tempmove = -6;

        if(_isitem)
        {
            tempmove = -50;
        }

        for (int i = 0; i < PlayingTiles.Count; ++i)
        {
            if (PlayingTiles[i].blockScript.Get_Active())
            {
                PlayingTiles[i].blockScript.Move_Block(tempmove);
            }
        }
    }

    /// <summary>
    /// Picks the x position of a random active, breakable tile, so NOBREAK tiles are never chosen.
    /// The first pass counts the candidates and sizes the array, and the second pass fills it. With
    /// no candidates the method returns 0f.
    /// </summary>
    public float GetRandomLineX()
    {
        int i = 0;

        int heightTileCount = 0;
        int itemcount = 0;
        float targetX = 0;

        for (i = 0; i < PlayingTiles.Count; i++)
        {
            if (PlayingTiles[i].blockScript.Get_Active() &&
                PlayingTiles[i].blockScript.MyType != BLOCK_KIND.NOBREAK)
            {
                heightTileCount++;
            }
        }

        if (heightTileCount == 0)
            return 0f;
        
        float[] tempX = new float[heightTileCount];

        for (i = 0; i < PlayingTiles.Count; i++)
        {
            if (PlayingTiles[i].blockScript.Get_Active() &&
                PlayingTiles[i].blockScript.MyType != BLOCK_KIND.NOBREAK)
            {
                tempX[itemcount++] = PlayingTiles[i].Tile.transform.position.x;
            }
        }

        // Random.Range with int arguments excludes the upper bound. With 3 candidates the index is
        // 0, 1 or 2, each equally likely.
        targetX = tempX[Random.Range(0, heightTileCount)];

        tempX = null;
        return targetX;
    }

    /// <summary>
    /// Moves tiles only while playing, not paused, gated by istile_moveUpdate, and not in the STOP
    /// state.
    /// </summary>
    private void Update_TilePosition()
    {
        if (BaseGame.game_state != GAME_STATE.GAME) return;
        if (BaseGame.isPause) return;

        if (istile_moveUpdate)
        {
            if (tile_movestate != TILE_SPEED_STATE.STOP)
            {
                tile_moveCount++;

                if (tile_moveCount > tile_moveMaxCount)
                {
                    Set_TileMoveNow(false);
                }
            }
        }
    }
    
    /// <summary>
    /// Starts an automatic gun action only when the gun animation is in its NORMAL state and no
    /// bonus stage is active.
    /// </summary>
    public void Auto_gune()
    {
        if (BaseGame.game_state != GAME_STATE.GAME) return;

        gune_script gunescript = GameObject.Find("01_gune_animation").GetComponent<gune_script>();

        if (gunescript.Get_State() == GUNE_STATE.NORMAL && !bisBonusStage)
        {
            gunescript.Set_AutoAction();
        }
    }

    /// <summary>
    /// A charge comes from the in-game gun count first and from shopitem_buy[1] after that.
    /// Example: with a count of 1 and 2 bought, the first call zeroes the count and the next one
    /// leaves 1 bought. During a bonus stage the gun fires once for free, fires again if any charge
    /// exists, and spends nothing.
    /// </summary>
    public void Set_ItemGune()
    {
        if (BaseGame.game_state != GAME_STATE.GAME) return;

        gune_script gunescript = GameObject.Find("01_gune_animation").GetComponent<gune_script>();

        if (gunescript.Get_State() == GUNE_STATE.NORMAL)
        {
            if(bisBonusStage)
            {
                gunescript.Set_Action();
            }

            if (SaveLoad.instance.shopitem_buy[1] + BaseGame.Getgune_count() > 0)
            {
                gunescript.Set_Action();

                if (!bisBonusStage)
                {
                    if (BaseGame.Getgune_count() > 0)
                    {
                        BaseGame.Setgune_count(0);
                    }
                    else
                    {
                        SaveLoad.instance.shopitem_buy[1]--;
                    }
                }

                BaseGame.gamecontrol.Update_GuneItemCount();
            }
        }
    }

    public void Set_ItemGuneFeverMode()
    {
        if (bisBonusStage)
        {
            gune_script gunescript = GameObject.Find("01_gune_animation").GetComponent<gune_script>();
            // The fever action receives the number of tiles in PlayingTiles, whether or not they
            // are active.
            gunescript.Set_ActionFever(PlayingTiles.Count);
        }
    }

    /// <summary>
    /// TWOBLOCK tiles count twice and inactive tiles still count. Example: 5 tiles, 2 of them
    /// TWOBLOCK, gives 7.
    /// </summary>
    public int getTileCount()
    {
        int count = 0;
        foreach (var tile in PlayingTiles)
        {
            count++;

            if(tile.blockScript.MyType == BLOCK_KIND.TWOBLOCK)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Appends a new item object and then indexes it by _index, so callers must pass the list's
    /// previous count.
    /// </summary>
    private void Instantiate_Gameitem(int _index)
    {
		ItemTile data;
		GameObject Gameobject;
            Gameobject = (GameObject)Instantiate(Item_Prefabs);
            data = new ItemTile(Gameobject, ITEM_KIND.NULL);
        itemEmptyList.Add(data);

        itemEmptyList[_index].Itemobj.transform.parent = ParentGameObject.transform;
    }

    /// <summary>
    /// Walks backward because RemoveGameitem removes each entry, which leaves the list empty
    /// afterwards.
    /// </summary>
    public void Init_GameItem()
    {
        for (int i = itemEmptyList.Count - 1; i >= 0; i--)
        {
            itemEmptyList[i].itemScript.Set_Active(false);
            RemoveGameitem(itemEmptyList[i].itemScript.gameObject);
        }

        Set_GameItemState(ITEM_KIND.NULL);
    }
    
	public void Create_GameItem(ITEM_KIND _kind, Vector3 _position)
    {
        // NULL drops spawn nothing. Every other kind gets a new item object, placed at _position
        // by the item script.
        if (_kind == ITEM_KIND.NULL) return;

        Instantiate_Gameitem(itemEmptyList.Count);
        itemEmptyList[itemEmptyList.Count - 1].itemScript.Set_ItemCreate(_kind, _position);
    }
    
    /// <summary>
    /// Returns straight after Remove, because changing the list inside foreach would make the next
    /// iteration throw. Objects that are not in the list are left alone.
    /// </summary>
    public void RemoveGameitem(GameObject p)
	{
		if (p == null) return;

		foreach (var ingame in itemEmptyList)
		{
			if (ingame.Itemobj == p)
			{
				Destroy(ingame.Itemobj);
				itemEmptyList.Remove(ingame);
				return;
			}
		}
	}

    public void RemoveAllGameItemExceptOne(GameObject p)
    {
        // Each foreach pass removes only one object and then breaks, so enumeration restarts on
        // the changed list. This repeats until only one entry is left.
        while(itemEmptyList.Count >1)
        {
            foreach (var ingame in itemEmptyList)
            {
                if (ingame.Itemobj != p)
                {
                    Destroy(ingame.Itemobj);
                    itemEmptyList.Remove(ingame);
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// First it records the kind, unless it is an instant pickup. Then it applies that kind's
    /// effect, and finally it turns fireballs off if the state just left FIRE. Coins, hearts,
    /// letters and diamond coins skip the recording, so a pickup of that kind leaves an active FIRE
    /// in place.
    /// </summary>
    public void Set_GameItemState(ITEM_KIND _kind)
    {
        int coinScore = 0;
        int PetIndex = BaseGame.GetSelect_pet();

        if (_kind != ITEM_KIND.COIN &&
            _kind != ITEM_KIND.HEART_SMALL &&
            _kind != ITEM_KIND.HEART_BIG &&
            _kind != ITEM_KIND.BONUS_1 &&
            _kind != ITEM_KIND.BONUS_2 &&
            _kind != ITEM_KIND.BONUS_3 &&
            _kind != ITEM_KIND.BONUS_4 &&
            _kind != ITEM_KIND.BONUS_5 &&
            _kind != ITEM_KIND.BONUS_6 &&
            _kind != ITEM_KIND.BONUS_7 &&
            _kind != ITEM_KIND.BONUS_8 &&
            _kind != ITEM_KIND.COIN_DIA)
        {
            // The current kind moves to item_restate before it is replaced, which is what the FIRE
            // check after the switch reads.
            item_restate = item_state;
            item_state = _kind;
        }

        switch (_kind)
		{
			case ITEM_KIND.FIRE:
				// During a bonus event the effect is skipped, but item_state has already been set
				// to FIRE above.
				if (BaseGame.boardcontrol.bisBonusEvent) break;
                Set_FireBallControl(true);
                BaseGame.barscript.Set_BarState(BAR_TYPE.NORMAL, BAR_STATE.CURRENT);
                BaseGame.sound.Play_MultySound(CM_SOUND.SFX_ITEM_FIRE);
                break;
			case ITEM_KIND.GUNE:
                if (BaseGame.boardcontrol.bisBonusEvent) break;
                BaseGame.padgunescript.Set_ActivePadGune(true);
                BaseGame.sound.Play_MultySound(CM_SOUND.SFX_ITEM_GUNE);
                break;

			case ITEM_KIND.MAGNETIC:
                if (BaseGame.boardcontrol.bisBonusEvent) break;
                BaseGame.barscript.Set_Magnetic(true);
                BaseGame.barscript.Set_BarState(BAR_TYPE.NORMAL, BAR_STATE.CURRENT);
                break;

			case ITEM_KIND.MULTY:
                if (BaseGame.boardcontrol.bisBonusEvent) break;
                Add_MyBall(ADDBALL_TYPE.ITEM);
                break;

			case ITEM_KIND.LARGE:
                BaseGame.barscript.Set_BarState(BAR_TYPE.LARGE, BAR_STATE.CURRENT);
                BaseGame.sound.Play_MultySound(CM_SOUND.SFX_ITEM_LONGPAD);
                break;

			case ITEM_KIND.SMALL:
                BaseGame.barscript.Set_BarState(BAR_TYPE.SMALL, BAR_STATE.CURRENT);
                BaseGame.sound.Play_MultySound(CM_SOUND.SFX_ITEM_SHORTPAD);
                break;

			case ITEM_KIND.SPEED:
				// Gives one immediate -50 move, but only while tiles are moving.
				if (BaseGame.boardcontrol.tile_movestate != TILE_SPEED_STATE.STOP)
                {
                    Set_TileMoveNow(true);
                }
                break;

    		case ITEM_KIND.HAMMER:
                Set_HammerEffect(true);
                BaseGame.sound.Play_MultySound(CM_SOUND.SFX_ITEM_HAMMER);
                break;

			case ITEM_KIND.COIN:
				// coinScore is only used as the score shown in the pet animation below. The gold
				// actually added stays at 1.
				if (PetIndex == 19) { coinScore = (int)DataManager.instance.Get_PetStat(PetIndex, SaveLoad.instance.pet_level[PetIndex]); }
				BaseGame.gamecontrol.Set_PlusGameGold(1);
                BaseGame.sound.Play_MultySound(CM_SOUND.SOUND_COIN);
                BaseGame.barscript.GetCoinEff();
				break;

			case ITEM_KIND.HEART_SMALL:
                BaseGame.gamecontrol.Set_PlusHP(DataManager.instance.get_SmallHP());
				// Character 1 with pet 5 gets another 5 HP on top of the heart's value. The large
				// heart below has the same bonus.
				if (m_chr == 1 && BaseGame.GetSelect_pet() == 5)
				{
					BaseGame.gamecontrol.Set_PlusHP(5);
				}
				BaseGame.sound.Play_MultySound(CM_SOUND.SOUND_COIN);
                break;

			case ITEM_KIND.HEART_BIG:
                BaseGame.gamecontrol.Set_PlusHP(DataManager.instance.get_LargeHP());
				if (m_chr == 1 && BaseGame.GetSelect_pet() == 5)
				{
					BaseGame.gamecontrol.Set_PlusHP(5);
				}
				BaseGame.sound.Play_MultySound(CM_SOUND.SOUND_COIN);
                break;

			case ITEM_KIND.BONUS_1:
			case ITEM_KIND.BONUS_2:
			case ITEM_KIND.BONUS_3:
			case ITEM_KIND.BONUS_4:
			case ITEM_KIND.BONUS_5:
			case ITEM_KIND.BONUS_6:
			case ITEM_KIND.BONUS_7:
			case ITEM_KIND.BONUS_8:
                // Each letter is worth 40 points. Character 5 with a skill-4 level above 1 also
                // gets a score animation 45 units above the mover bar, with an amount that grows
                // with that level.
                BaseGame.gamecontrol.Set_PlusGameScore(40);

                if(m_chr==5 && SaveLoad.instance.chr_skill4_level[5] > 1)
                {
                    GameObject mover = GameObject.Find("mover_bar");
                    Vector3 targetMoverPosition = new Vector3(
                        mover.transform.localPosition.x,
                        mover.transform.localPosition.y+45,
                        mover.transform.localPosition.z - 100);

                    mover.GetComponent<bar_script>().AddScoreAni(DataManager.instance.get_AlphabetAddScore(SaveLoad.instance.chr_skill4_level[5]),targetMoverPosition);
                }

                break;

			case ITEM_KIND.COIN_DIA:
				// The wave level picks a tier: above 6 uses tier 2, 4 to 6 uses tier 1, and below
				// 4 uses tier 0. Example: wave 5 gives get_DiaCoin(1).
				if (BaseGame.GetPlaywavelevel() > 6)
				{
					BaseGame.gamecontrol.Set_PlusGameGold(DataManager.instance.get_DiaCoin(2));
				}
				else if (BaseGame.GetPlaywavelevel() > 3)
				{
					BaseGame.gamecontrol.Set_PlusGameGold(DataManager.instance.get_DiaCoin(1));
				}
				else
				{
					BaseGame.gamecontrol.Set_PlusGameGold(DataManager.instance.get_DiaCoin(0));
				}
                BaseGame.sound.Play_MultySound(CM_SOUND.SOUND_COIN);
                BaseGame.barscript.GetCoinEff();
				if (PetIndex == 19) { coinScore = (int)DataManager.instance.Get_PetStat(PetIndex, SaveLoad.instance.pet_level[PetIndex]); }
				break;
            case ITEM_KIND.SHILD:
                GameObject.Find("wall_shild").SendMessage("initShild");
                break;

        }

		// Leaving FIRE turns fireballs off and resets item_state to NULL. Example: FIRE and then
		// LARGE ends with the bar large, fireballs off, and item_state NULL instead of LARGE.
		if (item_state != ITEM_KIND.FIRE && item_restate == ITEM_KIND.FIRE)
		{
			Set_FireBallControl(false);
			BaseGame.boardcontrol.item_state = ITEM_KIND.NULL;
		}

		// Only pet 19 sets coinScore, so this branch depends on that pet's stat being positive.
		if (coinScore > 0)
		{
			// Shows the pet's coin score 45 units above the pet and plays the pet clip once. The
			// pet's own renderer is hidden while the clip plays, and CoinAni_CompleteDelegate
			// brings it back.
			tk2dSprite sprite2 = GameObject.Find("mover_pet").GetComponent<tk2dSprite>();
			float PetStat = DataManager.instance.Get_PetStat(PetIndex, SaveLoad.instance.pet_level[PetIndex]);
			Vector3 targetScorePosition = new Vector3(sprite2.transform.localPosition.x, sprite2.transform.localPosition.y + 45, sprite2.transform.localPosition.z - 100);
            BaseGame.barscript.AddScoreAni(coinScore, targetScorePosition);
            
            tk2dAnimatedSprite ani_pet = GameObject.Find("mover_pet").transform.Find("moverpet_animation").gameObject.GetComponent<tk2dAnimatedSprite>();
            
            if (ani_pet.IsPlaying("pet_20_ani") == false)
			{
				ani_pet.animationCompleteDelegate = CoinAni_CompleteDelegate;
				ani_pet.Play("pet_20_ani");
				ani_pet.renderer.enabled = true;
				ani_pet.transform.localPosition = new Vector3(0.0f, 5.0f, ani_pet.transform.localPosition.z);
				GameObject moverpet = GameObject.Find("mover_pet");
				moverpet.renderer.enabled = false;
			}
		}
    }

	/// <summary>
	/// Reverses the swap made for the pet coin clip: it hides the animation and shows the pet
	/// sprite again.
	/// </summary>
	private void CoinAni_CompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
        tk2dAnimatedSprite ani_pet = GameObject.Find("mover_pet").transform.Find("moverpet_animation").gameObject.GetComponent<tk2dAnimatedSprite>();
		ani_pet.renderer.enabled = false;
		GameObject moverpet = GameObject.Find("mover_pet");
		moverpet.renderer.enabled = true;
	}

    /// <summary>
    /// On: the overlay becomes fully opaque, with a 50% chance of flipping on each axis, since
    /// Random.Range(0, 2) gives 0 or 1. Off: the alpha becomes 0. The overlay is looked up on the
    /// first call.
    /// </summary>
    private void Set_HammerEffect(bool _isset)
    {
        if (game_effect_glass == null)
            game_effect_glass = GameObject.Find("03_game_effect_glass").GetComponent<tk2dSprite>();

        if(_isset)
        {
            hamer_effect_value = 1f;

            int tempint = Random.Range(0, 2);
            int tempint2 = Random.Range(0, 2);

            if (tempint != 0)
            {
                game_effect_glass.FlipX = true;
            }

            if (tempint2 != 0)
            {
                game_effect_glass.FlipY = true;
            }
        }
        else
        {
            hamer_effect_value = 0f;
        }

        game_effect_glass.color = new Color(1f, 1f, 1f, hamer_effect_value);
        ishamer_update = _isset;
    }

    private void Update_HammerEffect()
    {
        if (BaseGame.game_state != GAME_STATE.GAME) return;
        if (BaseGame.isPause) return;

        if (ishamer_update)
        {
            // Fades from 1 to below 0 in about 250 playing frames. Then it turns itself off, which
            // also stops the updates.
            hamer_effect_value -= 0.004f;
            if (hamer_effect_value < 0)
            {
                Set_HammerEffect(false);
            }
            else
            {
                game_effect_glass.color = new Color(1f, 1f, 1f, hamer_effect_value);
            }
        }
    }

    /// <summary>
    /// Also restarts the ramp, with one speed step every 301 frames as Update_BallSpeed counts it.
    /// </summary>
    public void Set_BallSpeed(int _set)
    {
        m_ballSpeed = _set;
        m_ballTime = 0;
        m_ballMaxTime = 300;
    }

    // ball init
    private void Init_Ball()
    {
        // Returns to one active ball, at index 0 and speed 0. The other balls are reset as
        // inactive.
        Set_BallSpeed(0);
        ball_mainIndex = 0;
        ball_currentcount = 1;

        for (int i = 0; i < ball_maxcount; ++i)
        {
            if (i < ball_currentcount)
            {
                ballList[i].Init_Ball(i, true);
            }
            else
            {
                ballList[i].Init_Ball(i, false);
            }
        }
    }

    public void Set_ItemFire()
    {
        Set_GameItemState(ITEM_KIND.FIRE);
    }

    /// <summary>
    /// Deactivates every ball without the life loss, sound and vibration that Lost_MyBall triggers.
    /// </summary>
    public void Set_BallAllRemove()
    {
        ball_mainIndex = 0;
        ball_currentcount = 0;

        for (int i = 0; i < ball_maxcount; ++i)
        {
            ballList[i].Init_Ball(i, false);
        }
    }

    // ball all stop
    public void Set_BallAllStop()
    {
        for (int i = 0; i < ball_maxcount; ++i)
        {
            ballList[i].Stop_Ball();
        }
    }
    
    /// <summary>
    /// The count goes up, capped at four, and the first inactive ball is launched with the main
    /// ball's velocity. BALL additions start at the main ball. Other types start 1 left of and 55
    /// above the pet. If all four are active, no ball is added.
    /// </summary>
    public void Add_MyBall(ADDBALL_TYPE _type)
    {
        ball_currentcount += 1;

        if (ball_currentcount > ball_maxcount)
        {
            ball_currentcount = ball_maxcount;
        }

        for (int i = 0; i < ball_maxcount; ++i)
        {
            if (!ballList[i].Get_Active())
            {
                if (_type == ADDBALL_TYPE.BALL)
                {
                    ballList[i].Add_Ball(ballList[ball_mainIndex].gameObject.transform.position,
                                        ballList[ball_mainIndex].Get_Velocity());
                }
                else
                {
                    ballList[i].Add_Ball(new Vector3(BaseGame.petscript.Get_Position().x-1.0f,
                                        BaseGame.petscript.Get_Position().y + 55, BaseGame.petscript.Get_Position().z),
                                        ballList[ball_mainIndex].Get_Velocity());
                }
                break;
            }
        }
    }

    /// <summary>
    /// Losing the last ball shows the warning wall, ends fire, clears item_state, checks remaining
    /// lives and vibrates. The main index is then recomputed even when other balls remain.
    /// </summary>
    public void Lost_MyBall()
    {
        if (ball_currentcount > 0)
        {
            ball_currentcount -= 1;

            if (ball_currentcount <= 0)
            {
                BaseGame.warningwall.Show = true;

                ball_currentcount = 0;
                Set_FireBallControl(false);
                BaseGame.boardcontrol.item_state = ITEM_KIND.NULL;
                BaseGame.sound.Play_MultySound(CM_SOUND.SOUDN_DIE);
                BaseGame.gamecontrol.Check_MyLife();
                
                Util.Play_Vibrate();
            }
        }

        ball_mainIndex = Check_MainBallIndex();
    }

    /// <summary>
    /// Returns the first active ball. When none is active it returns 0, the same value as when ball
    /// 0 is active.
    /// </summary>
    public int Check_MainBallIndex()
    {
        int tempindex = 0;

        for (int i = 0; i < ball_maxcount; ++i)
        {
            if (ballList[i].Get_Active())
            {
                tempindex = i;
                break;
            }
        }

        return tempindex;
    }
    
    // fire item
    public void Set_FireBallControl(bool _isset)
    {
        // ball
        for (int i = 0; i < ball_maxcount; ++i)
        {
            // Turning fire on affects only active balls, while turning it off resets every ball to
            // NORMAL. Tiles follow the same pattern: active breakable tiles get trigger colliders,
            // so they no longer block a ball physically, and turning fire off restores solid
            // colliders on every tile.
            if (_isset)
            {
                if (ballList[i].Get_Active())
                {
                    ballList[i].Set_State(BALL_STATE.FIRE);
                }
            }
            else
            {
                ballList[i].Set_State(BALL_STATE.NORMAL);
            }
        }

        // block

        for (int i = 0; i < PlayingTiles.Count; ++i)
        {
            if (_isset)
            {
                if (PlayingTiles[i].blockScript.Get_Active() &&
                    PlayingTiles[i].blockScript.MyType != BLOCK_KIND.NOBREAK)
                {
                    PlayingTiles[i].Tile.collider.isTrigger = true;
                }
            }
            else
            {
                PlayingTiles[i].Tile.collider.isTrigger = false;
            }
        }
    }

    // ------------------ BonusEvent ---------------------

    public tk2dSprite[] obj_bonusitem = new tk2dSprite[8];
    public tk2dAnimatedSprite[] obj_bonuseffect = new tk2dAnimatedSprite[10];
    /// <summary>
    /// Collection state of each letter slot: 1 means collected and -1 means not collected. The
    /// methods below count the 1s.
    /// </summary>
    public int[] bonus_itemIndex = new int[8];

    /// <summary>
    /// Finds the letter sprites and their effects by name, hides the sprites, and marks every slot
    /// uncollected. Only the first 8 of the 10 effect slots are filled.
    /// </summary>
    public void Init_BonusItem()
    {
        for (int i = 0; i < 8; i++)
        {
            if (i < 8)
            {
                // Names are built from the slot number. Slot 0 becomes "01_alphabet" and
                // "01_alphabet_effect".
                obj_bonusitem[i] = GameObject.Find("0" + (i + 1) + "_alphabet").GetComponent<tk2dSprite>();
                obj_bonuseffect[i] = GameObject.Find("0" + (i + 1) + "_alphabet_effect").GetComponent<tk2dAnimatedSprite>();
            }

            obj_bonusitem[i].color = new Color(1f, 1f, 1f, 0f);
            bonus_itemIndex[i] = -1;
        }
    }

    /// <summary>
    /// Hides all eight letters and marks them uncollected, without looking them up again.
    /// </summary>
    public void Clear_BonusItem()
    {
        for (int i = 0; i < 8; i++)
        {
            obj_bonusitem[i].color = new Color(1f, 1f, 1f, 0f);
            bonus_itemIndex[i] = -1;
        }
    }

    public void Set_Bonus_Event()
    {
        Init_Ball();
    }

    /// <summary>
    /// Acts only in the START state, which Check_SetAlphabet sets just before calling. It counts a
    /// show time, adds the show-time HP, resets the balls and the three delegate guards, and then
    /// plays the START intro.
    /// </summary>
    public void Set_BonusItem_Effect()
    {
        if (Get_State() == BONUS_EFFECT.START)
        {
            Old_Hp = 0f;
            BaseGame.iShowTimeCount += 1;
            BaseGame.gamecontrol.Set_PlusHP(DataManager.instance.get_AddShowTimeClearHp());
            Old_Hp = BaseGame.gamecontrol.elapsedTime;
            Set_Bonus_Event();

            bisBonusEvent = true;
            prev_loadlevel = -1;

            m_count1 = 0;
            m_count2 = 0;
            m_count3 = 0;

            Effect_Change_State(BONUS_EFFECT.START);
        }
    }

    /// <summary>
    /// Within this class, START leads through SHOWTIME_IN and SHOWTIME_OUT to BOMB by way of the
    /// Update poll and the iTween callbacks. The completion delegates move ANI1 to ANI2, ANI2 to
    /// ANI3 and ANI4 to COMPLETE.
    /// </summary>
    public void Effect_Change_State(BONUS_EFFECT _index)
    {
        m_effecttype = _index;

        switch (_index)
        {
            case BONUS_EFFECT.START:
                ani_bonuseffect1.color = new Color(1f,1f,1f,1f);
                ani_bonuseffect1.Play("bonus_effect_3");
                ballList[0].hideParticle();
                ballList[0].renderer.enabled = false;
                break;

            case BONUS_EFFECT.SHOWTIME_IN:
                showtime_effect.color = new Color(1f, 1f, 1f, 1f);
                // iTween calls ShowTime_Effect_In on this object by name once the 0.25 s delay and
                // 0.75 s scale finish, so renaming that method breaks the chain.
                iTween.ScaleTo(showtime_effect.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.75f, "delay", 0.25,
                               "easetype", "spring", "loopType", "none", "oncomplete", "ShowTime_Effect_In", "oncompletetarget", this.gameObject));
                BaseGame.sound.Play_MultySound(CM_SOUND.SOUND_SHOWTIME);                
                break;

            case BONUS_EFFECT.SHOWTIME_OUT:
                iTween.ScaleTo(showtime_effect.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.75f, "delay", 0.25,
                 "easetype", "spring", "loopType", "none", "oncomplete", "ShowTime_Effect_Out", "oncompletetarget", this.gameObject));
                break;

            case BONUS_EFFECT.BOMB:
                // 기관총 효과
                BaseGame.petscript.Set_WaponState(true);
                break;

            case BONUS_EFFECT.ANI1:
                iTween.Stop(showtime_effect.gameObject);
                showtime_effect.color = new Color(1f, 1f, 1f, 0f);
                ani_bonuseffect1.color = new Color(1f, 1f, 1f, 0f);
                ani_bonuseffect2.color = new Color(1f, 1f, 1f, 1f);
                ani_bonuseffect2.Play("bonus_effect_1");
                ani_bonuseffect2.animationCompleteDelegate = Ani1_CompleteDelegate;
                BaseGame.sound.Play_Loop(CM_SOUND.SFX_BEAR2);
                Set_LightEffect();
                break;

            case BONUS_EFFECT.ANI2:
                BaseGame.sound.Stop_Loop();
                // Each ANI state sets the completion delegate it needs. ANI3 sets none, so
                // Ani2_CompleteDelegate stays attached, and its m_count2 guard keeps ANI3 from
                // running twice.
                ani_bonuseffect2.transform.localPosition = new Vector3(0, -620, -50);
                ani_bonuseffect2.Play("bonus_effect_2_1");
                ani_bonuseffect2.animationCompleteDelegate = Ani2_CompleteDelegate;
                BaseGame.sound.Play_MultySound(CM_SOUND.SFX_BEARGUNE2);
                break;

            case BONUS_EFFECT.ANI3:
                ani_bonuseffect2.Play("bonus_effect_2_3");
                BaseGame.sound.Play_MultySound(CM_SOUND.SFX_BEARGUNE2);
                Set_ItemGuneFeverMode();
                // Clearing this here lets a later set of eight letters start another bonus.
                isBonusEffect = false;
                break;

            case BONUS_EFFECT.ANI4:
                ani_bonuseffect2.Play("bonus_effect_2_2");
                ani_bonuseffect2.animationCompleteDelegate = Ani3_CompleteDelegate;
                BaseGame.sound.Play_MultySound(CM_SOUND.SFX_BEARGUNE2);
                break;

            case BONUS_EFFECT.COMPLETE:
                ani_bonuseffect2.transform.localPosition = new Vector3(0, 0, -50);
                ani_bonuseffect2.color = new Color(1f, 1f, 1f, 0f);
                // COMPLETE ends the sequence by setting the state to NULL, overriding the
                // assignment made at the top of this method.
                m_effecttype = BONUS_EFFECT.NULL;
                Reset_LightEffect();
                ballList[0].showParticle();
                BaseGame.gamecontrol.View_ItemButton(true);
                break;
        }

    }

    private void Reset_LightEffect()
    {
        MeshRenderer background_light1 = GameObject.Find("05_background_light1").GetComponent<MeshRenderer>();
        MeshRenderer background_light2 = GameObject.Find("06_background_light2").GetComponent<MeshRenderer>();
        MeshRenderer background_light3 = GameObject.Find("07_background_light3").GetComponent<MeshRenderer>();
        MeshRenderer background_light4 = GameObject.Find("08_background_light4").GetComponent<MeshRenderer>();

        background_light1.enabled = false;
        background_light2.enabled = false;
        background_light3.enabled = false;
        background_light4.enabled = false;
    }

    /// <summary>
    /// Each light starts at ±15° and swings to the opposite angle in a 1 s linear ping-pong. Lights
    /// 1 and 4 move against lights 2 and 3.
    /// </summary>
    private void Set_LightEffect()
    {
        MeshRenderer background_light1 = GameObject.Find("05_background_light1").GetComponent<MeshRenderer>();
        MeshRenderer background_light2 = GameObject.Find("06_background_light2").GetComponent<MeshRenderer>();
        MeshRenderer background_light3 = GameObject.Find("07_background_light3").GetComponent<MeshRenderer>();
        MeshRenderer background_light4 = GameObject.Find("08_background_light4").GetComponent<MeshRenderer>();

        background_light1.enabled = true;
        background_light2.enabled = true;
        background_light3.enabled = true;
        background_light4.enabled = true;

        background_light1.transform.localRotation = Quaternion.Euler(0, 0, -15);
        background_light2.transform.localRotation = Quaternion.Euler(0, 0, 15);
        background_light3.transform.localRotation = Quaternion.Euler(0, 0, 15);
        background_light4.transform.localRotation = Quaternion.Euler(0, 0, -15);

        iTween.RotateTo(background_light1.gameObject, iTween.Hash("z", 15, "time", 1.0f, "delay", 0,
            "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

        iTween.RotateTo(background_light2.gameObject, iTween.Hash("z", -15, "time", 1.0f, "delay", 0,
            "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

        iTween.RotateTo(background_light3.gameObject, iTween.Hash("z", -15, "time", 1.0f, "delay", 0,
            "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

        iTween.RotateTo(background_light4.gameObject, iTween.Hash("z", 15, "time", 1.0f, "delay", 0,
            "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }

    /// <summary>
    /// Completion target of the SHOWTIME_IN scale tween. It starts the scale-out.
    /// </summary>
    private void ShowTime_Effect_In()
    {
        BaseGame.boardcontrol.Effect_Change_State(BONUS_EFFECT.SHOWTIME_OUT);
    }

    private void ShowTime_Effect_Out()
    {
        BaseGame.sound.Stop_Loop();
        BaseGame.boardcontrol.Effect_Change_State(BONUS_EFFECT.BOMB);
    }

    /// <summary>
    /// Only the first completion advances the sequence. Later completions, while this delegate
    /// stays attached, only raise the counter.
    /// </summary>
    private void Ani1_CompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        if (m_count1 < 1)
        {
            Effect_Change_State(BONUS_EFFECT.ANI2);
        }

        m_count1 += 1;
    }

    private void Ani2_CompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        if (m_count2 < 1)
        {
            Effect_Change_State(BONUS_EFFECT.ANI3);
        }

        m_count2 += 1;
    }

    private void Ani3_CompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        if (m_count3 < 1)
        {
            Effect_Change_State(BONUS_EFFECT.COMPLETE);
        }

        m_count3 += 1;
    }

    //----------------
    public BONUS_EFFECT Get_State()
    {
        return m_effecttype;
    }

    // 보너스 구하는 넘
    public bool Check_GetAlphabet(int index)
    {
        // True only for a slot marked 1, so the initial -1 reads as not collected.
        if (bonus_itemIndex[index] == 1)
        {
            return true;
        }

        return false;
    }

    // 마지막 철자인지 구분
    public bool Check_LastAlphabet(int index)
    {
        // True when seven letters are collected and index is the missing one. Example: all slots
        // but slot 4 are set and index is 4.
        int count = 0;

        for (int i = 0; i < 8; i++)
        {
            if (bonus_itemIndex[i] == 1)
            {
                count++;
            }
        }

        if (count == 7 && bonus_itemIndex[index] != 1)
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Marks the slot and counts the collected letters. At eight, unless a bonus is already
    /// running, it sets START first, because Set_BonusItem_Effect only proceeds in that state, and
    /// sets isBonusEffect afterwards.
    /// </summary>
    public void Check_SetAlphabet(int index)
    {
        if (bonus_itemIndex[index] != 1)
        {
            bonus_itemIndex[index] = 1;
        }

        int count = 0;
        for (int i = 0; i < 8; i++)
        {
            if (bonus_itemIndex[i] == 1)
            {
                count++;
            }
        }

        if (count == 8 && !BaseGame.boardcontrol.isBonusEffect)
        {
            BaseGame.boardcontrol.bisBonusEvent = true;
            BaseGame.boardcontrol.m_effecttype = BONUS_EFFECT.START;
            BaseGame.boardcontrol.Set_BonusItem_Effect();
            BaseGame.boardcontrol.isBonusEffect = true;
        }
    }

    public void Set_BonusAlphabet(int index)
    {
        int count = 0;

        // Lights the letter only outside a bonus event, then destroys any pickups still showing
        // that letter.
        if (!BaseGame.boardcontrol.bisBonusEvent)
        {
            obj_bonusitem[index].color = new Color(1f, 1f, 1f, 1f);
        }

        for (int i = 0; i < itemEmptyList.Count; i++)
        {
            // Maps an item kind to a letter slot by subtracting 12 from its enum value, so
            // BONUS_1..BONUS_8 must sit at consecutive enum values starting at 12 for this match
            // to hit. RemoveGameitem removes from the list, so the index steps back.
            if (((int)itemEmptyList[i].itemScript.itemtype - 12) == index)
            {
                itemEmptyList[i].itemScript.Set_Active(false);
                RemoveGameitem(itemEmptyList[i--].itemScript.gameObject);
            }
        }

        for (int i = 0; i < 8; i++)
        {
            if (bonus_itemIndex[i] == 1)
            {
                count++;
            }
        }

        // Once all eight are collected and no bonus is running, every letter sprite is hidden
        // again.
        if (count == 8 && !BaseGame.boardcontrol.isBonusEffect)
        {
            // init effect item
            for (int i = 0; i < 8; i++)
            {
                obj_bonusitem[i].color = new Color(1f, 1f, 1f, 0f);
            }
        }
    }

    // BonusScript bomb
    public void Set_Bonus_Break(bool _isall)
    {
        // Breaks every tile with the BONUS effect. The loop walks from the end, so if Break_Block
        // removes tiles from PlayingTiles, each remaining index is still visited. The _isall
        // argument has no effect.
        for (int i = PlayingTiles.Count - 1; i >= 0; --i)
        {
            PlayingTiles[i].blockScript.Break_Block(true,
                PlayingTiles[i].blockScript.gameObject.transform.position,
                EFFECT_BLOCK.BONUS);
        }

    }

}
