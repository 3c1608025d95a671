/*
 * Plays tk2d animated sprite effects cloned from one prefab. Finished sprites are not destroyed:
 * they are moved to BoardControl.endPosition and reused. Start stores this component in
 * BaseGame.effectsprite so other code can call it. The laser effect and the three bomb effects
 * each get one sprite, created on first use. Block effects come from a pool of 100 sprites built
 * on the first Set_Effect call and used in rotation. When a clip ends, the shared completion
 * handler moves its sprite off to endPosition.
 */
using UnityEngine;
using System.Collections.Generic;

public class effect_sprite : MonoBehaviour {
	
	/// <summary>
	/// Every effect is cloned from this prefab, so it must carry a tk2dAnimatedSprite component.
	/// </summary>
	public GameObject Effect_Prefabs;

	// Block Effect
	private int blockeffect_index;
	private int blockeffect_Maxindex;
	/// <summary>
	/// Null until the first Set_Effect call, which fills it with blockeffect_Maxindex sprites.
	/// </summary>
	private List<tk2dAnimatedSprite> blockeffectEmptyList;

	// Pet Effect
	private tk2dAnimatedSprite bombeffect;
	private tk2dAnimatedSprite bombeffect1;
	private tk2dAnimatedSprite bombeffect2;
	private tk2dAnimatedSprite lasereffect;

	// Use this for initialization
	void Start () {
		BaseGame.effectsprite = GetComponent<effect_sprite>();
	}

	// Effect ...pet ...laser
	public void Set_LaserEffect(Vector3 _pos){
		// Created once and then reused, so a second laser call before the first clip ends restarts
		// the same sprite at the new position.
		if(lasereffect == null){
			GameObject eff = (GameObject)Instantiate(Effect_Prefabs);
			eff.transform.parent = this.gameObject.transform;
			lasereffect = eff.GetComponent<tk2dAnimatedSprite>();
		}
		// Raised 60 units and moved 0.1 lower on z; for example, (10, 20, 5) becomes (10, 80,
		// 4.9).
		lasereffect.transform.position = new Vector3(_pos.x, _pos.y + 60f, _pos.z - 0.1f);
		lasereffect.Play("effect_pet1");
		// Reassigned on every play because the completion handler clears it.
		lasereffect.animationCompleteDelegate = EffectAni_CompleteDelegate;
	}

	// Effect ...pet ...Bomb
	public void Set_BombEffect(Vector3 _pos){
		if(bombeffect == null){
			GameObject eff = (GameObject)Instantiate(Effect_Prefabs);
			eff.transform.parent = this.gameObject.transform;
			bombeffect = eff.GetComponent<tk2dAnimatedSprite>();
		}
		bombeffect.transform.position = new Vector3(_pos.x, _pos.y, _pos.z);
		bombeffect.Play("effect_pet3");
		bombeffect.animationCompleteDelegate = EffectAni_CompleteDelegate;
	}

	/// <summary>
	/// Same as Set_BombEffect but with its own sprite, so up to three bomb clips can play at once.
	/// </summary>
	public void Set_BombEffect1(Vector3 _pos){
		if(bombeffect1 == null){
			GameObject eff = (GameObject)Instantiate(Effect_Prefabs);
			eff.transform.parent = this.gameObject.transform;
			bombeffect1 = eff.GetComponent<tk2dAnimatedSprite>();
		}
		bombeffect1.transform.position = new Vector3(_pos.x, _pos.y, _pos.z);
		bombeffect1.Play("effect_pet3");
		bombeffect1.animationCompleteDelegate = EffectAni_CompleteDelegate;
	}

	public void Set_BombEffect2(Vector3 _pos){
		if(bombeffect2 == null){
			GameObject eff = (GameObject)Instantiate(Effect_Prefabs);
			eff.transform.parent = this.gameObject.transform;
			bombeffect2 = eff.GetComponent<tk2dAnimatedSprite>();
		}
		bombeffect2.transform.position = new Vector3(_pos.x, _pos.y, _pos.z);
		bombeffect2.Play("effect_pet3");
		bombeffect2.animationCompleteDelegate = EffectAni_CompleteDelegate;
	}

	/// <summary>
	/// The index must equal the list count before Add, so the new sprite lands at _index; the
	/// sequential loop in Set_Effect keeps this true.
	/// </summary>
	private void Instantiate_Effect(int _index){
		GameObject eff = (GameObject)Instantiate(Effect_Prefabs);
		blockeffectEmptyList.Add(eff.GetComponent<tk2dAnimatedSprite>());
		blockeffectEmptyList[_index].transform.parent = this.gameObject.transform;
	}

	/// <summary>
	/// With _isview false, every pooled sprite is moved to endPosition without stopping its
	/// animation.
	/// </summary>
	public void Set_Effect(bool _isview, Vector3 _pos, EFFECT_BLOCK _effecttype){
		// 게임 블록 이펙트 생성
		if(blockeffectEmptyList == null){
			blockeffectEmptyList = new List<tk2dAnimatedSprite>();
			blockeffect_index = 0;
			// The pool holds 100 slots. After slot 99 the index wraps to 0, so more than 100
			// effects in flight reuse sprites that may still be playing.
			blockeffect_Maxindex = 100;
			
			blockeffectEmptyList.Clear();
			for(int i = 0; i < blockeffect_Maxindex; i++){
				Instantiate_Effect(i);
			}
		}
		if(_isview){
			if(_effecttype == EFFECT_BLOCK.GUNE){
				// GUNE and BONUS both play the gune clip 30 units higher than the given position.
				_pos = new Vector3(_pos.x, _pos.y + 30f, _pos.z);
				View_Effect(blockeffect_index, _pos, "effect_block_gune");
			}else if(_effecttype == EFFECT_BLOCK.LAGER){
				View_Effect(blockeffect_index, _pos, "effect_block_laser");
			}else if(_effecttype == EFFECT_BLOCK.NORMAL){
				View_Effect(blockeffect_index, _pos, "effect_block");
			}else if(_effecttype == EFFECT_BLOCK.BONUS){
				_pos = new Vector3(_pos.x, _pos.y + 30f, _pos.z);
				View_Effect(blockeffect_index, _pos, "effect_block_gune");
			}
			// The index advances even if no branch matched, and that slot is then left untouched.
			blockeffect_index++;
			if(blockeffect_index > blockeffect_Maxindex - 1){
				blockeffect_index = 0;
			}
		}else{
			for(int i = 0; i < blockeffectEmptyList.Count; i++){
				blockeffectEmptyList[i].transform.position = BoardControl.endPosition;
			}
		}
	}

	private void View_Effect(int _index, Vector3 _pos, string _playname){
		blockeffectEmptyList[_index].transform.position = new Vector3(_pos.x, _pos.y, _pos.z);
		blockeffectEmptyList[_index].Play(_playname);
		blockeffectEmptyList[_index].animationCompleteDelegate = EffectAni_CompleteDelegate;
	}
	
	/// <summary>
	/// Clears its own hookup first, so a parked sprite is handled only once until it is played
	/// again.
	/// </summary>
	private void EffectAni_CompleteDelegate(tk2dAnimatedSprite sprite, int clipId) {
		sprite.animationCompleteDelegate = null;
		sprite.transform.position = BoardControl.endPosition;
	}
}
