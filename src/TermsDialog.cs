/*
 * Shows a terms dialog through Unity's immediate-mode GUI until the user accepts, and shows it
 * again read-only when the menu button event arrives. Start keeps the object across scene loads,
 * reads the stored acceptance from PlayerPrefs, and loads localized strings from Android
 * resources, turning link markers into rich-text tags. OnGUI registers this component as the event
 * listener of the first AREffectClient it finds. It then returns early when the terms are accepted
 * and menu mode is off. Otherwise it lays out every element as a fraction of a dialog rectangle
 * sized from the screen. showMenu, Accepted and visible are public static, so other classes can
 * read them.
 */
using UnityEngine;
using SonyMobile.AREffect.Theme.Unity;
using static SonyMobile.AREffect.Theme.Unity.AREffectClient;

public class TermsDialog : MonoBehaviour, IEventListener {

	// PUBLIC STATIC
	public static bool showMenu = false; //For menu overriding and display Terms and Conditions at Menu console popup.
	public static bool Accepted = false;

	//PUBLIC
	public GUIStyle toggleStyle;

	// PRIVATE
	private Rect dialogRect;
	private Rect labelRect;
	private Rect acceptButtonRect;
	private Rect rejectButtonRect;
	private int dialogHeight;
	private int dialogWidth;
	private int dialogHeightMargin = 200;
	private int dialogWidthMargin = 200;
	private int termsFontSize 						= 60; //Terms label font size
	private int buttonsFontSize 					= 50; // Buttons Font size
	private int labelFontSize 						= 40; // Common label font size.

	private Vector2 scrollPosition;

	private Font font;

	// Strings for text
	private string dTop;	//"Terms and Conditions"
	private string dDataCharges;		//"DATA CHARGES disclaimer"
	private string dDataCollection;		//"DATA COLLECTION disclaimer"
	private string dPrivacy;		//"PRIVACY disclaimer"
	private string dBottom;
	private string dAccept;
	private string dDecline;

	private bool agreeChecked;
	public static bool visible = false;

	private AREffectClient client_;
	private bool eventListenerRegistered =  false;

	/// <summary>
	/// Use this for initialization
	/// </summary>
  void Start () {
	DontDestroyOnLoad (this.gameObject);
	// GetInt returns 0 for a missing key, so the first launch gives false; any non-zero stored
	// value counts as accepted.
	Accepted = !(PlayerPrefs.GetInt("TermsAccepted") == 0 );
		AREffectClient [] clients =
			(AREffectClient [])FindObjectsOfType (typeof (AREffectClient));
		if (clients != null && clients.Length > 0) {
			client_ = clients [0];
		}

		eventListenerRegistered = false;
		showMenu = false;
		
		// getString returns an empty string on failure, so a missing resource leaves that text
		// blank and raises no error.
		dTop = replaceLinkTag(getString ("labelTermsAndConditions"));
		dDataCharges = replaceLinkTag(getString ("disclaimerDataCharges"));
		dDataCollection = replaceLinkTag (getString ("disclaimerDataCollection"));
		dPrivacy = replaceLinkTag (getString("disclaimerUnityPrivacy"));
		dBottom = replaceLinkTag(getString ("disclaimerTermsAndPrivacyConsent"));
		dAccept = replaceLinkTag (getString ("terms_accept"));
		dDecline = replaceLinkTag (getString ("terms_decline"));
		
  }


