using System;
using UnityEngine;
using UnityScript.Lang;

[RequireComponent(typeof(HelpGUI))]
[Serializable]
public class HelpController : MonoBehaviour
{
    public HelpComponent[] components;

    private HelpGUI gui;

    public virtual void Awake()
    {
        this.gui = (HelpGUI)this.GetComponent(typeof(HelpGUI));
    }

    public virtual void OnGUI()
    {
        GUI.depth = 11;
        if (UserStatus.hasBannerDisplayed && !UserStatus.isMenuDisplayed && UnityEngine.Event.current != null && UnityEngine.Event.current.type == EventType.MouseDown && UnityEngine.Event.current.button == 0) {
            this.gui.OnClicked(Input.mousePosition);
        }
    }
}
