using UnityEngine;

/// <summary>
/// The main character: walks, eats, hangs from the tree and chases Kalia as ActionController sends it,
/// then waits.
/// </summary>
public class Chhota : BaseCharacter
{
	public enum ChhotaState
	{
		WAIT,
		WALK,
		EAT,
		GO_HANG,
		GRAB,
		HANG,
		LAND,
		RUN
	}

	private const string CHHOTA_BHEEM = "ChhotaBheem";
	private const string KALIA = "Kalia";

	private Kalia kalia;

	private ChhotaState state = ChhotaState.WAIT;
	// What follows once the walk reaches target.
	private ChhotaState arrival = ChhotaState.WAIT;
	private Vector3 target;

	private string WALKING_STATE = "Andando";
	private string RUNNING_STATE = "Correndo";

	public ChhotaState State {
		get {
			return state;
		}
	}

	void Start () {
		Util.SetGameObject(this.gameObject, CHHOTA_BHEEM);
		Inicia();
	}

	void Update () {
		// As Kalia, moves only while the object sits on layer 0.
		if (this.gameObject.layer == 0) {
			float elapsedTime = (Time.time - startTime);

			TouchMovement();
			switch(state){
			case ChhotaState.WALK:
			case ChhotaState.GO_HANG:
				if (walkTo(target)) {
					changeState(arrival);
				}
				break;
			case ChhotaState.GRAB:
				if (elapsedTime >= MoveTime) {
					changeState(ChhotaState.HANG);
				}
				break;
			case ChhotaState.HANG:
				if (elapsedTime >= MoveTime) {
					changeState(ChhotaState.LAND);
				}
				break;
			case ChhotaState.EAT:
			case ChhotaState.LAND:
				if (elapsedTime >= MoveTime) {
					changeState(ChhotaState.WAIT);
				}
				break;
			case ChhotaState.RUN:
				walkTo(kalia.transform.position);
				if (elapsedTime >= RunTime) {
					changeState(ChhotaState.WAIT);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Faces the point and steps Speed units a second toward it; true once within half a unit, as
	/// BaseCharacter's return home.
	/// </summary>
	private bool walkTo(Vector3 point) {
		point.y = transform.position.y;
		transform.LookAt(point);
		transform.position = Vector3.MoveTowards(transform.position, point, Time.deltaTime * Speed);
		return Vector3.Distance(transform.position, point) < 0.5;
	}

	private void changeState(ChhotaState nextState)
	{
		// Eating, each step at the tree and the chase are timed from here.
		startTime = Time.time;
		anim.SetBool(WALKING_STATE, nextState == ChhotaState.WALK || nextState == ChhotaState.GO_HANG);
		anim.SetBool(RUNNING_STATE, nextState == ChhotaState.RUN);
		switch (nextState)
		{
		case ChhotaState.EAT:
		case ChhotaState.GRAB:
		case ChhotaState.HANG:
		case ChhotaState.LAND:
			playAnim(nextState.ToString());
			break;
		}

		state = nextState;
	}

	public override void OnReceiveMessage(GameObject sender, string message, float[] param)
	{
		if(message == "TouchHit")
		{
			ActionController.clicked(this.gameObject);
		}
		else if(message == "WalkHit" || message == "BancaHit" || message == "LadooHit" || message == "LadoosHit" || message == "TreeHit")
		{
			target = new Vector3(param[0], transform.position.y, param[1]);
			arrival = message == "WalkHit" ? ChhotaState.WAIT : message == "TreeHit" ? ChhotaState.GRAB : ChhotaState.EAT;
			changeState(message == "TreeHit" ? ChhotaState.GO_HANG : ChhotaState.WALK);
		}
		else if(message == "ChaseHit")
		{
			if (null == kalia) {
				kalia = Util.GetGameObject(KALIA).GetComponent<Kalia>();
			}
			changeState(ChhotaState.RUN);
		}
	}

	protected override void playAnim(string animName) {
		anim.Play ("Base Layer." + animName);
	}
}
