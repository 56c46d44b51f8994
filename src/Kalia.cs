/*
 * Runs a character through a state machine in which WAIT, WALK, FLEE, RUN and RETURN each move it
 * differently every frame. OnReceiveMessage, the idle-animation event and collisions switch states
 * through changeState, which also sets the animator bools and restarts the timer for the timed
 * states. A chase hit makes it flee from the Chhota component for RunTime seconds and then return
 * to awakePos. A walk hit sends it running to a given point.
 */
using UnityEngine;

public class Kalia: BaseCharacter
{
	public enum KaliaState
	{
		WAIT,
		WALK,
		FLEE,
		RUN,
		RETURN
	}
	
	private const string CHHOTA_BHEEM = "ChhotaBheem";
	/// <summary>
	/// Distance moved per frame in FLEE, RUN and RETURN; it is not scaled by Time.deltaTime, so the
	/// speed follows the frame rate.
	/// </summary>
	private const float RUN_SPEED = 0.25f;
	
	private Chhota chhota;
	
	private KaliaState state = KaliaState.WAIT;
	private Vector3 runPoint;
	
	private string WALKING_STATE = "Andando";
	private string RUNNING_STATE = "Correndo";
	
	public KaliaState State {
		get {
			return state;
		}
	}
	
	void Start () {
		Util.SetGameObject(this.gameObject, "Kalia");
		Inicia();
		particleSystem.Emit(0);
	}

	void Update () {
		setKeyBindings();
		
		// States advance only while the object is on layer 0.
		if (this.gameObject.layer == 0) {
			Vector3 MAX_VISION = new Vector3(MoveRadius, 0, MoveRadius);
			float elapsedTime = (Time.time - startTime);
			float distance = 0;

			TouchMovement();
			switch(state){
			case KaliaState.WAIT:
				Wait(MAX_VISION);
				break;
			case KaliaState.WALK:
				Walk(MAX_VISION, elapsedTime);
				// WALK lasts MoveTime seconds, counted from the startTime that changeState(WALK)
				// set.
				if (elapsedTime >= MoveTime){
					changeState(KaliaState.WAIT);
				}
				break;
			case KaliaState.FLEE:
			{
				// Looks at its own position mirrored away from the chaser, so it faces straight
				// away: self at (1,0,0) and chhota at (3,0,0) give a target of (-1,0,0).
				transform.LookAt(2*transform.position - chhota.transform.position);
				distance = Vector3.Distance(transform.position, chhota.transform.position);

				// A negative step makes MoveTowards move away from the target, here by 0.25 units
				// per frame.
				transform.position = Vector3.MoveTowards(transform.position, chhota.transform.position, -1*RUN_SPEED); 

				if (elapsedTime >= RunTime){
					changeState(KaliaState.RETURN);
				}
				break;
			}
			case KaliaState.RUN:
			case KaliaState.RETURN:
			{
				// RUN goes to the point that WalkHit sent, RETURN goes home.
				Vector3 point = state == KaliaState.RUN ? runPoint : this.awakePos;
				distance = Vector3.Distance(transform.position, point);
				transform.LookAt(point);
				
				transform.position = Vector3.MoveTowards(transform.position, point, RUN_SPEED);
				// MoveTowards never passes the point, so the distance always falls to 1 or less
				// and the run ends.
				if (distance <= 1){			
					changeState(KaliaState.WAIT);
				}
				break;
			}
			default:
			break;
			}
		}
		
	}
	
	private void setKeyBindings() {
	}
	
	private void changeState(KaliaState nextState)
	{
		switch (nextState)
		{
		case KaliaState.WAIT:
			baseAngle = transform.localRotation.eulerAngles.y;
			anim.SetBool(WALKING_STATE, false);
			anim.SetBool(RUNNING_STATE, false);
			break;
		case KaliaState.WALK:
			startTime = Time.time;
			anim.SetBool(WALKING_STATE, true);
			anim.SetBool(RUNNING_STATE, false);
			break;
		case KaliaState.RETURN:
			anim.SetBool(WALKING_STATE, false);
			anim.SetBool(RUNNING_STATE, true);
			break;
		case KaliaState.RUN:
			anim.SetBool(WALKING_STATE, false);
			anim.SetBool(RUNNING_STATE, true);
			break;
		case KaliaState.FLEE:
			startTime = Time.time;
			anim.SetBool(WALKING_STATE, false);
			anim.SetBool(RUNNING_STATE, true);
			break;
		}
	
		state = nextState;
	}
	
	public override void OnReceiveMessage(GameObject sender, string message, float[] param)
	{
		if(message == "TouchHit")
		{
			ActionController.clicked(this.gameObject);
			particleSystem.Emit(8);
		}
		else if(message == "ChaseHit")
		{
			state = KaliaState.FLEE;
			if (null == chhota) {
				chhota = Util.GetGameObject(CHHOTA_BHEEM).GetComponent<Chhota>();
			}
			// changeState(FLEE) restarts startTime, so RunTime is counted from this hit.
			changeState(KaliaState.FLEE);
		}
		else if(message == "WalkHit")
		{
			// param must hold at least an x and a z; the current height is kept so the run stays
			// level.
			runPoint = new Vector3(param[0], transform.position.y, param[1]);
			changeState(KaliaState.RUN);
		}
	}
	
	public void OnKaliaIdleAnimationEnded() {
		if (null == chhota) {
				chhota = Util.GetGameObject(CHHOTA_BHEEM).GetComponent<Chhota>();
		}
		
		// Kalia starts walking only if Chhota is already walking when the idle animation ends.
		if (chhota.State == Chhota.ChhotaState.WALK) {
			changeState(KaliaState.WALK);
		}
	}
	
	public void OnKaliaWalkAnimationEnded() {

	}
	
	public void OnKaliaRunAnimationEnded() {
		
	}
	
	protected override void playAnim(string animName) {
		anim.Play ("Base Layer." + animName);
	}
	
	void OnCollisionEnter(Collision col) {
		// Ignores hits with the object named BowWithLadoos, hits within 0.1 s of the last one, and
		// every hit while returning home.
		if (col.gameObject.name != "BowWithLadoos" && Time.time - LastCollisionTime > 0.1f && state!=KaliaState.RETURN)
		{
			LastCollisionTime = Time.time;
			// Wraps the angle and then adds 180 to face the other way; for example, 400 becomes 40
			// and then 220.
			targetAngle = targetAngle % 360;
			targetAngle += 180;
			if(state == KaliaState.FLEE || state == KaliaState.RETURN || state == KaliaState.RUN){
				changeState(KaliaState.WAIT);
				TurningAround = true;
			}
		}
	}
}
