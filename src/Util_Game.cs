/*
 * Static helpers for a tile board. A level's block and item layout is read from a binary resource
 * into BoardControl's grids, and each non-empty cell becomes a tile, reusing pooled EmptyTiles
 * before creating new ones. Other helpers detect when the current wave is cleared, pick and load
 * the next wave's random map, and choose a target tile from PlayingTiles by position (lowest,
 * highest, leftmost, rightmost, zigzag). It also keeps four persisted menu-item slots in SaveLoad
 * and moves the touch bar under the player. InitZigZagPos must run before the zigzag lookup; until
 * then every row counts as even.
 */
using System.IO;
using System;
using UnityEngine;


public class Util_Game : MonoBehaviour
{

    /// <summary>
    /// Distinct y positions of the current wave's rows, sorted highest first by InitZigZagPos;
    /// FindLinePos uses the index to alternate the zigzag direction.
    /// </summary>
    static protected float[] gLineOffset;
    /// <summary>
    /// Number of valid entries in gLineOffset; equal to its length after InitZigZagPos.
    /// </summary>
    static protected int gLineOffsetCount;
    /// <summary>
    /// Scratch buffer used only inside InitZigZagPos and set back to null at its end.
    /// </summary>
    static protected float[] gLinePos;

    /// <summary>
    /// Fills the board from the level chosen by BaseGame.GetLoadmaplevel and tags each tile with
    /// _playwave. With _isStart false, new tiles are placed above the board instead of at their
    /// grid positions.
    /// </summary>
    public static void Update_LoadLevel(bool _isStart, int _playwave)
    {


        BaseGame.boardcontrol.init_Data();
        if (_isStart == true)
        {
            BaseGame.boardcontrol.Break_BoardTile(true);
        }

        // Load_FileData overwrites m_blockType and m_itemType, which the loops below read.
        Util_Game.Load_FileData(Util.Get_levelName(BaseGame.GetLoadmaplevel()));
        Vector3 v;

        for (int i = 0; i < BoardControl.columns; i++)
        {
            for (int i2 = 0; i2 < BoardControl.rows; i2++)
            {
				// Block type 0 marks an empty cell, so no tile is made for it.
				if(BoardControl.m_blockType[i,i2] == 0) continue;
                v = GridPositions.GetVector(i, i2);

                if (_isStart == false)
                {
                    // Raises the tile by rows + 10 steps; with 10 rows and stepY 0.5 it starts 10
                    // units above its grid position.
                    v = new Vector3(v.x, v.y + (BoardControl.rows + 10) * BoardControl.stepY, v.z);
                }

                // Pooled tiles are reused first: the front of EmptyTiles is set up, then moved
                // into PlayingTiles.
                if (BoardControl.EmptyTiles.Count > 0)
                {
                    BoardControl.EmptyTiles[0].blockScript.Set_TileCreate(
                        (BLOCK_KIND)BoardControl.m_blockType[i, i2], (ITEM_KIND)BoardControl.m_itemType[i, i2],
            						_playwave, v);
                    BoardControl.PlayingTiles.Add(BoardControl.EmptyTiles[0]);
                    BoardControl.EmptyTiles.RemoveAt(0);
                }
                else
                {
                    // Count before Add is the index the new tile will occupy.
                    int index = BoardControl.PlayingTiles.Count;
                    // The tile is created from the first prefab as BLUE; Set_TileCreate below then
                    // gives it the cell's real block and item kind.
                    BoardControl.PlayingTiles.Add(new PlayingTile(UnityEngine.Object.Instantiate(BaseGame.boardcontrol.Block_List[0]) as GameObject, BLOCK_KIND.BLUE));

                    BoardControl.PlayingTiles[index].Tile.transform.localScale = BoardControl.generalScale;
                    BoardControl.PlayingTiles[index].Tile.transform.parent = BaseGame.boardcontrol.ParentGameObject.transform;
                    BoardControl.PlayingTiles[index].blockScript.Set_Active(false);
                    BoardControl.PlayingTiles[index].blockScript.Set_TileCreate(
                        (BLOCK_KIND)BoardControl.m_blockType[i, i2], (ITEM_KIND)BoardControl.m_itemType[i, i2],
                                                _playwave, v);
                }
            }
        }

        BaseGame.boardcontrol.Set_FireBallControl(false);
        BaseGame.boardcontrol.item_state = ITEM_KIND.NULL;
    }


