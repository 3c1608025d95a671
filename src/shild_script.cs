/*
 * Drives a shield power-up shown as a worm sprite. init returns the worm to its rest position,
 * disables the collider and starts a walking loop, or deactivates the worm when BaseGame.useShild
 * is false. initShild plays a jump, tweens the worm to y −325 and starts the countdown. The
 * tween's completion plays the shield clip, whose end enables the collider and sets
 * BaseGame.inShildTime. Update counts the timer down only in the GAME state, updates the seconds
 * label, blinks the worm in the last 3 seconds, and calls init at zero unless bFirstStage is set.
 */
using UnityEngine;

public class shild_script : MonoBehaviour {

	private float timer = 0;
	public GameObject back;

	tk2dAnimatedSprite worm;

	private bool bFirstStage = false;
	private bool bPlayShield = false;
	private int RemainTime = 0;
	
	private int vec = 1;
	private tk2dTextMesh mRemainTime;

	// Use this for initialization
	void Start () {
		worm = GameObject.Find("worm_ani").GetComponent<tk2dAnimatedSprite>();
		this.collider.enabled = false;
		back.SetActive(false);
		// The worm starts fully transparent.
		worm.color = new Color(1,1,1,0);
		mRemainTime = GameObject.Find("shieldRemainTime").GetComponent<tk2dTextMesh>();
		mRemainTime.renderer.enabled = false;
		mRemainTime.text = string.Empty;
		mRemainTime.renderer.enabled = true;
		mRemainTime.Commit();
	}
	
	// Update is called once per frame
	void Update () {

		// The countdown freezes whenever the game is outside the GAME state.
		if(BaseGame.game_state != GAME_STATE.GAME) return;

		if(bPlayShield) {
			timer -= Time.deltaTime;
			// The label shows the old value before RemainTime updates. At 10 → 9.98, (int) gives
			// 9, "10" is shown, then RemainTime becomes 9, so the display lags one second.
			if(RemainTime != (int)(timer)){
				mRemainTime.text = string.Empty+RemainTime;
				mRemainTime.renderer.enabled = true;
				mRemainTime.Commit();
				RemainTime = (int)(timer);
			}
			// While bFirstStage is set the timer still falls, but there is no blink and init never
			// runs.
			if(!bFirstStage){
				if(timer <= 0){
					back.SetActive(false);
					worm.color = new Color(1,1,1,1);
					init();
				}else if(timer < 0.3f){
					worm.color = new Color(1,0.5f,0.5f,1);
				}else if(timer < 0.6f){
					worm.color = new Color(1,1,1,1);
				}else if(timer < 0.9f){
					worm.color = new Color(1,0.5f,0.5f,1);
				}else if(timer < 1.2f){
					worm.color = new Color(1,1,1,1);
				}else if(timer < 1.5f){
					worm.color = new Color(1,0.5f,0.5f,1);
				}else if(timer < 1.8f){
					worm.color = new Color(1,1,1,1);
				}else if(timer < 2.1f){
					worm.color = new Color(1,0.5f,0.5f,1);
				}else if(timer < 2.4f){
					worm.color = new Color(1,1,1,1);
				}else if(timer < 2.7f){
					worm.color = new Color(1,0.5f,0.5f,1);
				}else{
					worm.color = new Color(1,1,1,1);
				}
			}
		}
	}

	void init() {

		mRemainTime.renderer.enabled = false;

		bPlayShield = false;
		BaseGame.inShildTime = false;
		worm.transform.localPosition = new Vector3 (0, -1.771769f, 0);
		worm.color = new Color(1,1,1,1);
		this.collider.enabled = false;

		worm.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate (wormAni_CompleteDelegate);
		// With the shield unused, the worm object is deactivated and the walk never starts.
		if(!BaseGame.useShild){
			GameObject go = GameObject.Find("worm_ani");
			go.SetActive(false);
			return;
		}
		worm.Play("worm_move");

	}

	void initShild() {
		worm.Play("worm_jump");
		float yPos = 0;
		// All three screen-size branches give the same y.
		if(BaseGame.screenSize > 16){
			yPos = -325;
		}
		else if(BaseGame.screenSize == 16){
			yPos = -325;
		}else{
			yPos = -325;
		}
		iTween.MoveTo (GameObject.Find ("worm_ani"), iTween.Hash ("position", new Vector3 (0, yPos, 0), "time", 0.3f, "oncomplete", "Complete_WormMove", "oncompletetarget", this.gameObject));


		int time = 10;
		// Character 6 with pet 17 gets 14 seconds instead of 10.
		if(BaseGame.GetSelect_chr() == 6 && BaseGame.GetSelect_pet() == 17){
			time += 4;
		}
		// setTime only raises the timer. If RemainTime is already 12 and t is 10, nothing changes,
		// but the shield is still marked as playing.
		setTime(time);

		bPlayShield = true;

	}

	void resetShild() {
		timer = 0;
		this.collider.enabled = false;
		init ();
	}

	
	void Complete_WormMove() {
		BaseGame.sound.Play_MultySound (CM_SOUND.SFX_INCHWORM);
		// shild_init runs when the worm_shild clip completes.
		worm.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate (shild_init);
		worm.Play ("worm_shild");
	}

	void initAni(){

	}

	/// <summary>
	/// Each finished walk clip moves the worm 0.062 left while vec is 1, or right otherwise, and
	/// reverses at the bounds. From x 0 moving left, the fifth step reaches −0.31, which is below
	/// −0.28, so vec becomes −1 and the sprite flips.
	/// </summary>
	private void wormAni_CompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
	{
		if(vec == 1){
			worm.transform.localPosition = new Vector3(worm.transform.localPosition.x - 0.062f, worm.transform.localPosition.y, worm.transform.localPosition.z);
		}else{
			worm.transform.localPosition = new Vector3(worm.transform.localPosition.x + 0.062f, worm.transform.localPosition.y, worm.transform.localPosition.z);
		}
		worm.Play("worm_move");
		worm.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate (wormAni_CompleteDelegate);

		if(worm.transform.localPosition.x < -0.28){
			vec = -1;
			worm.transform.localScale = new Vector3(-1,1,1);
		}
		if(worm.transform.localPosition.x > 0.35){
			vec = 1;
			worm.transform.localScale = new Vector3(1,1,1);
		}
	}

	void shild_init(tk2dAnimatedSprite sprite, int clipId) {
		BaseGame.inShildTime = true;

		this.collider.enabled = true;
		worm.color = new Color(1,1,1,1);
	}

	void setTime(int t){
		if(RemainTime < t){
			timer = t;
			RemainTime = t;
		}
	}

	/// <summary>
	/// Whenever this is called while bFirstStage is already set, the timer is raised to at least 3,
	/// so the full blink phase can play.
	/// </summary>
	void SetFirstStage(bool b){
		if(bFirstStage){
			if(timer < 3) {
				timer = 3;
			}
		}
		bFirstStage = b;
	}


}
