/*
 * Abstract base for characters that wander inside a square area. Inicia must run first, and
 * subclasses call it from Start, to set the area, Animator, start position, audio range and start
 * time. Wait picks a random heading. Walk turns toward that heading over RotateTime, steps by
 * Speed per second, heads straight home while returning is set, and picks a heading back inward
 * once the step passes the area. TouchMovement clamps the position while the object is touched.
 * Subclasses supply playAnim and OnReceiveMessage.
 */
using UnityEngine;

public abstract class BaseCharacter : MonoBehaviour, IReceiver{

	protected Animator anim;
	
	public float Speed; // Speed modulus
	
		public float MoveRadius;
	
	public float MoveTime; 	// delay beetween moves
	protected float startTime;
	
	protected float baseAngle; // current angle
	protected float targetAngle; // next angle
	
	protected Vector3 awakePos; // sarts
	public Vector3 moveAreaMax; // Square area 
	public Vector3 moveAreaMin;
	
	public float RunTime; // time to change direction and run away
	
	public float RotateTime; // time to make a complete curve
	
	protected bool returning; // return to sart position
	protected bool TurningAround;

	public TouchTest Touch;
	
	public GameObject BoundsParent;
	
	public AudioClip[] SoundEffects;
	
	public float LastCollisionTime;
	
	protected abstract void playAnim(string animName);
	
	public void Inicia(){

		// The square is centred on the world origin, not on awakePos; MoveRadius 5 gives x and z
		// from -5 to 5.
		moveAreaMax = new Vector3(MoveRadius, 0, MoveRadius);
		moveAreaMin = new Vector3(-1 * MoveRadius, 0, -1 * MoveRadius);
		
		anim = GetComponent<Animator>();
		
		awakePos = transform.position;

		// The range is twice the camera-to-parent distance plus MoveRadius, e.g. distance 10 and
		// radius 5 give 30; a parent and a main camera are required.
		if (audio != null) {
			audio.maxDistance = (Vector3.Distance(Camera.main.transform.position, 
			                                      transform.parent.transform.position) + MoveRadius) * 2;
		}
		
		baseAngle = Mathf.Atan2(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.z) * Mathf.Rad2Deg;
		
		startTime = Time.time;
	}
	
	
	/// <summary>
	/// Clamping happens only while Touch reports this object as touched, and uses the absolute
	/// bounds set in Inicia.
	/// </summary>
	protected void TouchMovement(){
		if (Touch.IsTouchObject(this.gameObject)) {
			Vector3 np = this.gameObject.transform.position;
			if (np.x > 	moveAreaMax.x) {
					np.x = moveAreaMax.x;
			}
			if (np.x < moveAreaMin.x) {
				np.x = moveAreaMin.x;
			}
			if (np.z > moveAreaMax.z) {
				np.z = moveAreaMax.z;
			}
			if (np.z < 	moveAreaMin.z) {
				np.z = moveAreaMin.z;
			}
			this.gameObject.transform.position = np;
		}
	}
	
	protected void Wait (Vector3 moveArea){
		// The magnitude lies between half and all of the area; the sign comes from the parity of
		// an int in 50..99, which is even or odd equally often.
		float dX = UnityEngine.Random.Range(moveArea.x /2f, moveArea.x) *(UnityEngine.Random.Range(50, 100) %2 == 0? 1: -1);
		float dZ = UnityEngine.Random.Range(moveArea.z /2f,moveArea.z)  *(UnityEngine.Random.Range(50, 100) %2 == 0? 1: -1);
		
		// While TurningAround is set, the earlier targetAngle is kept.
		if (!TurningAround) {
			targetAngle = Mathf.Atan2(dX, dZ) * Mathf.Rad2Deg;
		}
		
		if (targetAngle < 0) {
			targetAngle += 360;
		}

		// This keeps the gap under 180: base 10 and target 350 give base 370, a gap of 20.
		if (targetAngle - baseAngle >= 180) {
			baseAngle += 360;
		}
		else if (baseAngle - targetAngle >= 180) {
			targetAngle += 360;
		}
	}
	