    /// <summary>
    /// Returns true while the current wave still has a tile whose kind ranks above HIDDEN in
    /// BLOCK_KIND order. Otherwise the wave counts as cleared: its NOBREAK tiles are pooled, the
    /// counters advance and the next map is picked. That map is then loaded above the board and the
    /// method returns false.
    /// </summary>
    public static bool Check_CurrentWavetile()
    {

        for (int i = 0; i < BoardControl.PlayingTiles.Count; i++)
        {
            if ((int)BoardControl.PlayingTiles[i].blockScript.MyType > (int)BLOCK_KIND.HIDDEN &&
               BoardControl.PlayingTiles[i].blockScript.Wave == BaseGame.GetPlaywavelevel() )
            {
                return true;
            }
        }


        for (int i = 0; i < BoardControl.PlayingTiles.Count; i++)
        {
            if (BoardControl.PlayingTiles[i].blockScript.MyType == BLOCK_KIND.NOBREAK &&
                BoardControl.PlayingTiles[i].blockScript.Wave == BaseGame.GetPlaywavelevel())
            {
                BoardControl.PlayingTiles[i].blockScript.Init_NoBreakTile();
                BoardControl.EmptyTiles.Add(BoardControl.PlayingTiles[i]);
                BoardControl.PlayingTiles.RemoveAt(i);
                // Steps back because RemoveAt shifted the next tile into slot i.
                i--;
            }
        }

        // During a bonus stage the wave and map counters are not advanced.
        if (BaseGame.boardcontrol.bisBonusStage == false)
        {
            BaseGame.AddPlaywavelevel(1);
            BaseGame.AddLoadmaplevel(1);
        }


        // Game time is reset unless both bonus flags are set.
        if (BaseGame.boardcontrol.bisBonusEvent == false || BaseGame.boardcontrol.bisBonusStage == false)
            BaseGame.gamecontrol.Set_GameTime();

        // Each branch builds a map number from two rolls of 1..100: (a % n) * 5 + (b % 5) + 1.
        // Waves 1 to 3 use n = 4 for maps 1..20, waves above 9 use n = 6 for 1..30, and every
        // other wave uses n = 2 for 1..10. For a = 7, b = 13 and n = 4 the result is 3 * 5 + 3 + 1
        // = 19.
        if (BaseGame.GetPlaywavelevel() == 1)
        {
            BaseGame.SetLoadmaplevel((UnityEngine.Random.Range(1, 101) % 4) * 5 + (UnityEngine.Random.Range(1, 101) % 5) + 1);
        }
        else if (BaseGame.GetPlaywavelevel() == 2)
        {
            BaseGame.SetLoadmaplevel((UnityEngine.Random.Range(1, 101) % 4) * 5 + (UnityEngine.Random.Range(1, 101) % 5) + 1);
        }
        else if (BaseGame.GetPlaywavelevel() == 3)
        {
            BaseGame.SetLoadmaplevel((UnityEngine.Random.Range(1, 101) % 4) * 5 + (UnityEngine.Random.Range(1, 101) % 5) + 1);
        }
        else if (BaseGame.GetPlaywavelevel() > 9)
        {
            BaseGame.SetLoadmaplevel((UnityEngine.Random.Range(1, 101) % 6) * 5 + (UnityEngine.Random.Range(1, 101) % 5) + 1);
        }
        else
        {
            BaseGame.SetLoadmaplevel((UnityEngine.Random.Range(1, 101) % 2) * 5 + (UnityEngine.Random.Range(1, 101) % 5) + 1);
        }
        // The bonus stage is switched on only after the wave was advanced above. The first bonus
        // wave is therefore counted, but no further waves are while bisBonusStage stays true.
        if (BaseGame.boardcontrol.bisBonusEvent == true && BaseGame.boardcontrol.bisBonusStage == false)
        {
            BaseGame.boardcontrol.bisBonusStage = true;
        }
        // With no previous level recorded (-1), a bonus stage rerolls from maps 1..20.
        if (BaseGame.boardcontrol.bisBonusStage == true && BaseGame.boardcontrol.prev_loadlevel == -1)
        {
            BaseGame.SetLoadmaplevel((UnityEngine.Random.Range(1, 101) % 4) * 5 + (UnityEngine.Random.Range(1, 101) % 5) + 1);
        }

        Util_Game.Update_LoadLevel(false, BaseGame.GetPlaywavelevel());
        // Ball speed grows with the wave: wave 3 gives 12.
        BaseGame.boardcontrol.Set_BallSpeed(BaseGame.GetPlaywavelevel() * 4);

        BaseGame.gamecontrol.Init_GameWave();

        BaseGame.boardcontrol.Set_TileMoveState(TILE_SPEED_STATE.FAST);

        BaseGame.sound.Play_MultySound(CM_SOUND.SOUND_WAVECLEAR1);

        // The panel object is looked up by name on every call, so it must exist in the scene.
        GameObject.Find("13_wave_bonus").SendMessage("Show_WavePanel");

        return false;
    }

