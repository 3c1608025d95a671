/*
 * Runs the showtime gauge. showtimeProgressStart fills the slider and shows the progress bar.
 * Update drains the fill while the game runs unpaused, with no bonus effect or event and the
 * renderer on. When the fill hits 0, the bar is hidden and the static mover_pet sprite is shown
 * again. While the bar is active and the pet is 17, the static pet is swapped for its animation
 * clip.
 */
using UnityEngine;

public class showtimebtn_script : MonoBehaviour {

	public UISprite showtime_slider;
	public GameObject progressbar;
	
	private int m_pet = 0;
	private tk2dAnimatedSprite ani_pet;
	
	private float bar_showtime_count = 1f;
	private float bar_showtime_Mincount = 25f;
	private float bar_showtime_Maxcount = 50f;
	
	// Use this for initialization
	void Start () {
		if(showtime_slider == null){
			showtime_slider = GetComponent<UISprite>(); 
		}
		showtime_slider.fillAmount = 0f;
		progressbar.SetActive(false);
		
		m_pet = BaseGame.GetSelect_pet();
		if(ani_pet == null){
			ani_pet = GameObject.Find("mover_pet").transform.Find("moverpet_animation").gameObject.GetComponent<tk2dAnimatedSprite>();	
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		if(BaseGame.game_state != GAME_STATE.GAME || BaseGame.isPause) return;

		if(BaseGame.boardcontrol.isBonusEffect) return;
		if(BaseGame.boardcontrol.bisBonusEvent) return;
		if(!gameObject.renderer.enabled) return;
		
		bar_showtime_count += Time.deltaTime;
		// Fill is 1 − elapsed/max; with a max of 50, 12.5 s gives 0.75. The empty branch runs only
		// when fillAmount reads exactly 0.
		showtime_slider.fillAmount = 1 - (bar_showtime_count/bar_showtime_Maxcount);
		if(showtime_slider.fillAmount == 0){
			progressbar.SetActive(false);
			if(m_pet == 17) {
				ani_pet.Stop();
				ani_pet.renderer.enabled = false;
			}
			GameObject pet = GameObject.Find("mover_pet");
			pet.renderer.enabled = true;
		}else{
			if(progressbar.activeSelf){
				StartPetAni();
			}
		}
	}

	/// <summary>
	/// Disabling the gauge always hides the bar.
	/// </summary>
	void OnDisable() {
		progressbar.SetActive(false);
	}

	// 능력 스타뜨
	public void showtimeProgressStart(){
		if(m_pet == 17) {
			// Each start cuts pet 17's stat from the full 50 seconds.
			bar_showtime_Maxcount = 50f - DataManager.instance.Get_PetStat(m_pet, SaveLoad.instance.pet_level[m_pet]);
			if(BaseGame.GetSelect_chr() == 2){
				// Character 2 cuts a further 20%; a pet stat of 10 gives 40, then 32 seconds.
				bar_showtime_Maxcount -= bar_showtime_Maxcount * 20 / 100;
			}
		}
		showtime_slider.fillAmount = 1f;
		bar_showtime_count = 0f;
		progressbar.SetActive(true);

	}
	
	void StartPetAni(){
		if(m_pet != 17) return;
		GameObject pet = GameObject.Find("mover_pet");
		if(!pet.renderer.enabled) return;

		pet.renderer.enabled = false;
		if(ani_pet == null){
			ani_pet = GameObject.Find("mover_pet").transform.Find("moverpet_animation").gameObject.GetComponent<tk2dAnimatedSprite>();	
		}
		// The return keeps the clip from restarting every frame, but the static pet is hidden
		// first.
		if(ani_pet.IsPlaying("pet_18_ani")) return;
		ani_pet.Play("pet_18_ani");
		ani_pet.renderer.enabled = true;
		ani_pet.transform.localPosition = new Vector3(5,0,ani_pet.transform.localPosition.z);
	}

	/// <summary>
	/// Show(true) does nothing; only hiding has an effect.
	/// </summary>
	public void Show(bool flag){
		if(!flag){
			progressbar.SetActive(flag);
		}
	}
}