	void OnGUI () {
		// The lookup is repeated on each OnGUI call until a client exists, so it works even if the
		// client appears after Start.
		if (!eventListenerRegistered) 
		{
		AREffectClient [] clients =
					(AREffectClient [])FindObjectsOfType (typeof (AREffectClient));

				if (clients != null && clients.Length > 0) 
				{
					AREffectClient client = clients [0];	
						if (client != null) {
							client.EventListener = this;
							eventListenerRegistered = true;
						}
				}
		}

		// visible is refreshed on every call, so it reflects whether the dialog was drawn on the
		// latest GUI pass.
		if (Accepted &&!showMenu ) { 
			visible = false;
			return;

		} else { visible = true; }

		// Fonts scale with screen height and replace the field defaults: at 1080 px, box and
		// button text get (int)50.4 = 50 and labels get (int)43.2 = 43.
		buttonsFontSize = termsFontSize = (int)(Screen.height * 14f / 300f);
		labelFontSize = (int)(Screen.height * 12f / 300f);

		// GUI.skin is the active skin for all GUI calls, so these settings also reach anything
		// else drawn with it.
		GUI.skin.box.fontSize = termsFontSize;
		GUI.skin.button.fontSize = buttonsFontSize;
		GUI.skin.label.fontSize = labelFontSize;
		GUI.skin.verticalScrollbar.fixedWidth =  Screen.width * 0.03f;
		GUI.skin.verticalScrollbarThumb.fixedWidth = Screen.width * 0.03f;
		GUI.skin.label.richText = true;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.skin.label.wordWrap = true;
		GUI.skin.button.normal.textColor = Color.white;
	// Without the menu the dialog is 80% by 90% of the screen at (10%, 5%); on 1920x1080 that is
	// 1536x972 at (192, 54). In menu mode it is 70% by 80% at (10%, 15%).
	if (!showMenu) {
			dialogHeight = (int)(Screen.height * 0.9);
			dialogWidth = (int)(Screen.width * 0.8);
			dialogRect = new Rect ((int)(Screen.width * 0.1), (int)(Screen.height * 0.05), dialogWidth, dialogHeight);
		} else {
			// We are running under menu.
			dialogHeight = (int)(Screen.height * 0.8);
			dialogWidth = (int)(Screen.width * 0.7);
			dialogRect = new Rect ((int)(Screen.width * 0.1), (int)(Screen.height * 0.15), dialogWidth, dialogHeight);
		}

		GUI.Box (dialogRect, string.Empty);

   

		GUI.Box (dialogRect, string.Empty);
		
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.fontSize = termsFontSize;

		// The title takes the top 12% of the dialog height.
		GUI.Label (new Rect (dialogRect.x, 
		                     dialogRect.y, 
		                     dialogRect.width,
		                     (int)(dialogRect.height * 0.12)), 
		                 (dTop));

		GUI.skin.label.fontSize = labelFontSize;
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		
		// Derived from height, not width, and applied on both sides: 54 px at 1080 px high.
		int inWidthMargin = (int)(Screen.height * 0.05);
		// The scrolling text block runs from 12% to 66% of the dialog height.
		labelRect = new Rect (dialogRect.x + inWidthMargin, 
		                                  dialogRect.y + (int)(dialogRect.height * 0.12), 
		                                  dialogRect.width - 2 * inWidthMargin, 
		                                  (int)(dialogRect.height * 0.54));
		
	   	GUI.BeginGroup (labelRect);
		// scrollPosition is a field, so the scroll offset persists across OnGUI calls.
		scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUILayout.Width (labelRect.width), GUILayout.Height (labelRect.height));
		
		// Arrange the top left label
		
		if (GUILayout.Button (dDataCharges, "Label")) {
		
		}
		// Button calls drawn in the "Label" style render as plain text, yet they report clicks;
		// only the privacy entry opens a page.
		GUILayout.Button (dDataCollection, "Label");
		
		if (GUILayout.Button (dPrivacy, "Label")) {
			Application.OpenURL("http://unity3d.com/company/legal/privacy-policy");
		}

		GUILayout.EndScrollView ();
		GUI.EndGroup ();

		// Style size for a dialog 972 px high with a 54 px margin: 155 − 94 = 61 px.
		toggleStyle.fixedWidth  = (int)(dialogRect.height * 0.16) - (int)(1.75 * inWidthMargin);
		toggleStyle.fixedHeight = (int)(dialogRect.height * 0.16) - (int)(1.75 * inWidthMargin);
		toggleStyle.imagePosition = ImagePosition.ImageOnly;
		toggleStyle.stretchWidth = true;
		toggleStyle.stretchHeight = true;
		toggleStyle.border = new RectOffset (0, 0, 0, 0);
		toggleStyle.padding = new RectOffset (0, 0, 0, 0);
		toggleStyle.overflow = new RectOffset (0, 0, 0, 0);

