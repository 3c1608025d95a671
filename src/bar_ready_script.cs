/*
 * Plays a per-character intro sequence on the bar's animated sprite before play, then hides it and
 * resets the first ball with its ready flag set. Init_Bar wires the tk2d clip callbacks, samples a
 * jump path and finds the shadow objects, then enters INIT. Set_ReadyState switches on the
 * selected character and the new step to place objects, start iTween motions or play clips.
 * Progress returns through Complete_MoveRadyAni (iTween oncomplete) or readyAni_CompleteDelegate
 * (clip finished), each moving ready_state on until COMPLETE. Update keeps the shadow under the
 * sprite while some characters move.
 */
using UnityEngine;

public class bar_ready_script : MonoBehaviour {
	/// <summary>
	/// Current step of the sequence. Both completion callbacks read it to pick the next step, so
	/// Set_ReadyState stores it before starting any tween or clip that could finish.
	/// </summary>
	private READY_STATE ready_state;

	private Renderer ready_shadow_big;
	private Renderer ready_shadow_small;
	private Transform ready_shadow;

	public GameObject path_jump_parent;
	/// <summary>
	/// World positions of path_jump_parent's children, filled once in Init_Bar; the CHR_005 branch
	/// uses the first point as its start and the whole array as its tween path.
	/// </summary>
	private Vector3[] jump_path;

	private tk2dAnimatedSprite bar_readyanim;

	/// <summary>
	/// Selected character index, read in Start. It picks the branch in every switch and the row of
	/// the clip-name table, so Init_Bar has to run after Start.
	/// </summary>
	private int m_chr;

	void Awake() {

	}

	void Start() {
		m_chr = BaseGame.GetSelect_chr();
	}

	void Update () {
		Update_MoveShadow();
	}

	public void Init_Bar() {
		// The guard makes wiring and lookups happen once; later calls only restart the sequence
		// from INIT.
		if (bar_readyanim == null) {
			bar_readyanim = GetComponent<tk2dAnimatedSprite>();
			bar_readyanim.animationCompleteDelegate = readyAni_CompleteDelegate;
			bar_readyanim.animationEventDelegate = readyAni_EventDelegate;

			// The parent is placed before sampling because Get_PassData1 reads the world positions
			// of its children.
			path_jump_parent.transform.localPosition = new Vector3(6.12f, -60.0f, 0.0f);
			jump_path = Get_PassData1(path_jump_parent);

			ready_shadow = GameObject.Find("01_ready_shdow").GetComponent<Transform>();
			ready_shadow_big = GameObject.Find("ready_shadow_big").GetComponent<Renderer>();
			ready_shadow_small = GameObject.Find("ready_shadow_small").GetComponent<Renderer>();
		}

		Set_ReadyState(READY_STATE.INIT);

	}

	/// <summary>
	/// Skips the parent by name and flattens each point onto this object's z. The array has len-1
	/// slots because GetComponentsInChildren includes the parent itself; a parent with 4 children
	/// gives 5 transforms and 4 points, in hierarchy order.
	/// </summary>
	private Vector3[] Get_PassData1(GameObject _obj) {
		int count = 0;
		Transform[] temp = _obj.GetComponentsInChildren<Transform>();
		int len = temp.Length;
		Vector3 vTemp;

		Vector3[] tArr = new Vector3[len-1];

		foreach(Transform tran in temp) {
			if (tran.name != _obj.name) {
				vTemp = tran.position;
				vTemp.z = gameObject.transform.position.z;
				tArr[count] = vTemp;
				count += 1;
			}
		}
		return tArr;
	}

