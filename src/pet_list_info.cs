/*
 * Draws one pet's card: image, grade, skill icon, localized name, level with a slider, current and
 * next skill values, and a select or in-use button. Update watches the type, the saved level and
 * the selected pet, and redraws through SetInfo when one of them changes. Selecting a pet and
 * levelling up are passed on to other scene objects.
 */
using UnityEngine;

public class pet_list_info : MonoBehaviour {

	/// <summary>
	/// The last type drawn; Update redraws when m_type no longer matches it.
	/// </summary>
	public SHOP_PET m_pretype = SHOP_PET.MAX;
	public SHOP_PET m_type = SHOP_PET.MAX;

	public UISprite m_background;
	public UISprite m_pet;
	public UISprite m_petgrade; //Grade표시(S,S sss,SS);
	public UISprite m_petskill_icon; //펫 기술 아이콘
	public UILabel m_level;
	
	public UILabel m_Cur_skillValue;
	public UILabel m_Next_skillValue; //펫 기술.다음레벨
	public UISprite m_levelslider;

	public UISprite m_petName; //다국어
	public GameObject nextSkill; //  10레벨이면 보여주지 않기
	public GameObject btn_Selected; 
	public GameObject btn_Used; 

	public UISprite m_LabelSelected; 
	public UISprite m_LabelUsed; 

	public UISprite _skillicon;

	private int prelevel;
	/// <summary>
	/// The last selectpet value drawn; it starts at -1.
	/// </summary>
	private int preselected_index = -1;

	void Start () {
	
	}

	void Update () {
		// Because the checks form an else-if chain, at most one change is handled per frame; the
		// others are caught on later frames.
		if (m_pretype != m_type) {
			m_pretype = m_type;
			SetInfo();
		} else if (prelevel != SaveLoad.instance.pet_level[(int)m_type])
		{
			prelevel = SaveLoad.instance.pet_level[(int)m_type];
			SetInfo();
		}
		else if (preselected_index != SaveLoad.instance.selectpet)
		{
			preselected_index = SaveLoad.instance.selectpet;
			SetInfo();
		}
	}

	public void SetInfo(SHOP_PET pettype)
	{
		m_type = pettype;

		// level 은 UPDATE에서 PRELEVEL로 값 변경 체크로 함
		prelevel = SaveLoad.instance.pet_level[(int)m_type];

		SetInfo ();
	}

	public void SetInfo()
	{
		m_level.text = prelevel.ToString(); //레벨
		// The slider fills a tenth per level, e.g. level 4 gives 0.4 and level 10 fills it.
		m_levelslider.fillAmount = 0.1f * prelevel;  //스킬 레벨 slider
		// Levels above 9 hide the next-skill values.
		if(prelevel > 9) //10레벨 최대 레벨이면 다음 레벨  없애기
		{
			nextSkill.SetActive(false); 
		}
		else nextSkill.SetActive(true);

		//펫 이미지 설정
		m_pet.spriteName = "pet_" + ((int)m_type+1);
		m_pet.MakePixelPerfect();
		
		//펫 레어 리밋 설정 (S, SS, SSS)
		m_petgrade.spriteName = "grade_sm_" + DataManager.instance.Get_Pet_grade(((int)m_type));
		m_petgrade.MakePixelPerfect();

		//펫 스킬 아이콘
		m_petskill_icon.spriteName = "txt_pet_mainskill_" + ((int)m_type+1) + "_kr";
		m_petskill_icon.MakePixelPerfect();

		//펫 이름 (다국어)
		m_petName.spriteName = "txt_pet_" + ((int)m_type+1) + "_" + SaveLoad.instance.Get_LangName ();
		// If the atlas has no name sprite for the current language, the English one is used.
		UIAtlas.Sprite checksp = m_petName.atlas.GetSprite(m_petName.spriteName);
		if(checksp==null) {
			m_petName.spriteName = "txt_pet_" + ((int)m_type+1) + "_en";
		}
		m_petName.MakePixelPerfect();

		// set text
		float curVal = DataManager.instance.Get_PetStat ((int)m_type, prelevel);
		float nextVal = DataManager.instance.Get_PetStat ((int)m_type, prelevel+1);
		// For PET_MAGNET, the shown values are the level itself and level+1 instead of the stat
		// lookups.
		if((int)m_type == (int)SHOP_PET.PET_MAGNET) {
			curVal = prelevel;
			nextVal = curVal +1;
		}
		_skillicon.spriteName = DataManager.instance.Get_petSkillicon ((int)m_type);
		_skillicon.MakePixelPerfect();

		m_Cur_skillValue.text = curVal.ToString();
		m_Next_skillValue.text = nextVal.ToString ();

		//펫 사용 설정 버튼 셋팅
		if((int)m_type == SaveLoad.instance.selectpet)
		{
			btn_Selected.SetActive(false);
			btn_Used.SetActive(true);
			checksp = m_LabelUsed.atlas.GetSprite("but_text_use_" + SaveLoad.instance.Get_LangName());
			if(checksp==null) {
				m_LabelUsed.spriteName = "but_text_use_en";
			}
			else {
				m_LabelUsed.spriteName = "but_text_use_" + SaveLoad.instance.Get_LangName();
			}
			m_LabelUsed.MakePixelPerfect();
		}
		else
		{
			btn_Selected.SetActive(true);
			btn_Used.SetActive(false);
			checksp = m_LabelSelected.atlas.GetSprite("but_txt_select_" + SaveLoad.instance.Get_LangName());
			if(checksp==null) {
				m_LabelSelected.spriteName = "but_txt_select_en";
			}
			else {
				m_LabelSelected.spriteName = "but_txt_select_" + SaveLoad.instance.Get_LangName();
			}
			m_LabelSelected.MakePixelPerfect();
		}

		// Recorded so Update does not redraw again for the same selection.
		preselected_index = SaveLoad.instance.selectpet;
	}

	void ItemBoxClick()
	{

	}

	void DetailbtnClick(GameObject btn)
	{

	}

	// 펫 등록
	void SelectbtnClick(GameObject btn)
	{
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_ITEMSELECT);
		// The GAME_PET_PANEL object handles the selection through SendMessage before SetInfo
		// redraws with the current selectpet.
		GameObject.FindGameObjectWithTag ("GAME_PET_PANEL").SendMessage ("Set_SelectPet", ((int)m_type));
		SetInfo ();
	}

	void levelbtnClick(GameObject btn)
	{
		BaseGame.sound.Play_OneShot (CM_SOUND.SOUND_SELECT);
		// Opens the level-up panel, found by name, for this pet's index.
		GameObject.Find ("40_pet_levelup").GetComponent<Pet_Detail_Info> ().Show ((int)m_type);
	}

}
