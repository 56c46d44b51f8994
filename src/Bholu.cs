/*
 * Bholu shadows Kalia instead of wandering. Each frame it copies Kalia's position and rotation,
 * sets walking and running animator flags from Kalia's state, clamps the copy to the area while
 * Kalia is touched, and places itself 3.5 units toward -x. Kalia is found by name and cached once
 * found.
 */
using UnityEngine;

public class Bholu : BaseCharacter {

	
	private enum BholuState {
		WAIT,
		WALK,
		RUN
	}
	
	private string WALKING_STATE = "Andando";
	private string RUNNING_STATE = "Correndo";

	private Kalia kalia;
	void Start () {
		Inicia();
	}
	
	
	
	void Update () {

		setKeyBindings();

		// The lookup repeats until Kalia is found; until then Bholu stays where it is.
		if (null == kalia) {
			GameObject k = Util.GetGameObject("Kalia");
			if(null != k){
				kalia = k.GetComponent<Kalia>();
			}
		}
		if (null == kalia) {
			return;
		}

		// Copying the rotation too keeps Bholu facing Kalia's way every frame.
		transform.position = kalia.transform.position;
		transform.localRotation = kalia.transform.localRotation;
		switch (kalia.State) {
			case Kalia.KaliaState.WAIT: {
					anim.SetBool(WALKING_STATE , false);
					anim.SetBool(RUNNING_STATE, false);
					break;
				}
			case Kalia.KaliaState.WALK: {
					anim.SetBool(WALKING_STATE, true);
					anim.SetBool(RUNNING_STATE, false);
					break;
				}
			// Fleeing, running and returning all share the running animation.
			case Kalia.KaliaState.FLEE:
			case Kalia.KaliaState.RUN:
			case Kalia.KaliaState.RETURN: {
					anim.SetBool(WALKING_STATE , false);
					anim.SetBool(RUNNING_STATE, true);
					break;
				}
		}
		Vector3 nPos = transform.position;

		// The touch test is on Kalia, not Bholu, since Bholu only follows Kalia.
		if (Touch.IsTouchObject(kalia.gameObject)) {

			if (nPos.x > 	moveAreaMax.x) {
				nPos.x = moveAreaMax.x;
			}
			if (nPos.x < moveAreaMin.x) {
				nPos.x = moveAreaMin.x;
			}
			if (nPos.z > moveAreaMax.z) {
				nPos.z = moveAreaMax.z;
			}
			if (nPos.z < 	moveAreaMin.z) {
				nPos.z = moveAreaMin.z;
			}
			this.gameObject.transform.position = nPos;
		}


		// The offset comes after clamping, so Bholu can sit up to 3.5 past moveAreaMin.x; a
		// clamped x of -5 with radius 5 gives -8.5.
		transform.position = nPos -  new Vector3(3.5f, 0, 0);
	}
	
	void setKeyBindings(){
	}
	
	void changeState(BholuState nextState){
	}
	
	protected override void playAnim(string animName){
		// Plays the named state on the "Base Layer" layer, e.g. "wait" becomes "Base Layer.wait".
		anim.Play("Base Layer."+animName);
	}
	
	public void WaitAnimationEnded() {
		changeState(BholuState.WALK);
	}
	
	public void CiscaAnimationEnded() {
		changeState(BholuState.WAIT);
	}
	
	public void PuloAnimationEnded() {
		changeState(BholuState.WAIT);
		playAnim("wait");
	}

	public override void OnReceiveMessage (GameObject sender, string message, float[] param){

	}
}