    /// <summary>
    /// Records the distinct heights of active tiles in the current wave, highest first, for the
    /// zigzag order. Rows are matched by exact float equality, so tiles of one row must share the
    /// same y.
    /// </summary>
    public static void InitZigZagPos()
    {
        if (gLineOffset != null)
        {
            gLineOffset = null;
            gLineOffsetCount = 0;
        }

        if (gLinePos != null)
            gLinePos = null;

        int i = 0;
        int j = 0;
        int count = 0;

        // Sized to the tile count, the most rows there can be; only the first count entries are
        // filled.
        gLinePos = new float[BoardControl.PlayingTiles.Count];
        for (i = 0; i < BoardControl.PlayingTiles.Count; i++)
        {
            if (BoardControl.PlayingTiles[i].blockScript.Get_Active() == true &&
                BoardControl.PlayingTiles[i].blockScript.Wave == BaseGame.GetPlaywavelevel() )
            {
                bool found = false;
                for (j = 0; j < count; j++)
                {
                    if (gLinePos[j] == BoardControl.PlayingTiles[i].Tile.transform.position.y)
                    {
                        found = true;
                    }
                }

                if (found == false)
                {
                    gLinePos[count++] = BoardControl.PlayingTiles[i].Tile.transform.position.y;
                }
            }
        }
        //sort 
        for (i = count - 1; i >= 0; i--)
        {
            // Each pass swaps any larger earlier value into slot i, leaving the smallest of 0..i
            // there, so the array ends in descending order. For example, heights 1, 3, 2 become 3,
            // 2, 1.
            for (j = 0; j < i; j++)
            {
                if (j != i && gLinePos[j] < gLinePos[i])
                {
                    float tmp = gLinePos[j];
                    gLinePos[j] = gLinePos[i];
                    gLinePos[i] = tmp;
                }
            }
        }
        // Copies into an exactly sized array so gLineOffsetCount matches its length.
        gLineOffset = new float[count];
        for (i = 0; i < count; i++)
        {
            gLineOffset[i] = gLinePos[i];
        }
        gLineOffsetCount = count;
        gLinePos = null;
    }

    /// <summary>
    /// Falls back to tile 0 when no tile qualifies, so PlayingTiles must not be empty.
    /// </summary>
    public static Vector3 Check_ZigZagPos_TilePos()
    {
        int index = Check_ZigZagPos_TileIndex();
        return BoardControl.PlayingTiles[index].Tile.transform.position;
    }

    /// <summary>
    /// Row index of height y in gLineOffset, or 0 when the table is absent or y is not in it, so
    /// unknown rows count as even.
    /// </summary>
    static int FindLinePos(float y)
    {
        if (gLineOffset == null)
            return 0;
        for (int i = 0; i < gLineOffsetCount; i++)
        {
            if (gLineOffset[i] == y)
                return i;
        }
        return 0;
    }