	protected void Walk (Vector3 moveArea, float elapsedTime){

		// Re-read every frame, so the lerp always starts from the current yaw.
		baseAngle = transform.localRotation.eulerAngles.y;
		if (TurningAround) {
			TurningAround = false;
			
			// A yaw of 270 gives 450, then 90 after the modulo.
			targetAngle = baseAngle + 180;
			
			print(targetAngle);
			
			targetAngle = targetAngle % 360;
		}
		
		// LerpAngle clamps the fraction, so once elapsedTime reaches RotateTime the yaw equals
		// targetAngle.
		float nAngle = Mathf.LerpAngle(baseAngle, targetAngle, elapsedTime / RotateTime);
		
		transform.localRotation = Quaternion.Euler(0, nAngle, 0);
		
		// Travel uses targetAngle minus 180: a targetAngle of 180 gives 0 radians, a move along
		// +z.
		float nAngleInRad =(targetAngle - 180) * Mathf.Deg2Rad;
		
		Vector3 nPos = transform.position;
		nPos.x += Mathf.Sin(nAngleInRad) * Time.deltaTime * Speed;
		nPos.z += Mathf.Cos(nAngleInRad) * Time.deltaTime * Speed;
		
		// Both use absolute values, so a positive result means the step passed |awake|+area
		// measured from the origin.
		float dZ = Mathf.Abs(nPos.z) - (Mathf.Abs (awakePos.z) + moveArea.z);
		float dX = Mathf.Abs(nPos.x) - (Mathf.Abs (awakePos.x) + moveArea.x);

		if (returning) {
			
			
			// While returning, the step computed above is discarded; this distance is taken before
			// the move, so returning clears on the frame that starts within 0.5.
			float distToHome = Vector3.Distance(transform.position, awakePos);
			
			transform.LookAt(awakePos);
			
			float stepSize = Time.deltaTime * Speed;
			
			transform.position = Vector3.MoveTowards(transform.position, awakePos, stepSize);
			
			
			if (distToHome < 0.5) {
				returning = false;
			}
			
			return;
		}
		
		if (dZ >= 0f) {
			float nextAngle = 0;
			
			bool forward = nPos.z <= awakePos.z;
			
			bool right = nPos.x <= awakePos.x;
			
			// Awake x 0, area 5 and nPos.x 2 give 36; right is false and the heading range narrows
			// to 90..234.
			float safeMod = 90 * Mathf.Abs((Mathf.Abs (awakePos.x) - Mathf.Abs (nPos.x) ) / (Mathf.Abs(awakePos.x) + moveArea.x));
			
			if (right) {
				if (forward) {
					nextAngle = UnityEngine.Random.Range(90 + safeMod, 270);
				}
				else {
					nextAngle = UnityEngine.Random.Range(-90, 90 - safeMod);
				}
			}
			else {
				if (forward) {
					nextAngle = UnityEngine.Random.Range(90, 270 - safeMod);
				}
				else {
					nextAngle = UnityEngine.Random.Range(-90 + safeMod, 90);
				}
			}
			
			baseAngle = targetAngle;
			targetAngle = nextAngle;
		}
		else if (dX >= 0f) {
			float nextAngle = 0;
			
			bool forward = nPos.z <= awakePos.z;
			
			bool right = nPos.x <= awakePos.x;
			
			
			float safeMod = 90 * Mathf.Abs((Mathf.Abs (awakePos.z) - Mathf.Abs (nPos.z) ) / (Mathf.Abs(awakePos.z) + moveArea.z));
			
			if (forward) {
				if (right) {
					nextAngle = UnityEngine.Random.Range(180, 360 - safeMod);
				}
				else {
					nextAngle = UnityEngine.Random.Range(safeMod, 180);
				}
			}
			else {
				if (right) {
					nextAngle = UnityEngine.Random.Range(180 + safeMod, 360);
				}
				else {
					nextAngle = UnityEngine.Random.Range(0, 180 - safeMod);
				}
			}
			
			baseAngle = targetAngle;
			targetAngle = nextAngle;
		}
		
		
		// getFreeDirection also wraps targetAngle below 360 and returns nPos unchanged as the new
		// position.
		transform.position = getFreeDirection(nPos, 0.4f);

	}
	
	
	
	/// <summary>
	/// Distance on the XZ plane only; (0,y,0) to (3,y,4) gives 5.
	/// </summary>
	protected float Distance(Vector3 origin , Vector3 target){
		float dist = Mathf.Sqrt(Mathf.Pow(origin.x - target.x, 2) + Mathf.Pow(origin.z - target.z, 2));
		return dist;
	}
	
	protected Vector3 getFreeDirection(Vector3 nextPos, float dist){
		targetAngle = targetAngle % 360;
		RaycastHit hit;
		hit  = new RaycastHit();
		if (Physics.Raycast(this.transform.position, nextPos, out hit, dist)) {
		}
		return nextPos;
	}

	public abstract void OnReceiveMessage (GameObject sender, string message, float[] param);
	

}
