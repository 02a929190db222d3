/*
 * Broadcasts a message to every GameObject that FindObjectsOfType returns, as Localizer does on a
 * language change.
 */
using UnityEngine;

public class GameHelper
{
	public static void SendMessageToAll(string message, object value, SendMessageOptions options)
	{
		foreach (GameObject sceneObject in (GameObject[])Object.FindObjectsOfType(typeof(GameObject)))
			sceneObject.SendMessage(message, value, options);
	}
}