		// The checkbox appears only on first run, and its state controls the accept button below.
		// Its rect side is 16% of the dialog height minus 1.5 margins, which gives 155 − 81 = 74
		// px.
		if (!showMenu) {
			agreeChecked = GUI.Toggle (new Rect ((int)(dialogRect.x + 1 * inWidthMargin), 
			                                     dialogRect.y + (int)(dialogRect.height * 0.67) + (int)(0.75 * inWidthMargin), 
			                                     (int)(dialogRect.height * 0.16) - (int)(1.5 * inWidthMargin), 
			                                     (int)(dialogRect.height * 0.16) - (int)(1.5 * inWidthMargin)), 
			                           agreeChecked,
			                           string.Empty, 
			                           toggleStyle);
		}

		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		if (!showMenu) {
			// The consent text starts to the right of the checkbox and fills the remaining width
			// at 67% of the dialog height; tapping it opens the terms page.
			if (GUI.Button (new Rect (
				dialogRect.x + inWidthMargin + (int)(dialogRect.height * 0.16) - (int)(1.5 * inWidthMargin), 
				(int)(dialogRect.y + (dialogRect.height * 0.67)), 
				dialogRect.width - 2 * inWidthMargin - ((int)(dialogRect.height * 0.16) - (int)(1.5 * inWidthMargin)), 
				(int)(dialogRect.height * 0.16)), dBottom, "Label")) {
					
				Application.OpenURL ("http://www.appmaker.example/terms-of-use-applications");

			}

		} else {
			// In menu mode no checkbox is drawn, so the consent text spans the full inner width.
			if (GUI.Button (new Rect (
				dialogRect.x + inWidthMargin, 
				(int)(dialogRect.y + (dialogRect.height * 0.67)), 			
				dialogRect.width - 2 * inWidthMargin, 
				(int)(dialogRect.height * 0.16)), dBottom, "Label")) {
					
				Application.OpenURL ("http://www.appmaker.example/terms-of-use-applications");
				
			}

		}


		// The bottom row starts at 5/6 of the dialog height and is split in halves: decline on the
		// left, accept on the right.
		rejectButtonRect = new Rect (dialogRect.x, 
		                             (int)(dialogRect.y + (dialogRect.height * 0.8333333333333333)), 
		                             dialogRect.width / 2, 
		                             (int)(dialogRect.height * 0.17));
		
		acceptButtonRect = new Rect (dialogRect.x + dialogRect.width / 2, 
		                             (int)(dialogRect.y + (dialogRect.height * 0.8333333333333333)), 
		                             dialogRect.width / 2, 
		                             (int)(dialogRect.height * 0.17));
		
		if (!showMenu) {
			// Accept stays greyed out until the box is ticked. GUI.enabled is then reset so
			// decline is always clickable.
			GUI.enabled = agreeChecked;
			if (GUI.Button (acceptButtonRect, dAccept)) {
				Accepted = true;
				// Persisting the flag lets Start skip the dialog on later launches.
				PlayerPrefs.SetInt ("TermsAccepted", 1);
			}
			
			GUI.enabled = true;
			// The Escape key also counts as declining and quits the app.
			if (GUI.Button (rejectButtonRect, dDecline) || Input.GetKeyDown(KeyCode.Escape)) {
				Application.Quit ();
			}
		} else {
			// The menu view has one full-width OK button, or Escape, that only clears showMenu;
			// Accepted is left as it was.
			if (GUI.Button (new Rect(dialogRect.x, 
		                              (int)(dialogRect.y + (dialogRect.height * 0.8333333333333333)), 
		                              dialogRect.width, 
		                              (int)(dialogRect.height * 0.17)),
		                "OK") || Input.GetKeyDown(KeyCode.Escape)) { 
				showMenu = false;		
			}

		}
	}

	/// <summary>
	/// Resolves a string resource by name in the app's own package through JNI calls on the current
	/// activity. The using declarations release the Java references when the method returns. Any
	/// exception, including one from a name that is not found or from running outside Android, is
	/// logged and yields an empty string.
	/// </summary>
	private string getString(string name) {
		try {
			
			using AndroidJavaClass cls = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			using AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject> ("currentActivity");
			using AndroidJavaObject res = activity.Call<AndroidJavaObject> ("getResources");
			string packageName = activity.Call<string> ("getPackageName");
			int resourceId = res.Call<int> ("getIdentifier", name, "string", packageName);
			return res.Call<string> ("getString", resourceId);
		} catch (System.Exception e) {
			
			Debug.Log ("Failed getting: " + name);
			Debug.Log ("Error: " + e.Message);
			return string.Empty;
		}
	}

	/// <summary>
	/// Only MenuButtonPressed is handled. Setting showMenu makes the next OnGUI draw the dialog in
	/// menu mode, even after acceptance.
	/// </summary>
	public void OnEvent(AREffectEvent ev) {
		if (ev.EventType.Equals(AREffectEvent.Type.MenuButtonPressed)) {
			showMenu = true;
		}
	} 

	/// <summary>
	/// The markers become bold coloured rich-text tags, which render because OnGUI enables richText
	/// on labels.
	/// </summary>
	private string replaceLinkTag(string s) {
		s = s.Replace ("**/linkcolor**", "</color></b>");
		s = s.Replace ("**linkcolor**", "<b><color=#4398B7FF>");
		return s;
	}
}
