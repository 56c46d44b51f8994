/*
 * Listens to the AREffectClient and shows a menu when its menu button is pressed. Update searches
 * each frame for an active LandmarksController and RegionPointController until it finds them. It
 * keeps looking for a client until it can register itself as that client's EventListener, and
 * stops looking once it has. OnEvent sets the static showMenu flag, and OnGUI then draws a box
 * with a Show/Hide Standard UI toggle and, while the standard UI is shown, an Exit button. Exit
 * closes the menu.
 */
using System;
using UnityEngine;

public class MenuUI : MonoBehaviour, SonyMobile.AREffect.Theme.Unity.AREffectClient.IEventListener
{
    /// <summary>
    /// Reference to LandmarksController
    /// </summary>
    public LandmarksController LandmarksController;

    /// <summary>
    /// Reference to RegionPointController
    /// </summary>
    public RegionPointController RegionPointController;

    private SonyMobile.AREffect.Theme.Unity.AREffectClient client_;
    public static bool showMenu = false;
    private bool showExit;
    private bool eventListenerRegistered;

    private Rect menuBackground;
    private Rect buttonShowUi;
    private Rect buttonHideUi;
    private Rect buttonExit;

    // Use this for initialization
    void Start()
    {
        var res = (SonyMobile.AREffect.Theme.Unity.AREffectClient[])FindObjectsOfType(typeof(SonyMobile.AREffect.Theme.Unity.AREffectClient));

        if (res != null && res.Length > 0)
        {
            this.client_ = res[0];
        }
        this.eventListenerRegistered = false;
        MenuUI.showMenu = false;
        // Inspector references are cleared so that Update finds them in the running scene instead.
        this.LandmarksController = null;
        this.RegionPointController = null;
    }

    void Update()
    {
        if (this.LandmarksController == null)
        {
            // Search only in running scene
            var landmarks = UnityEngine.Object.FindObjectsOfType<LandmarksController>();
            // The first object active in the hierarchy wins; if none is active, the search repeats
            // next frame.
            for (int i = 0; i < landmarks.Length; ++i)
            {
                if (landmarks[i].gameObject.activeInHierarchy)
                {
                    this.LandmarksController = landmarks[i];
                    break;
                }
            }
        }

        if (this.RegionPointController == null)
        {
            // Search only in running scene
            var regionPoints = UnityEngine.Object.FindObjectsOfType<RegionPointController>();
            for (int i = 0; i < regionPoints.Length; ++i)
            {
                if (regionPoints[i].gameObject.activeInHierarchy)
                {
                    this.RegionPointController = regionPoints[i];
                    break;
                }
            }
        }

        // Once registered, the client search below is skipped, but the controller searches above
        // still run while their fields are null.
        if (this.eventListenerRegistered)
        {
            return;
        }

        SonyMobile.AREffect.Theme.Unity.AREffectClient[] res = (SonyMobile.AREffect.Theme.Unity.AREffectClient[])FindObjectsOfType(typeof(SonyMobile.AREffect.Theme.Unity.AREffectClient));

        if (res != null && res.Length > 0)
        {
            SonyMobile.AREffect.Theme.Unity.AREffectClient client = res[0];
            if (client != null)
            {
                client.EventListener = this;
                this.client_ = client;
                this.eventListenerRegistered = true;
            }
        }
    }

    public void OnEvent(SonyMobile.AREffect.Theme.Unity.AREffectClient.AREffectEvent ev)
    {
        // All other event types are ignored.
        if (ev.EventType.Equals(SonyMobile.AREffect.Theme.Unity.AREffectClient.AREffectEvent.Type.MenuButtonPressed))
        {
            MenuUI.showMenu = true;
        }
    }

    void OnGUI()
    {
        if (!MenuUI.showMenu)
            return;

        GUI.skin.box.fontSize = GUI.skin.button.fontSize = 40;

        // The menu is a 600×600 box centred on screen; on a 1920×1080 screen, left is 660 and top
        // is 240.
        var halfWidth = 300;
        var halfHeight = 300;

        var left = Screen.width / 2 - halfWidth;
        var top = Screen.height / 2 - halfHeight;

        this.menuBackground = new Rect(left, top, halfWidth * 2, halfHeight * 2);
        this.buttonShowUi = new Rect(left + 50, top + 150, halfWidth * 2 - 100, 100);
        // This shares the Show button's rect, because showExit lets only one of the two be drawn
        // at a time.
        this.buttonHideUi = new Rect(left + 50, top + 150, halfWidth * 2 - 100, 100);
        this.buttonExit = new Rect(left + 50, top + 300, halfWidth * 2 - 100, 100);

        GUI.Box(menuBackground, "MENU");

        if (!showExit)
        {
            if (GUI.Button(buttonShowUi, "Show Standard UI"))
            {
                this.client_.StandardUIEnabled = true;
                this.showExit = true;
            }
        }
        // showExit is read again here, so after a Show click the Hide button appears in the same
        // GUI pass.
        if (showExit)
        {
            if (GUI.Button(buttonHideUi, "Hide Standard UI"))
            {
                this.client_.StandardUIEnabled = false;
                this.showExit = false;
            }
        }

        // Exit closes the menu but leaves the standard UI enabled and showExit true, so the menu
        // reopens showing Hide.
        if (showExit && GUI.Button(buttonExit, "Exit"))
        {
            MenuUI.showMenu = false;
            this.client_.StandardUIEnabled = true;
        }
    }
}