    /// <summary>
    /// Picks the lowest active non-NOBREAK tile of any wave. Within that row, even row indices (the
    /// top row is 0) take the leftmost tile and odd ones take the rightmost. For example, rows at y
    /// 3, 2, 1 get indices 0, 1, 2, so the bottom row is even and its leftmost tile wins. Returns 0
    /// if no tile qualifies.
    /// </summary>
    public static int Check_ZigZagPos_TileIndex()
    {
        // Starting at height 1000 lets the first candidate below it take over through the else
        // branch.
        Vector3 v = new Vector3(0, 1000, 0);
        int index = 0;

        for (int i = 0; i < BoardControl.PlayingTiles.Count; i++)
        {
            if (BoardControl.PlayingTiles[i].blockScript.Get_Active() == true &&
                BoardControl.PlayingTiles[i].blockScript.MyType != BLOCK_KIND.NOBREAK)
            {
                if (BoardControl.PlayingTiles[i].Tile.transform.position.y <= v.y)
                {
                    if (BoardControl.PlayingTiles[i].Tile.transform.position.y == v.y)
                    {
                        if (FindLinePos(BoardControl.PlayingTiles[i].Tile.transform.position.y) % 2 == 0)
                        {
                            if (BoardControl.PlayingTiles[i].Tile.transform.position.x <= v.x)
                            {
                                v = BoardControl.PlayingTiles[i].Tile.transform.position;
                                index = i;
                            }
                        }
                        else
                        {
                            if (BoardControl.PlayingTiles[i].Tile.transform.position.x >= v.x)
                            {
                                v = BoardControl.PlayingTiles[i].Tile.transform.position;
                                index = i;
                            }
                        }
                    }
                    else
                    {
                        v = BoardControl.PlayingTiles[i].Tile.transform.position;
                        index = i;
                    }
                }
            }
        }
        return index;
    }

    //////////////////////////////////////////////////BALLKIND.HIGH
    public static Vector3 Check_HighPos_TilePos()
    {

        int index = Check_HiehPos_TileIndex();
        return BoardControl.PlayingTiles[index].Tile.transform.position;
    }

    /// <summary>
    /// Finds the highest active tile of the current wave, NOBREAK included; the strict &lt; keeps
    /// the first of equal heights. Because y starts at -1, tiles at or below -1 are never picked
    /// and 0 is returned instead.
    /// </summary>
    public static int Check_HiehPos_TileIndex()
    {
        float y = -1;
        int index = 0;
        int wave = BaseGame.GetPlaywavelevel();

        for (int i = 0; i < BoardControl.PlayingTiles.Count; i++)
        {
            if (BoardControl.PlayingTiles[i].blockScript.Get_Active() == true && 
                BoardControl.PlayingTiles[i].blockScript.Wave == wave )
            {
                if(y < BoardControl.PlayingTiles[i].Tile.transform.position.y)
                {
                    y = BoardControl.PlayingTiles[i].Tile.transform.position.y;
                    index = i;
                }
            }
        }
        return index;
    }

    //////////////////////////////////////////////////////////BALLKIND.RIGHT
    public static Vector3 Check_RightPos_TilePos()
    {

        int index = Check_RightPos_TileIndex();
        return BoardControl.PlayingTiles[index].Tile.transform.position;
    }

    /// <summary>
    /// Finds the rightmost active non-NOBREAK tile of any wave. Among equal x the lowest wins, and
    /// on a full tie the first one found is kept. Returns 0 if none qualifies.
    /// </summary>
    public static int Check_RightPos_TileIndex()
    {
        Vector3 v = new Vector3(-1000, 1000, 0);
        int index = 0;

        for (int i = 0; i < BoardControl.PlayingTiles.Count; i++)
        {
            if (BoardControl.PlayingTiles[i].blockScript.Get_Active() == true &&
                BoardControl.PlayingTiles[i].blockScript.MyType != BLOCK_KIND.NOBREAK)
            {
                if (BoardControl.PlayingTiles[i].Tile.transform.position.x >= v.x)
                {
                    if (BoardControl.PlayingTiles[i].Tile.transform.position.x == v.x)
                    {
                        if (BoardControl.PlayingTiles[i].Tile.transform.position.y < v.y)
                        {
                            v = BoardControl.PlayingTiles[i].Tile.transform.position;
                            index = i;
                        }
                    }
                    else
                    {
                        v = BoardControl.PlayingTiles[i].Tile.transform.position;
                        index = i;
                    }
                }
            }
        }
        return index;
    }

    ////////////////////////////////////////BALLKIND.LEFT
    public static Vector3 Check_LeftPos_TilePos()
    {
        int index = Check_LeftPos_TileIndex();
        return BoardControl.PlayingTiles[index].Tile.transform.position;
    }

