/*
 * Plays the raju sprite animation with a sound clip whenever show is set, which happens on start,
 * on enable and after the layer-9 case. On one sprite frame it switches to idle and starts the
 * ladu animation, and on another it replays the clip if the sprite is visible and no audio is
 * playing. Each frame it also pins the sprite to a FaceCamera viewport spot chosen by the face
 * object's Z rotation, and copies that object's layer.
 */
using UnityEngine;

public class Raju : MonoBehaviour {
	
	protected Animator anim;
	protected SpriteRenderer sRenderer;
	protected Ladu ladu;
	
	private bool show = true;
	private Vector3 pos;
	
	private float X;
	private float Y=180;
	private float Z;
	private int count=0;
	GameObject faceParent;
	public Vector3 position;
	
	public AudioClip[] audioClips;
	
	// Use this for initialization
	void Start () {
		sRenderer = GetComponent<SpriteRenderer>();
		anim = GetComponent<Animator>();
		ladu = GameObject.Find("ladu").GetComponent<Ladu>();
		faceParent = GameObject.Find("FaceObjectBase0").transform.GetChild(0).gameObject;
		show = true;
		count=0;
	}
	
	void Reset() {
		show = false;
	}
	
	void OnEnable () {
		show = true;
	}
	
	void OnDisable () {
		show = false;
	}
	
	// Update is called once per frame
	void Update () {

		
		if (show) {
			if (null == anim) {
				anim = GetComponent<Animator>();
			}
			show = false;
			playAnim("raju");
			audio.PlayOneShot(audioClips[0]);
		}


		if (null == sRenderer)
		{
			sRenderer = GetComponent<SpriteRenderer>();
		}
		
		if (null == ladu)
		{
			ladu = GameObject.Find("ladu").GetComponent<Ladu>();
		}
		
		if (sRenderer.sprite.name == "matriz_raju_63")
		{
			playAnim("idle");
			ladu.playLadu();
		}
		
		if (sRenderer.sprite.name == "matriz_raju_1" && sRenderer.isVisible==true && audio.isPlaying == false)
		{
			audio.Stop();
			audio.PlayOneShot(audioClips[0]);	
		}
		
			float tempZRotation=faceParent.transform.parent.transform.rotation.eulerAngles.z;
			float tempSpriteRotation=0;
			
			
			// Z angles fall into quarter buckets: from 315 up to 45 gives 0, from 225 gives 90,
			// from 135 gives 180, and from 45 gives 270. For example, z = 100 gives 270 and
			// viewport point (0, 0.3).
			if(tempZRotation >= 315 || tempZRotation < 45)
			{
				tempSpriteRotation = 0;
				position = new Vector3(0.2f,1f,0.1f);
			}
			else if(tempZRotation >= 225)
			{
				tempSpriteRotation = 90;
				position = new Vector3(0.8f,0.7f,0.1f);
			}
			else if(tempZRotation >= 135)
			{
				tempSpriteRotation = 180;
				position = new Vector3(0.1f,0.1f,0.1f);
			}
			else if(tempZRotation >= 45)
			{
				tempSpriteRotation = 270;
				position = new Vector3(0f,0.3f,0.1f);
			}
			
			GameObject fCamera = GameObject.Find("FaceCamera");
			// The sprite is detached from any parent so the world position set below takes effect
			// directly.
			transform.parent = null;
			Vector3 spriteLocation =fCamera.camera.ViewportToWorldPoint(position);
			transform.position = new Vector3(spriteLocation.x, spriteLocation.y,fCamera.camera.transform.position.z+2);
			
			transform.rotation = Quaternion.Euler(X,Y,Z);
			// With no parent, local and world rotation are the same, so the sprite ends with Y at
			// 180 and Z taken from the bucket.
			transform.localRotation = Quaternion.Euler(X,Y,tempSpriteRotation);
			transform.localScale = new Vector3(0.14f,0.14f,0.14f);
			
			this.gameObject.layer = faceParent.gameObject.layer;
		
		// On layer 9, audio stops, both sprites idle, and show is set so the animation and clip
		// start again on the next frame.
		if (gameObject.layer ==9) {
			audio.Stop();	
			this.playAnim ("idle");
			ladu.playIdle();
			show = true;
			
		}
	}
	
	public void playRaju() {
		playAnim("raju");
	}
	
	protected void playAnim(string animName) {
		
		// Play alone does not restart a state that is already running, so this case rewinds it to
		// time 0.
		if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer." + animName))
		{
			anim.Play(("Base Layer." + animName),-1,0f);
		}
		else
		{
			anim.Play("Base Layer." + animName);
		}			
	}

}
