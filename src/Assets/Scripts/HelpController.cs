/*
 * On a left mouse press, and only after UserStatus reports the banner shown with no menu open,
 * hands the mouse position to the HelpGUI on the same object, drawing at depth 11.
 */
using System;
using UnityEngine;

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
        if (UserStatus.hasBannerDisplayed && !UserStatus.isMenuDisplayed && Event.current != null && Event.current.type == EventType.MouseDown && Event.current.button == 0) {
            this.gui.OnClicked(Input.mousePosition);
        }
    }
}