    /// <summary>
    /// Mirrors the right search: the smallest x wins, with ties broken by the lowest y.
    /// </summary>
    public static int Check_LeftPos_TileIndex()
    {
        Vector3 v = new Vector3(1000, 1000, 0);
        int index = 0;

        for (int i = 0; i < BoardControl.PlayingTiles.Count; i++)
        {
            if (BoardControl.PlayingTiles[i].blockScript.Get_Active() == true &&
                BoardControl.PlayingTiles[i].blockScript.MyType != BLOCK_KIND.NOBREAK)
            {
                if (BoardControl.PlayingTiles[i].Tile.transform.position.x <= v.x)
                {
                    if (BoardControl.PlayingTiles[i].Tile.transform.position.x == v.x)
                    {
                        if (BoardControl.PlayingTiles[i].Tile.transform.position.y < v.y)
                        {
                            v = BoardControl.PlayingTiles[i].Tile.transform.position;
                            index = i;
                        }
                    }
                    else
                    {
                        v = BoardControl.PlayingTiles[i].Tile.transform.position;
                        index = i;
                    }
                }
            }
        }
        return index;
    }

    //////////////////////////////////////////////////////////BALLKIND.NEARLOW
    public static Vector3 Check_NearLowPos_TilePos()
    {
        int index = Check_NearLowPos_TileIndex();
        return BoardControl.PlayingTiles[index].Tile.transform.position;
    }

    /// <summary>
    /// Finds the lowest active non-NOBREAK tile; within that row the one with x nearest 0 wins, the
    /// earlier one on equal distance. At one height, x = -2 and x = 1 give x = 1.
    /// </summary>
    public static int Check_NearLowPos_TileIndex()
    {
        Vector3 v = new Vector3(0, 1000, 0);
        int index = 0;

        for (int i = 0; i < BoardControl.PlayingTiles.Count; i++)
        {
            if (BoardControl.PlayingTiles[i].blockScript.Get_Active() == true &&
                BoardControl.PlayingTiles[i].blockScript.MyType != BLOCK_KIND.NOBREAK)
            {
                if (BoardControl.PlayingTiles[i].Tile.transform.position.y <= v.y)
                {
                    if (BoardControl.PlayingTiles[i].Tile.transform.position.y == v.y)
                    {
                        if (Mathf.Abs(BoardControl.PlayingTiles[i].Tile.transform.position.x) < Mathf.Abs(v.x))
                        {
                            v = BoardControl.PlayingTiles[i].Tile.transform.position;
                            index = i;
                        }
                    }
                    else
                    {
                        v = BoardControl.PlayingTiles[i].Tile.transform.position;
                        index = i;
                    }
                }
            }
        }
        return index;
    }

    //////////////////////////////////////////////////////////BALLKIND.FORLOW
    public static Vector3 Check_FarLowPos_TilePos()
    {
        int index = Check_FarLowPos_TileIndex();
        return BoardControl.PlayingTiles[index].Tile.transform.position;
    }

    /// <summary>
    /// Works like the near search, but the tie goes to the largest |x|. The &gt;= lets a later tile
    /// at equal distance win, so x = -3 followed by x = 3 picks x = 3.
    /// </summary>
    public static int Check_FarLowPos_TileIndex()
    {
        Vector3 v = new Vector3(0, 1000, 0);
        int index = 0;

        for (int i = 0; i < BoardControl.PlayingTiles.Count; i++)
        {
            if (BoardControl.PlayingTiles[i].blockScript.Get_Active() == true &&
                BoardControl.PlayingTiles[i].blockScript.MyType != BLOCK_KIND.NOBREAK)
            {
                if (BoardControl.PlayingTiles[i].Tile.transform.position.y <= v.y)
                {
                    if (BoardControl.PlayingTiles[i].Tile.transform.position.y == v.y)
                    {
                        if (Mathf.Abs(BoardControl.PlayingTiles[i].Tile.transform.position.x) >= Mathf.Abs(v.x))
                        {
                            v = BoardControl.PlayingTiles[i].Tile.transform.position;
                            index = i;
                        }
                    }
                    else
                    {
                        v = BoardControl.PlayingTiles[i].Tile.transform.position;
                        index = i;
                    }
                }
            }
        }
        return index;
    }

    public static Vector3 Check_LowPos_TilePos()
    {
        int index = Check_LowPos_TileIndex();
        return BoardControl.PlayingTiles[index].Tile.transform.position;
    }

    /// <summary>
    /// Finds the lowest active non-NOBREAK tile, keeping the first found on ties; returns 0 if none
    /// qualifies.
    /// </summary>
    public static int Check_LowPos_TileIndex()
    {
        float y = 1000;
        int index = 0;

        for (int i = 0; i < BoardControl.PlayingTiles.Count; i++)
        {
            if (BoardControl.PlayingTiles[i].blockScript.Get_Active() == true &&
                BoardControl.PlayingTiles[i].blockScript.MyType != BLOCK_KIND.NOBREAK)
            {
                if (y > BoardControl.PlayingTiles[i].Tile.transform.position.y)
                {
                    y = BoardControl.PlayingTiles[i].Tile.transform.position.y;
                    index = i;
                }
            }
        }
        return index;
    }

