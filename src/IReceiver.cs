using UnityEngine;

/// <summary>
/// What takes the messages that Util.SendMessage hands on: taps as "TouchHit", actions as the
/// ActionController names them.
/// </summary>
public interface IReceiver {
	void OnReceiveMessage (GameObject sender, string message, float[] param);
}
