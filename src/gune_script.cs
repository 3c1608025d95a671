/*
 * Runs the gune attack as a state machine driven by iTween move callbacks and tk2d animation
 * delegates. A normal or auto run slides the sprite in (START1) and back out (START2), then fires
 * repeated GUNE shots. Each shot aims at a tile position chosen by one of four Util_Game target
 * rules, and an animation event moves 02_gune_collider there. A fever run goes straight to
 * repeated GUNE_FEVER shots until no tiles remain. END tweens the sprite home and settles at NULL,
 * and Update forces END if a bonus effect starts, tiles move, or the game leaves the GAME state.
 */
using UnityEngine;

public class gune_script : MonoBehaviour
{
    private GUNE_STATE m_step;
    private int m_count; // 현재 쏜 수량
    private int m_Maxcount; // 최대 쏠 수량

    private Vector3 m_nextmove;
    private Vector3 m_startpos;
    private tk2dAnimatedSprite gune_animSprite;
    private GameObject m_gunecollider;

    /// <summary>
    /// Picked with Random.Range(0, 4), so 0 to 3 are equally likely. Choosing 3 also resets the
    /// zigzag sequence before the first shot.
    /// </summary>
    int mGuneType;  // 0 : 가까운곳, 1 : 멀리있는곳, 2 : 하단, 3 : 지그재그

    public void Set_Action()
    {
        // Setup runs only on the first call of any Set_ method. m_startpos is the sprite's
        // position at that moment, and it becomes the home of the sprite after END and of the
        // collider between shots.
        if (gune_animSprite == null)
        {
            gune_animSprite = GetComponent<tk2dAnimatedSprite>();
            m_startpos = gune_animSprite.transform.position;
            m_gunecollider = GameObject.Find("02_gune_collider");
            gune_animSprite.renderer.enabled = true;
        }
        Init_Gune();
    }

    public void Set_AutoAction()
    {
        if (gune_animSprite == null)
        {
            gune_animSprite = GetComponent<tk2dAnimatedSprite>();
            m_startpos = gune_animSprite.transform.position;
            m_gunecollider = GameObject.Find("02_gune_collider");
            gune_animSprite.renderer.enabled = true;
        }
        Init_GuneAuto();
    }

    public void Set_ActionFever(int max)
    {
        if (gune_animSprite == null)
        {
            gune_animSprite = GetComponent<tk2dAnimatedSprite>();
            m_startpos = gune_animSprite.transform.position;
            m_gunecollider = GameObject.Find("02_gune_collider");
            gune_animSprite.renderer.enabled = true;
        }


        Init_GuneFever(max);
    }

    private void Init_GuneFever(int max)
    {
        // Fever skips the slide-in and fires at once. A fever run ends when the tile count reaches
        // zero, not on m_Maxcount.
        m_step = GUNE_STATE.GUNE_FEVER;
        m_count = 0;
        m_Maxcount = max;

        mGuneType = Random.Range(0, 4);

        if (mGuneType == 3)
        {
            Util_Game.InitZigZagPos();
        }

        Change_State(m_step);
    }
    private void Set_MaxCount(int max)
    {
        m_Maxcount = max;
    }
    private void Init_Gune()
    {
        m_step = GUNE_STATE.START1;
        m_count = 0;
        // m_count rises once per shot, and END comes only when m_count exceeds m_Maxcount, so a
        // limit of 7 gives 8 shots.
        m_Maxcount = 7;

        mGuneType = Random.Range(0, 4);

        if (mGuneType == 3)
        {
            Util_Game.InitZigZagPos();
        }

        Change_State(m_step);
    }

    private void Init_GuneAuto()
    {
        m_step = GUNE_STATE.START1;
        m_count = 0;
        // Auto runs take their shot limit from the board's autoGuneCount. A count of 0 still fires
        // one shot.
        m_Maxcount = BaseGame.boardcontrol.autoGuneCount;
        mGuneType = Random.Range(0, 4);
        if (mGuneType == 3)
        {
            Util_Game.InitZigZagPos();
        }

        Change_State(m_step);
    }

    public GUNE_STATE Get_State()
    {
        return m_step;
    }

