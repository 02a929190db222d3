/*
 * Each frame, starts or stops its looping AudioSource to match soundEnabled, and eases the volume
 * toward meditation/100, read from the DataController on the object named ThinkGear.
 */
using UnityEngine;

// While on, plays its looping clip with the volume following meditation.
[System.Serializable] [RequireComponent(typeof(AudioSource))]
public class MeditationSoundController : MonoBehaviour
{
	public bool soundEnabled;
	
	DataController thinkGear;
	
	public virtual void Start()
	{
		thinkGear = (DataController)GameObject.Find("ThinkGear").GetComponent(typeof(DataController));
		audio.loop = true;
	}
	
	public virtual void Update()
	{
		if (soundEnabled && !audio.isPlaying)
			audio.Play();
		else if (!soundEnabled && audio.isPlaying)
			audio.Stop();
		
		audio.volume = Mathf.Lerp(audio.volume, thinkGear.headsetData.meditation / 100f, Time.deltaTime);
	}
}
