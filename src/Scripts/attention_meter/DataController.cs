using UnityEngine;

[System.Serializable]
public enum DisplayType { Toshiba, Other }

[System.Serializable]
public enum State {
	Disconnected, Scanning, Connected,
	DisconnectRequested, ReconnectCountdown, Reconnecting
}