    private void Change_State(GUNE_STATE _index)
    {
        m_step = _index;
        switch (_index)
        {
            case GUNE_STATE.START1:
                gune_animSprite.Play("gune_effect_1");
                gune_animSprite.transform.localRotation = Quaternion.Euler(0, 0, 0);
                // The sprite snaps to its entry point, and the collider returns to m_startpos.
                gune_animSprite.transform.position = new Vector3(-480, -780, -105);
                m_gunecollider.transform.position = m_startpos;
                // Clears any completion delegate left from an earlier run, so only the iTween
                // callback drives START1 and START2.
                gune_animSprite.animationCompleteDelegate = null;

                Vector3 nextmove;
                // Larger screenSize values stop the sprite lower: above 16, exactly 16 and below
                // 16 each get their own point.
                if (BaseGame.screenSize > 16)
                {
                    nextmove = new Vector3(-240, -480, -105);
                }
                else if (BaseGame.screenSize == 16)
                {
                    nextmove = new Vector3(-240, -440, -105);
                }
                else
                {
                    nextmove = new Vector3(-260, -380, -105);
                }
                iTween.MoveTo(gameObject, iTween.Hash(
                "position", nextmove,
                "time", 0.2f,
                "easeType", "linear",
                "oncomplete", "Complete_GuneMove",
                "oncompletetarget", gameObject
                ));
                BaseGame.sound.Play_MultySound(CM_SOUND.SFX_BEAR);
                break;
            case GUNE_STATE.START2:
                gune_animSprite.Play("gune_effect_2");
                nextmove = new Vector3(-480, -780, -105);
                // Waits 0.4 s, then slides back to the entry point; completing this move advances
                // to GUNE.
                iTween.MoveTo(gameObject, iTween.Hash(
                    "position", nextmove,
                    "time", 0.2f,
                    "delay", 0.4f,
                    "easeType", "linear",
                    "oncomplete", "Complete_GuneMove",
                    "oncompletetarget", gameObject
                    ));
                break;
            case GUNE_STATE.GUNE:
                gune_animSprite.Play("gune_effect_3");
                // The firing position follows the same three screenSize bands, again lower for
                // larger screens.
                if (BaseGame.screenSize > 16)
                {
                    gune_animSprite.transform.position = new Vector3(0, -510, -105);
                }
                else if (BaseGame.screenSize == 16)
                {
                    gune_animSprite.transform.position = new Vector3(0, -490, -105);
                }
                else
                {
                    gune_animSprite.transform.position = new Vector3(0, -440, -105);
                }

                m_gunecollider.transform.position = m_startpos;

                switch (mGuneType)
                {
                    case 0:
                        m_nextmove = Util_Game.Check_LowPos_TilePos();
                        break;
                    case 1:
                        m_nextmove = Util_Game.Check_FarLowPos_TilePos();
                        break;
                    case 2:
                        m_nextmove = Util_Game.Check_NearLowPos_TilePos();
                        break;
                    case 3:
                        m_nextmove = Util_Game.Check_ZigZagPos_TilePos();
                        break;
                }

                // Tilts the sprite toward the target by one degree of z rotation per 10 units of
                // x, negated. A target at x 200 gives -20 degrees.
                gune_animSprite.transform.localRotation = Quaternion.Euler(0, 0, (m_nextmove.x * (-1)) / 10);
                // Both delegates are set for each shot. The event moves the collider onto the
                // target partway through the animation, and the completion handler either fires
                // again or ends the run.
                gune_animSprite.animationCompleteDelegate = CompleteDelegate_Animation;
                gune_animSprite.animationEventDelegate = Delegate_GuneAniEvent;
                m_count++;
                BaseGame.sound.Play_MultySound(CM_SOUND.SFX_BEARGUNE);
                break;
            case GUNE_STATE.GUNE_FEVER:
                // Unlike GUNE, a fever shot does not move the sprite before firing.
                gune_animSprite.Play("gune_effect_3_1");
                m_gunecollider.transform.position = m_startpos;

                switch (mGuneType)
                {
                    case 0:
                        m_nextmove = Util_Game.Check_LowPos_TilePos();
                        break;
                    case 1:
                        m_nextmove = Util_Game.Check_FarLowPos_TilePos();
                        break;
                    case 2:
                        m_nextmove = Util_Game.Check_NearLowPos_TilePos();
                        break;
                    case 3:
                        m_nextmove = Util_Game.Check_ZigZagPos_TilePos();
                        break;
                }

                gune_animSprite.transform.localRotation = Quaternion.Euler(0, 0, (m_nextmove.x * (-1)) / 10);
                gune_animSprite.animationCompleteDelegate = CompleteDelegate_AnimationFever;
                gune_animSprite.animationEventDelegate = Delegate_GuneAniEventFever;
                m_count++;
                BaseGame.sound.Play_MultySound(CM_SOUND.SFX_BEARGUNE);
                break;

            case GUNE_STATE.END:
                // Stops the animation and tweens the sprite home with no callback. The state drops
                // straight to NULL without waiting for the tween.
                gune_animSprite.Stop();
                iTween.MoveTo(gameObject, iTween.Hash(
                "position", m_startpos,
                "time", 0.2f,
                "easeType", "linear"
                ));
                Change_State(GUNE_STATE.NULL);
                break;
        }
    }

    // 기본 돌릴경우
    private void Complete_GuneMove()
    {
        // Only START1 and START2 advance. Adding one relies on GUNE_STATE listing START1, START2
        // and GUNE in that order.
        switch (m_step)
        {
            case GUNE_STATE.START1:
            case GUNE_STATE.START2:
                Change_State(m_step + 1);
                break;
        }
    }

    private void CompleteDelegate_Animation(tk2dAnimatedSprite sprite, int clipId)
    {
        if (m_count > m_Maxcount)
        {
            // 건쏘기 끝!
            Change_State(GUNE_STATE.END);
        }
        else
        {
            Change_State(GUNE_STATE.GUNE);
        }
    }

    private void Delegate_GuneAniEvent(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        // The step check stops a late animation event from moving the collider once the run has
        // left GUNE.
        if (m_step == GUNE_STATE.GUNE)
        {
            m_gunecollider.transform.position = m_nextmove;
        }
    }

    // 피버타임 일때
    private void CompleteDelegate_AnimationFever(tk2dAnimatedSprite sprite, int clipId)
    {
        // Fever shots continue until the board reports no tiles left.
        if (0 >= BaseGame.boardcontrol.getTileCount())
        {
            // 건쏘기 끝!
            Change_State(GUNE_STATE.END);
        }
        else
        {
            Change_State(GUNE_STATE.GUNE_FEVER);
        }
    }

    private void Delegate_GuneAniEventFever(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        if (m_step == GUNE_STATE.GUNE_FEVER)
        {
            m_gunecollider.transform.position = m_nextmove;
        }
    }

    void Start()
    {
    }

    void Update()
    {
        // An abort goes through END so the sprite still tweens home, and once the state is NULL
        // this check stops.
        if (m_step != GUNE_STATE.NULL && m_step != GUNE_STATE.END)
        {
            if (BaseGame.boardcontrol.isBonusEffect == true || BaseGame.boardcontrol.tile_movestate != TILE_SPEED_STATE.STOP || BaseGame.game_state != GAME_STATE.GAME)
            {
                Change_State(GUNE_STATE.END);
            }
        }
    }

}