    /// <summary>
    /// Reads a level from the TextAsset at game_data/filename under Resources. The data is
    /// rows*columns block bytes followed by as many item bytes, each half laid out row by row.
    /// </summary>
    static public void Load_FileData(string filename)
    {

        string path = ("game_data/" + filename);

        // Grids are allocated once, sized from columns and rows at the first call.
        if (BoardControl.m_blockType == null)
        {
            BoardControl.m_blockType = new int[BoardControl.columns, BoardControl.rows];
            BoardControl.m_itemType = new int[BoardControl.columns, BoardControl.rows];
        }

        int pos = 0;
        int count = BoardControl.rows * BoardControl.columns * 2;
        byte[] buffer = new byte[count];

        // The asset must exist; a missing one yields null here.
        TextAsset _DATA = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        MemoryStream ms = new MemoryStream(_DATA.bytes);
        BinaryReader br = new BinaryReader(ms);

        // A shorter asset leaves the rest of buffer at 0, which reads as empty cells.
        br.Read(buffer, 0, count);

        for (int j = 0; j < BoardControl.rows; j++)
        {
            for (int k = 0; k < BoardControl.columns; k++)
            {
                // Byte j*columns+k holds row j, column k, stored as [column, row]; with 8 columns,
                // buffer[10] is row 1, column 2.
                BoardControl.m_blockType[k, j] = buffer[j * BoardControl.columns + k];
                // After this loop pos equals rows*columns, the offset of the item half.
                pos++;
            }
        }

        for (int j = 0; j < BoardControl.rows; j++)
        {
            for (int k = 0; k < BoardControl.columns; k++)
            {
                BoardControl.m_itemType[k, j] = buffer[pos + j * BoardControl.columns + k];
            }
        }
        br.Close();
    }



    /////////////////////////////////////////////////
    /////////////////////////////////////////////////
    /////////////////////////////////////////////////
    public static bool Check_AllTilePosition(float _posy, bool _isLow)
    {
        // With _isLow true, returns true when no tile sits above _posy; otherwise, when none sits
        // below. Inactive tiles count too, and an empty list gives true.
        for (int i = 0; i < BoardControl.PlayingTiles.Count; i++)
        {
            if (_isLow == true)
            {
                if (BoardControl.PlayingTiles[i].Tile.transform.position.y > _posy)
                    return false;
            }
            else
            {
                if (BoardControl.PlayingTiles[i].Tile.transform.position.y < _posy)
                    return false;
            }
        }
        return true;
    }

    public static bool Check_OneTilePosition(float _posy, bool _isLow)
    {
        // Returns true as soon as one tile is strictly below _posy (_isLow) or strictly above it;
        // an empty list gives false.
        for (int i = 0; i < BoardControl.PlayingTiles.Count; i++)
        {
            if (_isLow == true)
            {
                if (BoardControl.PlayingTiles[i].Tile.transform.position.y < _posy)
                    return true;
            }
            else
            {
                if (BoardControl.PlayingTiles[i].Tile.transform.position.y > _posy)
                    return true;
            }
        }
        return false;
    }

    ///////////////////////////////////////MENU ITEM
    public static int Add_MenuItemIdex(MENU_ITEM _item)
    {
        // Puts the item in the first of the four slots with no purchase, marking it both bought
        // and selected; returns -1 when all four are taken. Duplicates are not checked, so one
        // item can fill several slots.
        for (int i = 0; i < 4; i++)
        {
            if (SaveLoad.instance.menuitem_buy[i] == 0)
            {
                SaveLoad.instance.menuitem_buy[i] = (int)_item;
                SaveLoad.instance.menuitem_select[i] = (int)_item;
                return i;
            }
        }
        return -1;
    }

