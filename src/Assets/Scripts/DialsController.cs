/*
 * Once a second, copies the headset's meditation and attention readings from the DataController on
 * the ThinkGear object into whichever of the two dials are assigned.
 */
using UnityEngine;
[System.Serializable]
public class DialsController : MonoBehaviour
{
    public ValueDial meditationDial;
    public ValueDial attentionDial;
    private DataController thinkGearClient;
	
    public virtual void Start()
    {
        this.thinkGearClient = (DataController)GameObject.Find("ThinkGear").GetComponent(typeof(DataController));
        this.InvokeRepeating("UpdateDials", 0f, 1f);
    }
	
    public virtual void UpdateDials()
    {
        // Either dial may be left unassigned, and the Unity object check then skips it.
        if (this.meditationDial)
        {
            this.meditationDial.value = this.thinkGearClient.headsetData.meditation;
        }
        if (this.attentionDial)
        {
            this.attentionDial.value = this.thinkGearClient.headsetData.attention;
        }
    }
}
