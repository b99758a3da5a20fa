/*
 * Latches the first collider with one of Tags to enter the trigger. When NotFireOnGameOver is set,
 * entries during game over are ignored. Process succeeds while latched, and Once clears the latch
 * after one success.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class IfTriggerWith : Action {
	public List<string> Tags;
	public bool Once;
	public bool NotFireOnGameOver;
	private Collider _collide;
		
	public override ActionResult Process() {
		if(_collide != null) {
			if(Once) {
				_collide = null;
			}
			return ActionResult.Success;
		}
		return ActionResult.Fail;
	}

	void OnTriggerEnter(Collider collider){
		if(NotFireOnGameOver && Game.IsGameOver()) {
			return;
		}
		if(_collide != null) {
			return;
		}
		foreach(var tag in Tags) {
			if(collider.gameObject.tag == tag) {
				_collide = collider;
				break;
			}
		}
	}
}