    public static int Del__MenuItemIdex(MENU_ITEM _item)
    {
        for (int i = 0; i < 4; i++)
        {
            // Only the first matching slot is cleared, and the save runs only when a slot matched,
            // after the onSaveData callback is cleared.
            if (SaveLoad.instance.menuitem_buy[i] == (int)_item)
            {
                SaveLoad.instance.menuitem_buy[i] = 0;
                SaveLoad.instance.menuitem_select[i] = 0;
                netManager.Instance.onSaveData = null;
                SaveLoad.instance.Save_Data();

                return i;
            }
        }
        return -1;
    }

    public static void Reset_MenuItem()
    {
        // Clears purchases but keeps selections, which Buy_MenuItemAuto then tries to buy again.
        for (int i = 0; i < 4; i++)
        {
            SaveLoad.instance.menuitem_buy[i] = 0;
        }
    }

    public static void Buy_MenuItemAuto()
    {
        for (int i = 0; i < 4; i++)
        {
            // A slot with a selection but no purchase is charged its price; if Use_Gold fails, the
            // selection is dropped too.
            if (SaveLoad.instance.menuitem_buy[i] == 0 && SaveLoad.instance.menuitem_select[i] != 0)
            {
                if (SaveLoad.instance.Use_Gold(Util_Game.Get_MenuItemPrice(SaveLoad.instance.menuitem_select[i])) == true)
                {
                    SaveLoad.instance.menuitem_buy[i] = SaveLoad.instance.menuitem_select[i];
                }
                else
                {
                    SaveLoad.instance.menuitem_buy[i] = 0;
                    SaveLoad.instance.menuitem_select[i] = 0;
                }
            }
        }
        // The object tagged ITEM_TABLE must exist in the scene.
        GameObject.FindGameObjectWithTag("ITEM_TABLE").SendMessage("Init_SetTop");
    }

    public static int Get_MenuItemIdex(MENU_ITEM _item)
    {
        // Searches selections, not purchases, so an item that is selected but not bought is still
        // found.
        for (int i = 0; i < 4; i++)
        {
            if (SaveLoad.instance.menuitem_select[i] == (int)_item)
            {
                return i;
            }
        }
        return -1;
    }

    public static int Check_MenuItemEmptyIdex()
    {
        for (int i = 0; i < 4; i++)
        {
            if (SaveLoad.instance.menuitem_buy[i] == 0)
            {
                return i;
            }
        }
        return -1;
    }

    public static int Get_MenuItem(int _index)
    {
        // There is no range check, so _index must be 0 to 3.
        return SaveLoad.instance.menuitem_buy[_index];
    }

    public static int Get_MenuItemCount()
    {
        int count = 0;
        for (int i = 0; i < 4; i++)
        {
            if (SaveLoad.instance.menuitem_buy[i] != 0)
            {
                count++;
            }
        }
        return count;
    }

    public static bool Check_MenuItem(ITEM_KIND _kind)
    {
        MENU_ITEM itemIndex;
        // Only the four listed kinds depend on a menu slot, and any other kind returns true. A
        // listed kind passes when it is selected in some slot.
        switch (_kind)
        {
            case ITEM_KIND.FIRE:
                itemIndex = MENU_ITEM.FIRE;
                break;

            case ITEM_KIND.GUNE:
                itemIndex = MENU_ITEM.GUNE;
                break;

            case ITEM_KIND.MAGNETIC:
                itemIndex = MENU_ITEM.MAGNETIC;
                break;

            case ITEM_KIND.MULTY:
                itemIndex = MENU_ITEM.MULTY;
                break;

            default:
                return true;
        }
        int index = Util_Game.Get_MenuItemIdex(itemIndex);
        if (index == -1)
        {
            return false;
        }
        return true;
    }

    public static int Get_MenuItemPrice(int _index)
    {
        // Ids above 4 cost 0, and ids 1 to 4 map to 20, 30, 40 and 50, so id 3 costs 40.
        if (_index > 4)
            return 0;
        int[] price = new int[] { 0, 20, 30, 40, 50 };
        return price[_index];
    }

    public static void Update_TouchBar()
    {
        // Runs only for states from 0 up to PLAY in enum order.
        if ((int)BaseGame.game_state >= 0 && (int)BaseGame.game_state <= (int)GAME_STATE.PLAY)
        {
            if (touch_script.bar_ui_transform != null)
            {
                // Keeps the bar at the player's local x, 130 units below it, with z fixed at -10.
                touch_script.bar_ui_transform.localPosition = new Vector3(bar_script.obj_player.localPosition.x, bar_script.obj_player.localPosition.y - 130.0f, -10.0f);
            }
        }
    }
};
