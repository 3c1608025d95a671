/*
 * Runs one pooled board block. The single-argument Set_TileCreate must run first, because it
 * caches the sprite that every state change uses, and it leaves the block parked and inactive. The
 * full overload then places the block with a kind, an item and a wave. A hit from a ball, bullet,
 * pet collider, laser or the gune collider then makes the block animate, step down from two hits
 * to one, or break. A break picks an item to drop (the assigned one, or a chain of random rolls
 * against DataManager rates), spawns it, deactivates the block, reports score and effect, and
 * restarts stalled balls. After each collision or trigger event, the board's auto gune fires once
 * the tile count falls to a positive autoGuneCount.
 */
using UnityEngine;

public class block_script : MonoBehaviour
{
    private bool isActive;
    private Transform myTransform;
    /// <summary>
    /// Get_AniName uses this as an index into its 12-entry name table, so its integer value has to
    /// stay between 0 and 11.
    /// </summary>
    private BLOCK_KIND Type; // 블록의 종류(생명력 포함)
    private tk2dAnimatedSprite animSprite;
    private Vector2 myPosition;
    /// <summary>
    /// Backing store for Wave; Set_Active(false) resets it to 0.
    /// </summary>
    private int myWaveIndex;
    /// <summary>
    /// Item given at placement. The pooled setup clears it to ITEM_KIND.NULL, and whenever its
    /// value is 0, Break_Block rolls a random drop instead.
    /// </summary>
    private ITEM_KIND myItemkind;

    void Start()
    {
    }

    private string Get_AniName(BLOCK_KIND Type, TILE_STATE State)
    {
        // Kinds 0 and 1 both map to "01", and each later kind gets its own two-digit text. For
        // example, kind 3 with state 2 builds block_03_02.
        string[] BlockNames = new string[12] { "01", "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11" };
        string[] BlockState = new string[3] { "00", "01", "02" };
        string name = "block_" + BlockNames[(int)Type] + "_" + BlockState[(int)State];
        return name;
    }

    private void Change_State(BLOCK_KIND _type, TILE_STATE _state)
    {
        this.Type = _type;
        // Needs animSprite, which only the single-argument Set_TileCreate fetches.
        animSprite.Play(Get_AniName(this.Type, _state));
    }

    // Initialize 
    public void Set_TileCreate(BLOCK_KIND Type, ITEM_KIND item, int _playwave, Vector3 _position)
    {
        // Reuses a block already prepared by the single-argument overload: it activates the block,
        // shows the idle sprite and moves it onto the board.
        myTransform = transform;
        Set_Active(true);

        Change_State(Type, TILE_STATE.IDLE);

        // myPosition is a Vector2, so the z of _position is dropped here and replaced with -15 on
        // the next line.
        myPosition = _position;
        transform.localPosition = new Vector3(myPosition.x, myPosition.y, -15f);
        transform.localScale = BoardControl.generalScale;
        this.Wave = _playwave;
        myItemkind = item;
    }

    // Initialize 
    public void Set_TileCreate(BLOCK_KIND Type)
    {
        // Caches the sprite on the first call only. The block is left inactive at
        // BoardControl.endPosition with no item.
        if (animSprite == null)
        {
            animSprite = GetComponent<tk2dAnimatedSprite>();
        }
        // myTransform has to be set before Set_Active(false), which moves the block through it.
        myTransform = transform;
        myTransform.localScale = BoardControl.generalScale;
        Set_Active(false);
        myItemkind = ITEM_KIND.NULL;

        Change_State(Type, TILE_STATE.IDLE);
    }

    public void Set_Active(bool _isActive)
    {
        // Deactivating also clears the wave and parks the block at BoardControl.endPosition. The
        // collider is enabled only while the block is active, and it is always left as a
        // non-trigger collider.
        isActive = _isActive;
        if (!_isActive)
        {
            Wave = 0;
            myTransform.localPosition = BoardControl.endPosition;
        }
        transform.collider.enabled = _isActive;
        collider.isTrigger = false;
    }
    public bool Get_Active()
    {
        return isActive;
    }

    internal BLOCK_KIND MyType
    {
        get { return Type; }
        set { Type = value; }
    }
    internal int Wave
    {
        get { return myWaveIndex; }
        set { myWaveIndex = value; }
    }

