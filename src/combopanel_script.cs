/*
 * Plays a combo panel animation together with seven effect sprites that fly from start points to
 * end points. Init_Combopanel finds the panel and sprites by name, hooks the panel's animation
 * event and hides every sprite. It must run before Set_ComboPanelAction, which plays the clip and
 * sound for a level clamped to 0–3 and launches the sprites with iTween. Each sprite hides when
 * its move completes, and the panel hides itself on its combo_end event.
 */
using UnityEngine;

public class combopanel_script : MonoBehaviour
{
    private tk2dAnimatedSprite m_panel_ani;
    private int m_combopanel_index;
    private int m_animal_Max = 7;
    private GameObject[] m_sprite;

    // Use this for initialization
    void Start ()
    {
        // Publishes this component through the static BaseGame.combopanelscript.
        BaseGame.combopanelscript = GetComponent<combopanel_script>();
    }

    // Update is called once per frame
    void Update ()
    {

    }

    // 콤보 패널 스프라이트 초기화
    public void Init_Combopanel()
    {
        // Lookup runs only while the panel reference is null, so the first call after
        // Destroy_Combopanel finds everything again.
        if (m_panel_ani == null)
        {
            m_panel_ani = GameObject.Find("00_combo_panel").GetComponent<tk2dAnimatedSprite>();
            m_panel_ani.animationEventDelegate = Delegate_ComboPanelAniEvent;
            m_sprite = new GameObject[m_animal_Max];
            for (int i = 0; i < m_animal_Max; i++)
            {
                m_sprite[i] = GameObject.Find("01_combo_effect" + i);
            }
        }

        for (int i = 0; i < m_animal_Max; i++)
        {
            Set_EffectStartPos(i, false);
        }
    }

    // 이펙트 시작 위치 지정
    public void Set_EffectStartPos(int _index, bool _isenabled)
    {
        // Sprite 0 starts centred at y 200. The others start at a random x from -350 to 349, at y
        // 620.
        if (_index == 0)
        {
            m_sprite[_index].transform.localPosition = new Vector3(0, 200, -10);
        }
        else
        {
            m_sprite[_index].transform.localPosition = new Vector3(Random.Range(-350, 350), 620, -10);
        }
        m_sprite[_index].renderer.enabled = _isenabled;
    }
    // 이펙트 이동 위치 지정
    public Vector3 Get_EffectEndPos(int _index)
    {
        // Sprite 0 ends at the origin, and the others end at a random point with x from -300 to
        // 299 and y from -400 to -101.
        if (_index == 0)
        {
            return new Vector3(0, 0, -10);
        }
        else
        {
            return new Vector3(Random.Range(-300, 300), Random.Range(-400, -100), -10);
        }
    }

    // 콤보 패널 스프라이트 소멸
    public void Destroy_Combopanel()
    {
        if (m_panel_ani != null)
        {
            // Only the references and the event hook are dropped; the scene objects stay.
            m_panel_ani.animationEventDelegate = null;
            m_panel_ani = null;
            for (int i = 0; i < m_animal_Max; i++)
            {
                m_sprite[i] = null;
            }
        }
    }

    // 애니메이션 효과 출력
    public void Set_ComboPanelAction(int _index, bool _isStart)
    {
        m_combopanel_index = _index;
        // A bonus event always takes the hide branch.
        if (BaseGame.boardcontrol.bisBonusEvent)
            _isStart = false;

        if (_isStart == true)
        {
            // Clamps the level, so an index of 5 plays game_combo_panel4 and sound 29 + 3.
            m_combopanel_index = Mathf.Min(m_combopanel_index, 3);
            m_combopanel_index = Mathf.Max(m_combopanel_index, 0);
            m_panel_ani.renderer.enabled = true;
            m_panel_ani.Play("game_combo_panel" + (m_combopanel_index + 1));
            BaseGame.sound.Play_OneShot((CM_SOUND)(29 + m_combopanel_index));

            Set_SpriteAction();
        }
        else
        {
            m_panel_ani.Stop();
            m_panel_ani.renderer.enabled = false;
        }
    }

    // 스프라이트 애니메이션 실행
    private void Set_SpriteAction()
    {
        for (int i = 0; i < m_animal_Max; i++)
        {
            Set_EffectStartPos(i, true);
            // Stopping any running tween first lets a new combo restart sprites that are still in
            // flight.
            iTween.Stop(m_sprite[i]);
            // Each sprite moves linearly over 1.5 s. iTween then calls Complete_AnimalMove on this
            // object with the sprite's index, which hides that sprite.
            iTween.MoveTo(m_sprite[i], iTween.Hash(
                "position", Get_EffectEndPos(i),
                "islocal", true,
                "time", 1.5f,
                "easetype", iTween.EaseType.linear,
                "oncomplete", "Complete_AnimalMove",
                "oncompletetarget", gameObject,
                "oncompleteparams", i
                ));
        }

    }

    // 스프라이트 숨김
    public void Hide_Animal(bool _ismove)
    {
        // Resets and hides every sprite without touching the panel.
        for (int i = 0; i < m_animal_Max; i++)
        {
            Set_EffectStartPos(i, false);
        }
    }

    // 스프라이트 이동/숨김
    private void Complete_AnimalMove(int _index)
    {
        Set_EffectStartPos(_index, false);
    }

    // 스프라이트 애니메이션 종료 후 출력부 초기화
    private void Delegate_ComboPanelAniEvent(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        // combo_end hides the panel, and combo_move has no action.
        switch (frame.eventInfo)
        {
            case "combo_end":
                Set_ComboPanelAction(0, false);
                break;

            case "combo_move":
                break;
        }
    }

}
