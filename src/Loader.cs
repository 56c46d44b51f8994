/*
 * Loads the main scene asynchronously from Start while drawing a progress bar. Update copies the
 * load progress into barDisplay, which OnGUI draws as a filled bar over an empty one, and sets the
 * static levelLoaded once loading is done. It also swaps the splash texture between its portrait
 * and landscape versions whenever the screen orientation changes.
 */
using UnityEngine;

public class Loader : MonoBehaviour {
	private const string MAIN_SCENE = "ChhotaBheemScene_Bigger_Async";

	public Texture2D textureP, textureL;
	private static Loader instance = null;
	private AsyncOperation ao;
	public float barDisplay=0;
	public Vector2 pos ;
	public Vector2 size ;
	public Texture2D emptyTex;
	public Texture2D fullTex;	
	public ScreenOrientation lastOrientation;
	public static bool levelLoaded = false;	
	
	private readonly object loadLock_ = new object();
	
	void Awake() {
		Util.initialTime=Time.realtimeSinceStartup;
	}
	
	void OnGUI()
	{
		// The bar is half the screen wide, starts a quarter of the way in and is 20 px tall. On a
		// 1080×1920 screen, pos is (270, 1635) and size is (540, 20).
		pos = new Vector2(Screen.width/4,6*Screen.height/7-10);
		size = new Vector2(Screen.width/2,20);
		GUI.DrawTexture(new Rect(pos.x, pos.y, size.x, size.y), emptyTex);
		// The filled width scales with progress from 0 to 1, so a progress of 0.5 fills 270 of
		// those 540 px.
		GUI.DrawTexture(new Rect(pos.x, pos.y, size.x * barDisplay, size.y), fullTex);
	}
		
	void Start () {
		if(Screen.orientation == ScreenOrientation.LandscapeRight) {
			guiTexture.texture = textureL;
			transform.localScale = Vector3.one;
		}
		else if(Screen.orientation == ScreenOrientation.Portrait) {
			guiTexture.texture = textureP;
			transform.localScale = Vector3.one;
		}
		else {
			// Any orientation other than portrait falls back to the landscape texture.
			guiTexture.texture = textureL;
			transform.localScale = Vector3.one;
		}
		lastOrientation = Screen.orientation;
		
		transform.position = new Vector3(0.5f, 0.5f, 1);
		ao = Application.LoadLevelAsync(MAIN_SCENE);
	}
	
	void Update () {
		barDisplay = ao.progress;
		if (ao.isDone) {
			levelLoaded = true;
		}
		// Textures are swapped only on frames where the orientation differs from the one last
		// applied.
		if (lastOrientation != Screen.orientation) {
			if(Screen.orientation == ScreenOrientation.LandscapeRight) {
				guiTexture.texture = textureL;
				transform.localScale = Vector3.one;
			}
			else if(Screen.orientation == ScreenOrientation.Portrait) {
				guiTexture.texture = textureP;
				transform.localScale = Vector3.one;
			}
			else {
				guiTexture.texture = textureL;
				transform.localScale = Vector3.one;
			}
			lastOrientation = Screen.orientation;
		}
	}
}
