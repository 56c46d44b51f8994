/*
 * Plays the ladu sprite animation and, on reaching one sprite frame, switches itself to idle and
 * starts Raju's animation. Raju does the same in return, so the two take turns.
 */
using UnityEngine;

public class Ladu : MonoBehaviour {

	protected Animator anim;
	protected SpriteRenderer sRenderer;
	protected Raju raju;

	// Use this for initialization
	void Start () {
		sRenderer = GetComponent<SpriteRenderer>();
		anim = GetComponent<Animator>();
		raju = GameObject.Find("raju").GetComponent<Raju>();
	}
		
	void Reset() {
	}
	
	void OnEnable () {
	}
	
	void OnDisable () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if (null == sRenderer)
		{
			sRenderer = GetComponent<SpriteRenderer>();
		}

		// Checked every frame, so the switch happens on whichever frame this sprite is shown.
		if (sRenderer.sprite.name == "matriz_com_efeito_23")
		{
			if (null == raju)
			{
				raju = GameObject.Find("raju").GetComponent<Raju>();
			}
			playAnim("idle");
			raju.playRaju();
		}
		

	}
	
	public void playLadu() {
		playAnim("ladu");
	}
	
	public void playIdle() {
		playAnim("idle");
	}
	
	protected void playAnim(string animName) {
		anim.Play ("Base Layer." + animName);
	}

}
