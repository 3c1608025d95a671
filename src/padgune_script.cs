/*
 * Paddle gun power-up for the two sprites 0_mover_gune and 1_mover_gune. On its first call
 * Set_ActivePadGune fills a pool of ten bullets, then plays the start clip, or goes straight to
 * the firing loop on a bonus stage. Animation callbacks fire a pooled bullet on each gune_shot
 * event and replay the loop until the volley limit. Turning off plays the end clip, after which
 * the guns hide; on a bonus stage it also ends that stage and restores elapsedTime from Old_Hp.
 */
using UnityEngine;
using System.Collections.Generic;

public class padgune_script : MonoBehaviour {
    int gun_count = 0;
    /// <summary>
    /// Volleys per gun before the guns turn off; recomputed whenever the start clip ends.
    /// </summary>
    int GUNSHOT_MAX = 8;
    bool m_isActive = false;

    tk2dAnimatedSprite[] m_gune = null;
    public GameObject bullet_prefabs;
    public GameObject bullet_parent;

    int bullet_index = 0;
    int bullet_maxcount = 0;

    List<bullet_script> bulletList = new List<bullet_script>();

	void Start () {
        BaseGame.padgunescript = GetComponent<padgune_script>();        
	}
	
	void Update () {
        // Any tile move state other than STOP turns the guns off on the next frame.
        if( m_isActive && BaseGame.boardcontrol.tile_movestate != TILE_SPEED_STATE.STOP )
            Set_ActivePadGune(false);
    }
    void Init_Bullet()
    {
        // m_gune doubles as the first-call flag, so the guns are looked up and the pool filled
        // once per component.
        if (m_gune == null)
        {
            m_gune = new tk2dAnimatedSprite[2];
            for (int i = 0; i < 2; i++)
            {
                m_gune[i] = GameObject.Find(i + "_mover_gune").GetComponent<tk2dAnimatedSprite>();
            }
            bullet_index = 0;
            bullet_maxcount = 10;
            bulletList.Clear();
            for (int i = 0; i < bullet_maxcount; i++)
            {
                GameObject bullet_data = Instantiate(bullet_prefabs) as GameObject;
                bullet_data.transform.parent = bullet_parent.transform;
                bullet_script bulscript = bullet_data.GetComponent<bullet_script>();
                bulletList.Add(bulscript);
                bulletList[i].Set_Create();
            }
        }
    }
    public void Set_ActivePadGune(bool _isActive)
    {
        Init_Bullet();

        m_isActive = _isActive;
        if( _isActive)
        {
            for (int i = 0; i < 2; i++)
            {
                m_gune[i].renderer.enabled = true;
                // On a bonus stage the start clip is skipped, so GUNSHOT_MAX and gun_count keep
                // their previous values.
                if (!BaseGame.boardcontrol.bisBonusStage)
                {
                    m_gune[i].Play("paddle_gune_shot_start");
                }
                else
                {
                    m_gune[i].Play("paddle_gune_shot_loop");
                }

                // Both guns share these callbacks; the sprite argument tells them apart.
                m_gune[i].animationEventDelegate = Delegate_GuneEvent;
                m_gune[i].animationCompleteDelegate = CopmpleteDelegate_Gune;
            }
        }
        else
        {
            for( int i=0;i<2;i++)
            {
                m_gune[i].Stop();
                m_gune[i].Play("paddle_gune_shot_end");
                m_gune[i].animationCompleteDelegate = CopmpleteDelegate_Gune;
            }
            // Leaving the guns on a bonus stage also ends it: bonus items are cleared, both flags
            // reset, the timer restored, ball 0 shown again and the four background lights stopped
            // and hidden.
            if( BaseGame.boardcontrol.bisBonusStage)
            {
                BaseGame.boardcontrol.Clear_BonusItem();
                BaseGame.boardcontrol.bisBonusEvent = false;
                BaseGame.boardcontrol.bisBonusStage = false;
                BaseGame.gamecontrol.elapsedTime = BaseGame.boardcontrol.Old_Hp;
                BaseGame.boardcontrol.ballList[0].renderer.enabled = true;

                MeshRenderer[] mr = {
                    GameObject.Find("05_background_light1").GetComponent<MeshRenderer>(),
                    GameObject.Find("06_background_light2").GetComponent<MeshRenderer>(),
                    GameObject.Find("07_background_light3").GetComponent<MeshRenderer>(),
                    GameObject.Find("08_background_light4").GetComponent<MeshRenderer>()
                };

                iTween.Stop(mr[0].gameObject);
                iTween.Stop(mr[1].gameObject);
                iTween.Stop(mr[2].gameObject);
                iTween.Stop(mr[3].gameObject);
                
                mr[0].enabled = false;
                mr[1].enabled = false;
                mr[2].enabled = false;
                mr[3].enabled = false;
            }
        }
    }
    void Set_shooting(string _name)
    {               
        if (_name == "0_mover_gune")
            bulletList[bullet_index].Set_Active(true, true);
        else
            bulletList[bullet_index].Set_Active(true, false);
        bullet_index++;
        // Round-robin over the pool: after index 9 the next shot uses 0.
        if (bullet_index > bullet_maxcount - 1)
        {
            bullet_index = 0;
        }
    }
    void CopmpleteDelegate_Gune(tk2dAnimatedSprite sprite,int clipId)
    {
        if( clipId == sprite.GetClipIdByName("paddle_gune_shot_start") )
        {
            int pet_index = BaseGame.GetSelect_pet();
            // Pet 7 with a level adds that level to the base 8, and character 5 with pet 11 adds
            // 5; pet 7 at level 3 gives 11, character 5 with pet 11 gives 13.
            if (pet_index == 7 && SaveLoad.instance.pet_level[7] > 0)
            {
                GUNSHOT_MAX = 8 + SaveLoad.instance.pet_level[pet_index];
            }                
            else
                GUNSHOT_MAX = 8;

            if (BaseGame.GetSelect_chr() == 5 && pet_index == 11)
            {
                GUNSHOT_MAX = GUNSHOT_MAX + 5;
            }
            gun_count = 0;
            sprite.Play("paddle_gune_shot_loop");
            sprite.animationEventDelegate = Delegate_GuneEvent;
            sprite.animationCompleteDelegate = CopmpleteDelegate_Gune;
        }
        else if(clipId == sprite.GetClipIdByName("paddle_gune_shot_end"))
        {
            // Clearing the delegates after the end clip stops further callbacks until the guns are
            // activated again.
            sprite.animationEventDelegate = null;
            sprite.animationCompleteDelegate = null;
            sprite.renderer.enabled = false;
        }
        else if( clipId == sprite.GetClipIdByName("paddle_gune_shot_loop"))
        {
            // gun_count rises on each shot from both guns, so halving it counts volleys: with
            // GUNSHOT_MAX 8 the guns stop at the first loop end after 16 shots.
            // Set_ActivePadGune(false) stops both sprites, not only this one.
            if( gun_count / 2 >= GUNSHOT_MAX)
            {
                Set_ActivePadGune(false);
                gun_count = 0;
            }
            else
            {
                sprite.Play("paddle_gune_shot_loop");                
                sprite.animationEventDelegate = Delegate_GuneEvent;
                sprite.animationCompleteDelegate = CopmpleteDelegate_Gune;
            }
        }
    }
    void Delegate_GuneEvent(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        switch (frame.eventInfo)
        {
            case "gune_shot":
                // The sprite name sets the side flag passed to the bullet.
                Set_shooting(sprite.name);
                BaseGame.sound.Play_MultySound(CM_SOUND.SFX_ITEM_GUNE);
                gun_count++;
                break;
        }        
    }
	
}