    // Move play
    public void Move_Block(float _posy)
    {
        // Shifts the block vertically in world space by _posy and keeps x and z.
        myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y + _posy,myTransform.position.z);
    }

    private int Get_RandomEmptyAlphabet(bool bEmpty)
    {
        // Picks a random slot from 0 to 7. With bEmpty set, it walks forward from there, wrapping
        // 7 to 0, until it finds a slot whose bonus_itemIndex is not 1. Example: a start of 6 with
        // slots 6 and 7 both at 1 returns 0, as long as slot 0 is not 1. If all eight slots are 1,
        // the walk ends back at the start slot.
        int ran_alphabet = Random.Range(0, 8);
        if (bEmpty == true)
        {
            for (int i = 0; i < 8; i++)
            {
                if (BaseGame.boardcontrol.bonus_itemIndex[ran_alphabet] != 1)
                {
                    break;
                }
                else
                {
                    ran_alphabet += 1;
                    if (ran_alphabet >= 8)
                        ran_alphabet = 0;
                }
            }
        }

        return ran_alphabet;
    }
    private ITEM_KIND GetShowTimeAlphabet()
    {
        ITEM_KIND alphabet = ITEM_KIND.NULL;
        int ran_alphabet;
        // The search for a slot not marked 1 happens only while iShowTimeCount is 0 or below.
        // Otherwise any slot can come up, and slots 0 to 7 map to BONUS_1 to BONUS_8 below.
        if (BaseGame.iShowTimeCount <= 0)
        {
            ran_alphabet = Get_RandomEmptyAlphabet(true);
        }
        else
        {
            ran_alphabet = Get_RandomEmptyAlphabet(false);
        }

        switch (ran_alphabet)
        {
            case 0:
                alphabet = ITEM_KIND.BONUS_1;
                break;
            case 1:
                alphabet = ITEM_KIND.BONUS_2;
                break;
            case 2:
                alphabet = ITEM_KIND.BONUS_3;
                break;
            case 3:
                alphabet = ITEM_KIND.BONUS_4;
                break;
            case 4:
                alphabet = ITEM_KIND.BONUS_5;
                break;
            case 5:
                alphabet = ITEM_KIND.BONUS_6;
                break;
            case 6:
                alphabet = ITEM_KIND.BONUS_7;
                break;
            case 7:
                alphabet = ITEM_KIND.BONUS_8;
                break;
        }
        return alphabet;
    }

    // onCollision
    public void Break_Block(bool _issound, Vector3 _position, EFFECT_BLOCK _effecttype)
    {
        // While bBlockBreak is false the whole method does nothing, including the sound and the
        // ball restart.
        if (!BaseGame.bBlockBreak) return;

        // A BONUS effect turns a two-hit block into RED first, so it skips the two-hit branch and
        // breaks at once.
        if (this.Type == BLOCK_KIND.TWOBLOCK && _effecttype == EFFECT_BLOCK.BONUS){
            this.Type = BLOCK_KIND.RED;
        }
        // An unbreakable block only plays its hit animation and stays active.
        if (this.Type == BLOCK_KIND.NOBREAK){
            Change_State(this.Type, TILE_STATE.ANI);
        }else if (this.Type == BLOCK_KIND.TWOBLOCK && BaseGame.boardcontrol.item_state != ITEM_KIND.FIRE){
            // During a bonus event, the first hit does not step the block down. It only spawns an
            // item: COIN if the assigned item was SMALL on a bonus stage, otherwise NULL.
            if (BaseGame.boardcontrol.bisBonusEvent){
                if (!BaseGame.boardcontrol.bisBonusStage){
                    myItemkind = ITEM_KIND.NULL;
                }else{
                    if (myItemkind == ITEM_KIND.SMALL){
                        myItemkind = ITEM_KIND.COIN;
                    }else{
                        myItemkind = ITEM_KIND.NULL;
                    }
                }
                BaseGame.boardcontrol.Create_GameItem(myItemkind, new Vector3(transform.position.x, transform.position.y, transform.position.z));    
            }else{
                // Outside bonus events, the first hit only changes the kind to ONEBLOCK, so the
                // next hit takes the breaking branch.
                Change_State(BLOCK_KIND.ONEBLOCK, TILE_STATE.IDLE);
            }
        }else{            
            // Every break adds to the saved break total, whether or not an item drops.
            SaveLoad.instance.Add_BreakBlockNum(1);
            // A block placed with an item drops that item, after the same bonus-event filtering as
            // the two-hit branch.
            if (myItemkind != 0){
                if (BaseGame.boardcontrol.bisBonusEvent){
                    if (!BaseGame.boardcontrol.bisBonusStage){
                        myItemkind = ITEM_KIND.NULL;
                    }else{
                        if (myItemkind == ITEM_KIND.SMALL){
                            myItemkind = ITEM_KIND.COIN;
                        }else{
                            myItemkind = ITEM_KIND.NULL;
                        }
                    }
                }

                // With the shield option on, BONUS_5 becomes SHILD. Otherwise the next check
                // replaces BONUS_5 with a rolled alphabet bonus.
                if(myItemkind == ITEM_KIND.BONUS_5 && BaseGame.useShild){
                    myItemkind = ITEM_KIND.SHILD;
                }

                if (myItemkind == ITEM_KIND.BONUS_5){
                    myItemkind = GetShowTimeAlphabet();
                }

                // 아이템 생성
                BaseGame.boardcontrol.Create_GameItem(myItemkind, new Vector3(transform.position.x, transform.position.y, transform.position.z));
            }else{
                // 아이템 확률
                int probability = Random.Range(0, 100);

                // Random drops work as a cascade. Each kind gets its own 0–99 roll against its
                // Get_ItemDrop rate, and a kind is tried only if every earlier kind missed. For
                // example, with a coin rate of 30, a roll of 45 moves on to the dia roll.
                ITEM_KIND item = ITEM_KIND.NULL;
                // 골드
                if (probability < DataManager.instance.Get_ItemDrop(1))
                {
                    item = ITEM_KIND.COIN;
                }
                else
                {
                    probability = Random.Range(0, 100);

                    // 다이아
                    if (probability < DataManager.instance.Get_ItemDrop(2))
                    {
                        item = ITEM_KIND.COIN_DIA;
                    }
                    else
                    {
                        probability = Random.Range(0, 100);

                        // 부활쿠키
                        if (probability < DataManager.instance.Get_ItemDrop(3))
                        {
                            item = ITEM_KIND.HEART_SMALL;
                        }
                        else
                        {
                            probability = Random.Range(0, 100);

                            // 하트
                            if (probability < DataManager.instance.Get_ItemDrop(4)){
                                item = ITEM_KIND.HEART_BIG;
                            }else{
                                // Alphabet
                                probability = Random.Range(0, 100);

                                // While iShowTimeCount is 0 or below, the last roll uses a fixed
                                // 50 percent chance instead of the configured rate.
                                if(BaseGame.iShowTimeCount<=0){
                                    if (probability < 50){
                                        item = GetShowTimeAlphabet();
                                    }
                                }else{
                                    if (probability < DataManager.instance.Get_ItemDrop(5)){
                                        item = GetShowTimeAlphabet();
                                    }else{
                                        item = ITEM_KIND.NULL;
                                    }
                                }
                            }

                        }
                    }
                }
                // A bonus event overrides the cascade and nothing drops. The exception is a bonus
                // stage, where a coin always drops and becomes COIN_DIA on a roll above 85 (86–99,
                // 14 chances in 100).
                if (BaseGame.boardcontrol.bisBonusEvent)
                {
                    item = ITEM_KIND.NULL;
                    if (BaseGame.boardcontrol.bisBonusStage)
                    {
                        item = ITEM_KIND.COIN;
                        int mProbability = Random.Range(0, 100);

                        if (mProbability > 85)
                        {
                            item = ITEM_KIND.COIN_DIA;
                        }
                    }
                }
                // Alchemy turns any coin that reached this point into COIN_DIA.
                if (item == ITEM_KIND.COIN)
                {
                    if (BaseGame.boardcontrol.bisAlchemy)
                    {
                        item = ITEM_KIND.COIN_DIA;
                    }
                }

                // Only a non-NULL item is spawned on this random path.
                if (item != ITEM_KIND.NULL){
                    // 아이템 생성
                    BaseGame.boardcontrol.Create_GameItem(item, new Vector3(transform.position.x, transform.position.y, transform.position.z));
                }
            }

            // Deactivates the block and runs the board's floating-tile check before score and the
            // break effect are applied at _position.
            Init_Breaktile();
            // 부서질때 생긴 파티클을 초기화 시키고 다시 사용할수 있게 준비상태로둔다.
            BaseGame.gamecontrol.Check_BlockScore(this.Type, _position);
            BaseGame.effectsprite.Set_Effect(true, _position, _effecttype);
        }

        // 부서질때의 소리
        if (_issound){
            // Break sounds start at 40 and go up by one per kind after the first: kind 1 plays 40
            // and kind 3 plays 42. The sound also plays for NOBREAK hits and two-hit first hits.
            BaseGame.sound.Play_MultySound((CM_SOUND)(40 + ((int)this.Type - 1)));
        }

        // 타일이 떨어질때 볼이 움직이지 않을 수 있으므로 검사후 볼아 움직이게 한다.
        for (int i = 0; i < BaseGame.boardcontrol.ball_maxcount; i++)
        {
            // Only active balls whose speed is exactly 0 are restarted.
            if (BaseGame.boardcontrol.ballList[i].Get_ActiveLink())
            {
                if (BaseGame.boardcontrol.ballList[i].curSpeed != 0f) continue;
                BaseGame.boardcontrol.ballList[i].Start_Ball();
            }
        }
        
    }

    public void Init_NoBreakTile()
    {
        // Removes the block with the normal break effect at its current position. It gives no
        // score, item or sound, and skips the floating-tile check.
        BaseGame.effectsprite.Set_Effect(true, transform.position, EFFECT_BLOCK.NORMAL);
        Set_Active(false);
    }

    // Remove tile
    private void Init_Breaktile()
    {
        Set_Active(false);
        // 맵에 떠다니는 타일이 있는지 검사한다.
        BaseGame.boardcontrol.Break_BoardTile(false);
    }

    // onCollision
    void OnCollisionEnter(Collision other)
    {
        // Collisions are ignored while the board's effect type is NULL.
        if ((int)BaseGame.boardcontrol.m_effecttype == (int)EFFECT_BLOCK.NULL) return;

        if (other.gameObject.tag == "ball_obj")
        {
            Break_Block(true, transform.position, EFFECT_BLOCK.NORMAL);
        }
        else if (other.gameObject.name == "wall_bottom")
        {
            // Reaching the bottom wall removes the block without score, item or sound.
            Init_Breaktile();
        }

        // Runs after every collision that passed the NULL check, hit or not, and calls Auto_gune
        // once the remaining tiles are at or below a positive autoGuneCount.
        if (BaseGame.boardcontrol.getTileCount() <= BaseGame.boardcontrol.autoGuneCount && BaseGame.boardcontrol.autoGuneCount > 0){
            BaseGame.boardcontrol.Auto_gune();
        }
    }

    // onCollisionTrigger
    void OnTriggerEnter(Collider other)
    {
        // The gune collider is handled before the guards below, so it still breaks blocks during
        // bonus events and after the game ends. Break_Block itself still checks bBlockBreak.
        if (other.gameObject.name == "02_gune_collider")
        {
            Break_Block(true, transform.position, EFFECT_BLOCK.GUNE);
        }

        // All other triggers are ignored while the effect type is NULL, during a bonus event,
        // while breaking is off, or after the game has ended.
        if ((int)BaseGame.boardcontrol.m_effecttype == (int)EFFECT_BLOCK.NULL) return;

        // 행사중엔...
        if (BaseGame.boardcontrol.bisBonusEvent || !BaseGame.bBlockBreak) return;

        if (BaseGame.game_state == GAME_STATE.GAMEEND) return;

        // ball
        if (other.gameObject.tag == "ball_obj"){
            Break_Block(true, transform.position, EFFECT_BLOCK.NORMAL);
        }else if (other.gameObject.tag == "bullet_obj"){ //Bullet
            // Bullets break blocks without the break sound.
            Break_Block(false, transform.position, EFFECT_BLOCK.NORMAL);
        }else if (other.gameObject.name == "wall_bottom"){
            Init_Breaktile();
        }
        // 펫폭탄
        else if (other.gameObject.name == "pet_bombcollider"){
            Break_Block(true, transform.position, EFFECT_BLOCK.NORMAL);
        }else if (other.gameObject.name == "pet_animation"){
            Break_Block(true, transform.position, EFFECT_BLOCK.NORMAL);
        }else if (other.gameObject.name == "pet_linecollider"){
            // Pet line and laser hits pass LAGER as the effect type, while the other hits pass
            // NORMAL.
            Break_Block(true, transform.position, EFFECT_BLOCK.LAGER);
        }else if (other.gameObject.tag == "lazer_obj"){
            Break_Block(true, transform.position, EFFECT_BLOCK.LAGER);
        }

        // Same auto-gune check as in OnCollisionEnter, run after every trigger that passed the
        // guards.
        if (BaseGame.boardcontrol.getTileCount() <= BaseGame.boardcontrol.autoGuneCount && BaseGame.boardcontrol.autoGuneCount > 0){
            BaseGame.boardcontrol.Auto_gune();
        }
    }

}
