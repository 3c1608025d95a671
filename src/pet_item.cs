/*
 * Displays one pet slot: its localized name, its grade, and a sprite that stays greyed out and
 * unclickable until SaveLoad.pet_buy marks the pet as bought. Update compares pet_buy with the
 * cached buyindex every frame and redraws when they differ. _index is 1-based, so the arrays are
 * read at _index-1.
 */
using UnityEngine;

public class pet_item : MonoBehaviour 
{
	public int _index;
	public UISprite _nameTxtSpr; 
	public UISprite _PetSpr; 
	public UISprite _PetGrade; 

	int buyindex;

	void Start () 
	{	
		MakeName();
		MakeSkill();
		MakePet();
	}
	
	void Update () 
	{		
		if(buyindex != SaveLoad.instance.pet_buy[_index-1])
			MakePet();
	}
	
	void MakeName()
	{
		if(_nameTxtSpr != null)
		{
			_nameTxtSpr.spriteName = "txt_pet_"+_index+"_"+SaveLoad.instance.Get_LangName();
			
			UIAtlas.Sprite sp = _nameTxtSpr.atlas.GetSprite(_nameTxtSpr.spriteName);
			if(sp == null)
				_nameTxtSpr.spriteName = "txt_pet_"+_index+"_en";
			
			_nameTxtSpr.MakePixelPerfect();
			_nameTxtSpr.transform.localPosition = new Vector3(0,-70,0);
		}
		
		if(_PetGrade != null)
		{
			_PetGrade.spriteName = "grade_sm_"+DataManager.instance.Get_Pet_grade(_index-1);
			_PetGrade.MakePixelPerfect();
		}
	}
	
	void MakePet()
	{
		if(_PetSpr != null)
		{			
			_PetSpr.spriteName = "pet_"+_index;
			_PetSpr.MakePixelPerfect();
			
			// A pet_buy value of 0 means not bought. The sprite is shown 30% grey at half alpha,
			// with its TweenPosition and BoxCollider turned off.
			if(SaveLoad.instance.pet_buy[_index-1]==0)
			{
				_PetSpr.color = new Color(0.3f,0.3f,0.3f,0.5f);
				_PetSpr.GetComponent<TweenPosition>().enabled = false;
				_PetSpr.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				_PetSpr.color = new Color(1,1,1,1);
				_PetSpr.GetComponent<TweenPosition>().enabled = true;
				_PetSpr.GetComponent<BoxCollider>().enabled = true;
			}
			
			buyindex = SaveLoad.instance.pet_buy[_index-1];
		}
	}	

	void MakeSkill()
	{
	}	
		
	void click()
	{
		// Opens the detail panel with the 0-based pet index.
		GameObject.Find("40_pet_levelup").GetComponent<Pet_Detail_Info>().Show(_index-1);
	}
}