	/// <summary>
	/// Builds the clip name from a table indexed by [m_chr, state ordinal]; m_chr 0 gives
	/// "chr1_ready_1" for any state. An index outside the 8 rows or 3 columns throws
	/// IndexOutOfRangeException.
	/// </summary>
	private string Get_ReadyAniName(BAR_STATE State) {
		string[,] AniName = {
			{"1", "1", "1"},
			{"1", "1", "1"},
			{"1", "1", "1"},
			{"1", "1", "1"},
			{"1", "1", "1"},
			{"1", "2", "3"},
			{"1", "1", "2"},
			{"1", "1", "1"}
		};

		string _name = "chr"+(m_chr+1)+"_ready_"+AniName[m_chr, (int)State];

		return _name;
	}

	/// <summary>
	/// Steps not listed for a character do nothing. For the characters that tween at once, INIT
	/// recurses into MOVE1 within the same call.
	/// </summary>
	private void Set_ReadyState(READY_STATE _state) {
		ready_state = _state;

		switch(m_chr) {
		case (int)CHARACTER.CHR_001: // cat
			switch(ready_state) {
			case READY_STATE.INIT:
				// Bar and pet are pushed left during the intro. COMPLETE returns the bar to x 0
				// for every character but CHR_001, whose MOVE2 tween does that instead.
				Move_LocalPosX(BaseGame.barscript.transform, -450f);
				Move_LocalPosX(BaseGame.petMove.transform, -390f);
				Set_ShadowEnable(false, false);
				Set_CommonAction(ready_state);
				Set_ReadyState(READY_STATE.MOVE1);
				break;
			case READY_STATE.MOVE1:
				// Rotates from the 85 degree tilt set in Set_CommonAction(INIT) to -94 over 3 s.
				// With no oncompletetarget, iTween calls back on the rotated object, which is this
				// one.
				iTween.RotateTo(gameObject, iTween.Hash("z", -94, "time", 3.0f, "delay", 0, "easetype", iTween.EaseType.easeInQuad, "oncomplete","Complete_MoveRadyAni"));
				break;
			case READY_STATE.MOVE2:
				// This tween moves the bar's object, so oncompletetarget routes the callback back
				// here to reach COMPLETE.
				iTween.MoveTo(BaseGame.barscript.gameObject, iTween.Hash("x", 0, "time", 0.7f, "delay", 0, "islocal", true, "easetype", iTween.EaseType.spring, "oncomplete","Complete_MoveRadyAni", "oncompletetarget", gameObject));
				break;
			case READY_STATE.COMPLETE:
				Set_CommonAction(ready_state);
				break;
			}
			break;

		case (int)CHARACTER.CHR_002: // dog
			switch(ready_state) {
			case READY_STATE.INIT:
				Move_LocalPosX(BaseGame.barscript.transform, -450f);
				Move_LocalPosX(BaseGame.petMove.transform, -390f);

				Move_LocalPosXY(transform, 450f, -352f);
                Set_ShadowEnable(true, false);
                Set_CommonAction(ready_state);
                Set_ReadyState(READY_STATE.MOVE1);
                break;
			case READY_STATE.MOVE1:
				// Slides in linearly from x 450 to 0. During MOVE1, Update_MoveShadow keeps the
				// shadow's x on the sprite.
				iTween.MoveTo(gameObject, iTween.Hash("x", 0, "time", 3.0f, "delay", 0, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete","Complete_MoveRadyAni", "oncompletetarget", gameObject));
				break;
			case READY_STATE.COMPLETE:
				Set_CommonAction(ready_state);
                break;
			}
			break;
		case (int) CHARACTER.CHR_003:
		case (int) CHARACTER.CHR_004: // emily, alex
			float pos_y = 0;

			switch(ready_state) {
			// These two have no tween steps. When the IDLE clip started in INIT finishes, they go
			// straight to COMPLETE.
			case READY_STATE.INIT:
				Move_LocalPosX(BaseGame.barscript.transform, -450f);
				Move_LocalPosX(BaseGame.petMove.transform, -390f);

				if (m_chr == (int)CHARACTER.CHR_003) {
					Move_LocalPosXY(transform, -26.2f, -336f);
					Set_ShadowPos(0f, -417.67f+pos_y, ready_shadow.position.z);
				}
				else { // alex
					Move_LocalPosXY(transform, -5f, -296f);
					Set_ShadowPos(0f, -417.67f+pos_y, ready_shadow.position.z);
                }

				Set_ShadowEnable(true, false);
				Set_CommonAction(ready_state);
				break;

			case READY_STATE.COMPLETE:
				Set_CommonAction(ready_state);
				break;
			}
			break;

		case (int) CHARACTER.CHR_005: // monster
			switch(ready_state) {
			case READY_STATE.INIT:
				Move_LocalPosX(BaseGame.barscript.transform, -450f);
				Move_LocalPosX(BaseGame.petMove.transform, -390f);

				// Starting at the first path point means the MOVE1 path tween begins without a
				// jump.
				Move_LocalPosXY(transform, jump_path[0].x, jump_path[0].y);
				Set_CommonAction(ready_state);
				Set_ShadowEnable(false, true);
				
				Set_ReadyState(READY_STATE.MOVE1);
				break;

			case READY_STATE.MOVE1:
				iTween.MoveTo(gameObject, iTween.Hash("path", jump_path, "time", 2.5f, "delay", 0, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete","Complete_MoveRadyAni", "oncompletetarget", gameObject));
				break;
			case READY_STATE.COMPLETE:
				Set_CommonAction(ready_state);
				break;
			}
			break;

		case (int) CHARACTER.CHR_006: // gold
			switch(ready_state) {
			case READY_STATE.INIT:
				Move_LocalPosX(BaseGame.barscript.transform, -450f);
				Move_LocalPosX(BaseGame.petMove.transform, -390f);

				// Three poses at x -320, 320 and 55. Each one advances when the current clip
				// finishes in readyAni_CompleteDelegate.
				Move_LocalPosXY(transform, -320f, -422f);
				transform.localScale = new Vector3(0.8f, 0.8f, 1f);
				GetComponent<tk2dAnimatedSprite>().FlipX = true;
				Set_ShadowEnable(false, true);
                Set_CommonAction(ready_state);
                break;
			case READY_STATE.MOVE1:
				Move_LocalPosXY(transform, 320f, -422f);
				transform.localScale = new Vector3(1f, 1f, 1f);
				GetComponent<tk2dAnimatedSprite>().FlipX = true;
				Set_ShadowEnable(false, true);
				Set_CommonAction(ready_state);
				break;
			case READY_STATE.MOVE2:
				Move_LocalPosXY(transform, 55f, -422f);
				Set_ShadowEnable(false, true);
				Set_CommonAction(ready_state);
				break;

			case READY_STATE.COMPLETE:
				Set_CommonAction(ready_state);
				break;
			}
			break;

		case (int) CHARACTER.CHR_007: // shadow
			switch(ready_state) {
			case READY_STATE.INIT:
				Move_LocalPosX(BaseGame.barscript.transform, -450f);
				Move_LocalPosX(BaseGame.petMove.transform, -390f);

				Move_LocalPosXY(transform, 450f, -430f);
				Move_LocalPosXY(ready_shadow, 450f, ready_shadow.position.y);

				Set_ShadowEnable(true, false);
				Set_CommonAction(ready_state);
				break;

			case READY_STATE.MOVE1:
				// All three tweens call Complete_MoveRadyAni. Only the first call sees MOVE1 and
				// moves to ANI; the later calls find ANI and do nothing.
				iTween.MoveTo(ready_shadow.gameObject, iTween.Hash("x", 0, "time", 1.7f, "delay", 0, "islocal", true, "easetype", iTween.EaseType.spring, "oncomplete","Complete_MoveRadyAni", "oncompletetarget", gameObject));
				iTween.MoveTo(gameObject, iTween.Hash("x", -3, "time", 1.7f, "delay", 0, "islocal", true, "easetype", iTween.EaseType.spring, "oncomplete","Complete_MoveRadyAni", "oncompletetarget", gameObject));
				iTween.RotateFrom(gameObject, iTween.Hash("z", -30, "time", 1.7f, "delay", 0, "easetype", iTween.EaseType.spring, "oncomplete","Complete_MoveRadyAni"));
				break;
			case READY_STATE.ANI:
				Set_CommonAction(ready_state);
				break;

			case READY_STATE.COMPLETE:
				Set_CommonAction(ready_state);
				break;
			}
			break;

		case (int) CHARACTER.CHR_008: // alien
			switch(ready_state) {
			// Only INIT and COMPLETE exist here, so the finished IDLE clip ends the sequence.
			case READY_STATE.INIT:
				Move_LocalPosX(BaseGame.barscript.transform, -450f);
				Move_LocalPosX(BaseGame.petMove.transform, -390f);

				Move_LocalPosXY(transform, -1f, -422f);
				Set_ShadowPos(0f, -417.67f, ready_shadow.position.z);

				Set_CommonAction(ready_state);
				break;

			case READY_STATE.COMPLETE:
				Set_CommonAction(ready_state);
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Per-step actions shared by every character. INIT shows the sprite and readies the first
	/// ball; COMPLETE reverses both.
	/// </summary>
	private void Set_CommonAction(READY_STATE _state) {
			
		switch(_state) {
		case READY_STATE.INIT:
			if (m_chr == (int)CHARACTER.CHR_001) {
				transform.localRotation = Quaternion.Euler(0f, 0f, 85f);
			}
			else {
				transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			}

			bar_readyanim.Play(Get_ReadyAniName(BAR_STATE.IDLE));

			// Guards against an empty ball list. Only the first ball is reset.
			if (BaseGame.boardcontrol.ballList.Count > 0) {
				BaseGame.boardcontrol.ballList[0].Init_Ball(ShotType.READY, false);
			}
			
			gameObject.renderer.enabled = true;
			break;

		case READY_STATE.MOVE1:
			// This compares the raw index 5, so the LEFT and RIGHT clips play only for that
			// character.
			if (m_chr == 5) {
				bar_readyanim.Play(Get_ReadyAniName(BAR_STATE.LEFT));
			}
			break;
		case READY_STATE.MOVE2:
			if (m_chr == 5) {
				bar_readyanim.Play(Get_ReadyAniName(BAR_STATE.RIGHT));
			}
			break;
		case READY_STATE.ANI: // shadow
			if (m_chr == 6) {
				bar_readyanim.Play("chr7_ready_2");
			}
			break;

		case READY_STATE.COMPLETE:
			// Restores the bar and parks the sprite and shadow at x 450.
			if (m_chr != (int)CHARACTER.CHR_001) {
				Move_LocalPosX(BaseGame.barscript.transform, 0f);
				Move_LocalPosX(transform, 450f);
				Move_LocalPosX(ready_shadow, 450f);
			}

			bar_readyanim.Stop();

			if (BaseGame.boardcontrol.ballList.Count > 0) {
				BaseGame.boardcontrol.ballList[0].Init_Ball(ShotType.READY, true);
			}
			
			// The object is hidden rather than destroyed, so Init_Bar can replay the sequence.
			gameObject.renderer.enabled = false;
			break;
		}
	}

	/// <summary>
	/// Only x (or x and y) of the local position changes; the other axes keep their values.
	/// </summary>
	private void Move_LocalPosX(Transform _transform, float _posx) {
		Vector3 vPos = _transform.localPosition;
		vPos.x = _posx;
		_transform.localPosition = vPos;
	}
	private void Move_LocalPosXY(Transform _transform, float _posx, float _posy) {
		Vector3 vPos = _transform.localPosition;
		vPos.x = _posx;
		vPos.y = _posy;
		_transform.localPosition = vPos;
	}
	private void Move_LocalRotateZ(Transform _transform, float _roz) {
		Quaternion q = _transform.localRotation;
		q.z = _roz;
		_transform.localRotation = q;

		Debug.Log ("_transform.localRotation.x = "+_transform.localRotation.x);
		Debug.Log ("_transform.localRotation.y = "+_transform.localRotation.y);
		Debug.Log ("_transform.localRotation.z = "+_transform.localRotation.z);
	}

	/// <summary>
	/// iTween finds this handler by name through SendMessage, so renaming it would silence every
	/// oncomplete above.
	/// </summary>
	void Complete_MoveRadyAni() {
		switch(m_chr) {
		case (int)CHARACTER.CHR_001: // cat
			if (ready_state == READY_STATE.MOVE1) {
				Set_ReadyState(READY_STATE.MOVE2);
			}
			else if (ready_state == READY_STATE.MOVE2) {
				Set_ReadyState(READY_STATE.COMPLETE);
			}
			break;

		case (int)CHARACTER.CHR_002: // dog
			if (ready_state == READY_STATE.MOVE1) {
				Set_ReadyState(READY_STATE.COMPLETE);
			}
			break;

		case (int) CHARACTER.CHR_007: // shadow
			if (ready_state == READY_STATE.MOVE1) {
				Set_ReadyState(READY_STATE.ANI);
			}
			break;

		}
	}

	/// <summary>
	/// tk2d calls this when a clip ends. It advances the characters whose steps wait on animation
	/// rather than movement. clipId is ignored, so any finished clip counts.
	/// </summary>
	void readyAni_CompleteDelegate(tk2dAnimatedSprite sprite, int clipId) {
		
		switch(m_chr) {
		case (int)CHARACTER.CHR_003: // emily
		case (int)CHARACTER.CHR_004: // alex
			Set_ReadyState(READY_STATE.COMPLETE);
			break;

		case (int)CHARACTER.CHR_005: // monster
			Set_ReadyState(READY_STATE.COMPLETE);
			break;

		case (int)CHARACTER.CHR_006: // gold
			if (ready_state == READY_STATE.INIT) {
				Set_ReadyState(READY_STATE.MOVE1);
			}
			else if (ready_state == READY_STATE.MOVE1) {
				Set_ReadyState(READY_STATE.MOVE2);
			}
			else if (ready_state == READY_STATE.MOVE2) {
				Set_ReadyState(READY_STATE.COMPLETE);
			}
			break;

		case (int)CHARACTER.CHR_007: // shadow
			if (ready_state == READY_STATE.INIT) {
				Set_ReadyState(READY_STATE.MOVE1);
			}
			else if (ready_state == READY_STATE.ANI) {
				Set_ReadyState(READY_STATE.COMPLETE);
			}
			break;

		case (int)CHARACTER.CHR_008: // alien
			Set_ReadyState(READY_STATE.COMPLETE);
			break;
		}
	}

	void readyAni_EventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum) {
		
		// A frame tagged "shadow" switches to the big shadow mid-animation.
		switch(frame.eventInfo) {
		case "shadow":
			Set_ShadowEnable(true, false);
			break;
		}
	}

	/// <summary>
	/// Copies the sprite's world x while keeping the shadow's own y and z.
	/// </summary>
	void Update_MoveShadow() {
		if (m_chr == (int)CHARACTER.CHR_002 || m_chr == (int)CHARACTER.CHR_005) {
			if (ready_state == READY_STATE.MOVE1) {
				Set_ShadowPos(transform.position.x, ready_shadow.position.y, ready_shadow.position.z);
			}
		}
	}

	private void Set_ShadowPos(float _x, float _y, float _z) {
		ready_shadow.position = new Vector3(_x, _y, _z);
	}

	/// <summary>
	/// Sets exactly the given combination; false for both hides both shadows.
	/// </summary>
	private void Set_ShadowEnable(bool _isbig, bool _issmall) {
		ready_shadow_big.enabled = _isbig;
		ready_shadow_small.enabled = _issmall;
	}
}
