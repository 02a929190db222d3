/*
 * Drives the options menu of the visualization scene: Escape toggles the menu, the arrow keys step
 * through the VisualizationController's visualizations, and the backquote key shows advanced
 * options when enableAdvancedMode is set. Update publishes the menu and advanced state to
 * UserStatus every frame. OnGUI lays out a centred window whose toggles write straight into the
 * debug output, axes, sound and framerate components. A language picked in the window is applied
 * after layout, and a stored full-screen preference is matched against the actual screen once a
 * second.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(VisualizationController))]
public class VisualizationGUI : MonoBehaviour
{
    public Font guiHeaderFont;

    public bool enableAdvancedMode;

    public OverlayType overlay;

    private string BUILD_NUMBER;

    private int languageIndex;

    private int lastLanguageIndex;

    private VisualizationController controller;

    private bool guiEnabled;

    private GUIStyle headerStyle;

    /// <summary>
    /// Width in pixels of the label column at the left of each row.
    /// </summary>
    private int labelWidth;

    private GUIStyle textBoxStyle;

    private bool enablePortScan;

    private bool enableFullScreen;

    private bool showAdvancedMode;

    private VisualizerAxes axes;

    private GUISkin tempSkin;

    private string sentByte;

    private GUIStyle langButtonStyle;

    private MeditationSoundController meditationSound;

    private FramerateLimiter framerateLimiter;

    private DebugOutput debug;

    private bool displayLanguageChangeWindow;

    public VisualizationGUI()
    {
        this.BUILD_NUMBER = "v1.1";
        this.lastLanguageIndex = this.languageIndex;
        this.labelWidth = 70;
        this.enablePortScan = true;
        this.sentByte = string.Empty;
    }

    public virtual void Awake()
    {
        this.controller = (VisualizationController)this.GetComponent(typeof(VisualizationController));
        this.debug = (DebugOutput)GameObject.Find("ThinkGear").GetComponent(typeof(DebugOutput));
        this.axes = (VisualizerAxes)this.GetComponent(typeof(VisualizerAxes));
    }

    public virtual void Start()
    {
        // Loads the skin and styles before the first OnGUI pass uses them.
        this.OnLanguageChanged();
        this.framerateLimiter = (FramerateLimiter)GameObject.Find("Framerate Limiter").GetComponent(typeof(FramerateLimiter));
        this.guiEnabled = false;

        GameObject meditationSoundController = GameObject.Find("Meditation Sound Controller");
        if (meditationSoundController) this.meditationSound = (MeditationSoundController)meditationSoundController.GetComponent(typeof(MeditationSoundController));
        this.enableFullScreen = PlayerPrefs.GetInt("fullScreen", 0) != 0;
        // The first check runs one second after start, then every second after that.
        this.InvokeRepeating("CheckFullScreen", 1.0f, 1.0f);
    }

    public virtual void OnLanguageChanged()
    {
        this.languageIndex = (int)Localizer.appLanguage;
        // Keeps the change check in OnGUI from reapplying the language that is already active.
        this.lastLanguageIndex = this.languageIndex;
        this.tempSkin = Localizer.Skins["thinkgear"];
        this.headerStyle = this.tempSkin.GetStyle("Header");
        this.textBoxStyle = this.tempSkin.GetStyle("TextBox");
        this.langButtonStyle = Localizer.Skins["main"].GetStyle("langbutton");
    }

    public virtual void CheckFullScreen()
    {
        // Acts only on a mismatch: full screen uses the current desktop resolution, windowed mode
        // uses a fixed 1024 by 640, and the preference is saved each time.
        if (this.enableFullScreen != Screen.fullScreen) {
            if (this.enableFullScreen) {
                Resolution resolution = Screen.currentResolution;
                Screen.SetResolution(resolution.width, resolution.height, true);
            }
            else {
                Screen.SetResolution(1024, 640, false);
            }
            PlayerPrefs.SetInt("fullScreen", this.enableFullScreen ? 1 : 0);
        }
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown("escape")) this.guiEnabled = !this.guiEnabled;
        // The left key calls NextVisualization and the right key calls PreviousVisualization.
        if (Input.GetKeyDown("left")) {
            this.controller.NextVisualization();
        }
        else if (Input.GetKeyDown("right")) {
            this.controller.PreviousVisualization();
        }

        if (this.enableAdvancedMode && Input.GetKeyDown(KeyCode.BackQuote)) {
            this.showAdvancedMode = !this.showAdvancedMode;
        }
        // Other scripts read these flags; HelpController, for one, ignores clicks while the menu
        // is shown.
        UserStatus.isMenuDisplayed = this.guiEnabled;
        UserStatus.isAdvancedModeEnabled = this.showAdvancedMode;
    }

    public virtual void OnGUI()
    {
        // Lower depth draws on top, so this menu covers the axes at depth 10 and the help at depth
        // 11.
        GUI.depth = 1;
        GUI.skin = this.tempSkin;

        if (this.guiEnabled) {
            // Optional full-screen tint, drawn before the window.
            if (this.overlay.texture) {
                GUI.color = this.overlay.color;
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.overlay.texture);
            }
            GUI.color = Color.white;
            // Flexible space on both sides of each group centres the window on screen; every Begin
            // needs its matching End.
            GUILayout.BeginVertical(GUILayout.Height(Screen.height));
                GUILayout.FlexibleSpace();
                GUILayout.BeginHorizontal(GUILayout.Width(Screen.width));
                    GUILayout.FlexibleSpace();
                    GUILayout.BeginVertical(new GUIStyle("Window"));
                        this.MainWindow();
                    GUILayout.EndVertical();
                    GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();
                GUILayout.FlexibleSpace();
            GUILayout.EndVertical();

            // SelectionGrid in MainWindow may have changed languageIndex during this pass. The
            // language is set once per change, after layout finishes.
            if (this.lastLanguageIndex != this.languageIndex) {
                this.lastLanguageIndex = this.languageIndex;
                Localizer.SetLanguage((Localizer.Language)this.languageIndex);
                this.displayLanguageChangeWindow = true;
            }
        }
    }

    public virtual void MainWindow()
    {
        GUILayout.Label(Localizer.Content["thinkgear"]["optionshdr"], this.headerStyle);

        // Application Title
        GUILayout.BeginHorizontal();
            GUILayout.BeginVertical(GUILayout.Width(this.labelWidth));
                GUILayout.Label(Localizer.Content["thinkgear"]["abouthdr"]);
            GUILayout.EndVertical();
            GUILayout.BeginVertical();
                GUILayout.Label(Localizer.Content["thinkgear"]["programname"] + " (" + this.BUILD_NUMBER + ")");
            GUILayout.EndVertical();
        GUILayout.EndHorizontal();

        if (this.showAdvancedMode) {
            // Select language
            GUILayout.BeginHorizontal();
                GUILayout.BeginVertical(GUILayout.Width(this.labelWidth));
                    GUILayout.Label(Localizer.Content["thinkgear"]["language"]);
                GUILayout.EndVertical();
                GUILayout.BeginVertical();
                    // The index is cast straight to Localizer.Language, so the five labels must
                    // stay in the enum's order; the grid shows three buttons per row.
                    this.languageIndex = GUILayout.SelectionGrid(this.languageIndex, new string[] { Localizer.Content["thinkgear"]["langen"], Localizer.Content["thinkgear"]["langjp"], Localizer.Content["thinkgear"]["langzh-cn"], Localizer.Content["thinkgear"]["langzh-tw"], Localizer.Content["thinkgear"]["langko"] }, 3, this.langButtonStyle);

                    if (GUILayout.Button(Localizer.Content["thinkgear"]["resetlang"])) {
                        Localizer.ResetLanguage();
                    }
                GUILayout.EndVertical();
            GUILayout.EndHorizontal();
        }

        // Options
        GUILayout.BeginHorizontal();
            GUILayout.BeginVertical(GUILayout.Width(this.labelWidth));
                GUILayout.Label(Localizer.Content["thinkgear"]["options"]);
            GUILayout.EndVertical();
            GUILayout.BeginVertical();
                // Each toggle reads and writes the other component on every GUI event, so the
                // shown state is that component's own.
                this.debug.enableDebugOutput = GUILayout.Toggle(this.debug.enableDebugOutput, "  " + Localizer.Content["thinkgear"]["showdata"]);
                // The axes component is optional, so its toggle appears only when one is attached.
                if (this.axes) this.axes.enabled = GUILayout.Toggle(this.axes.enabled, "  " + Localizer.Content["thinkgear"]["showaxes"]);

                if (this.showAdvancedMode && this.meditationSound) this.meditationSound.soundEnabled = GUILayout.Toggle(this.meditationSound.soundEnabled, "  " + Localizer.Content["thinkgear"]["emedsound"]);
                if (this.showAdvancedMode) {
                    GUILayout.BeginHorizontal();
                        GUILayout.Label("Target ");
                        // The slider runs from 5 to 100, and the label formats 30 as 30.00.
                        this.framerateLimiter.frameRate = GUILayout.HorizontalSlider(this.framerateLimiter.frameRate, 5, 100, GUILayout.Width(55));
                        GUILayout.Label(this.framerateLimiter.frameRate.ToString("##.00") + " fps");
                    GUILayout.EndHorizontal();
                    this.framerateLimiter.enableFrameRateDisplay = GUILayout.Toggle(this.framerateLimiter.enableFrameRateDisplay, "  " + Localizer.Content["thinkgear"]["enablefps"]);
                }
                if (this.showAdvancedMode && GUILayout.Button(Localizer.Content["thinkgear"]["resetprefs"])) {
                    // Clears every stored preference, but enableFullScreen in memory is
                    // unaffected, and CheckFullScreen stores it again the next time the screen
                    // differs from it.
                    PlayerPrefs.DeleteAll();
                }
            GUILayout.EndVertical();
        GUILayout.EndHorizontal();

        // An empty group of height 50 plus 20 pixels of space separates the options from the quit
        // button.
        GUILayout.BeginHorizontal(GUILayout.Height(50));
        GUILayout.EndHorizontal();
        GUILayout.Space(20);

        if (GUILayout.Button(Localizer.Content["thinkgear"]["quit"], GUILayout.Height(30)))
            Application.Quit();
    }
}
