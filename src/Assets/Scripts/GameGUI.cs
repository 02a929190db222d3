/*
 * Draws the game's side panel with immediate-mode GUI. It shows current and best times for the
 * active mode and two buttons that switch the GameController between MEDITATION and ATTENTION. In
 * meditation mode only, a second column adds current and best float heights. The skin and header
 * style are cached from Localizer, so OnLanguageChanged must run again to pick up a new skin,
 * while label texts are read every frame.
 */
using UnityEngine;
[System.Serializable]
[RequireComponent(typeof(GameController))]
public class GameGUI : MonoBehaviour
{
    private GameController controller;
    private GUIStyle headerStyle;
    private GUISkin tempSkin;
	
    public virtual void Start()
    {
        // This loads the skin before the first OnGUI call, which assigns it to GUI.skin each
        // frame.
        this.OnLanguageChanged();
        this.controller = (GameController)this.GetComponent(typeof(GameController));
    }
	
    public virtual void OnLanguageChanged()
    {
        this.tempSkin = Localizer.Skins["main"];
        this.headerStyle = this.tempSkin.GetStyle("GameHeader");
    }
	
    public virtual void OnGUI()
    {
        GUI.skin = this.tempSkin;
        GUILayout.BeginArea(new Rect(50, 10, 150, Screen.height - 10));
        GUILayout.BeginVertical();
        if (this.controller.mode == GameController.MEDITATION)
        {
            GUILayout.Label(Localizer.Content["game"]["cfloattime"]);
            GUILayout.Label(this.controller.currentTime.ToString("f") + "s", this.headerStyle);
            GUILayout.Label(Localizer.Content["game"]["bfloattime"]);
            GUILayout.Label(this.controller.bestFloatTime.ToString("f") + "s", this.headerStyle);
        }
        else
        {
            GUILayout.Label(Localizer.Content["game"]["cburntime"]);
            GUILayout.Label(this.controller.currentTime.ToString("f") + "s", this.headerStyle);
            GUILayout.Label(Localizer.Content["game"]["bburntime"]);
            GUILayout.Label(this.controller.bestBurnTime.ToString("f") + "s", this.headerStyle);
        }
        GUILayout.Space(30);
        GUILayout.BeginVertical(GUILayout.Width(60));
        // These buttons use absolute rectangles near the vertical middle of the screen rather than
        // the surrounding layout area.
        if (GUI.Button(new Rect(10, Screen.height / 2 - 38, 90, 36), Localizer.Content["game"]["float"]))
        {
            // Choosing a mode also calls DestroyActive, even when that mode is already selected.
            this.controller.mode = GameController.MEDITATION;
            this.controller.DestroyActive();
        }
        if (GUI.Button(new Rect(10, Screen.height / 2 + 2, 90, 36), Localizer.Content["game"]["burn"]))
        {
            this.controller.mode = GameController.ATTENTION;
            this.controller.DestroyActive();
        }
        GUILayout.EndVertical();
        GUILayout.EndVertical();
        GUILayout.EndArea();
        // The second column sits beside the first at x 210 and exists only in meditation mode.
        if (this.controller.mode == GameController.MEDITATION)
        {
            GUILayout.BeginArea(new Rect(210, 10, 150, 260));
            GUILayout.BeginVertical();
            GUILayout.Label(Localizer.Content["game"]["cfloatht"]);
            GUILayout.Label(this.controller.currentFloatHeight.ToString("f") + "m", this.headerStyle);
            GUILayout.Label(Localizer.Content["game"]["bfloatht"]);
            GUILayout.Label(this.controller.bestFloatHeight.ToString("f") + "m", this.headerStyle);
            GUILayout.EndVertical();
            GUILayout.EndArea();
        }
    }
}
