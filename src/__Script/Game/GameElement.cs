/*
 * Component base that ties per-frame work to an optional CKGame. With no game it always runs
 * DoUpdate and DoFixedUpdate. Otherwise it runs them while Gaming, and runs the WhenStop variants
 * in every other status, including UnStart and Over.
 */
using UnityEngine;

public class GameElement : MonoBehaviour {

	public CKGame game;

	public bool isStop{get{ if (game != null) { return game.isStop; } return false;}}
	public bool isGaming{get{ if (game != null) { return game.isGaming; } return true;}}

	protected virtual void DoUpdate(){}
	protected virtual void DoUpdateWhenStop(){}
	protected virtual void  DoFixedUpdate(){}
	protected virtual void  DoFixedUpdateWhenStop(){}

	// Update is called once per frame
	void Update () {
		if (game == null) {
			DoUpdate ();
		} else {
			if (isGaming) {
				DoUpdate ();
			} else {
				DoUpdateWhenStop();
			}
		}
	}

	void FixedUpdate(){
		if (game == null) {
			DoFixedUpdate ();
		} else {
			if (isGaming) {
				DoFixedUpdate ();
			} else {
				DoFixedUpdateWhenStop();
			}
		}
	}
}
