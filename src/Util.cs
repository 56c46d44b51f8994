using System.Collections.Generic;
using UnityEngine;
using SonyMobile.AREffect.Theme.Unity;

/// <summary>
/// Helpers the scripts share: objects registered by name, messages to IReceiver components, layers,
/// and the reset that SceneController asks for and Resetter carries out.
/// </summary>
public static class Util {
	public static float initialTime;

	private static Dictionary<string, GameObject> gameObjects = new Dictionary<string, GameObject>();
	private static bool resetted = false;

	public static void SetGameObject(GameObject obj, string name) {
		gameObjects[name] = obj;
	}

	/// <summary>
	/// Null until an object registers under that name.
	/// </summary>
	public static GameObject GetGameObject(string name) {
		GameObject obj;
		gameObjects.TryGetValue(name, out obj);
		return obj;
	}

	public static void SendMessage(GameObject sender, GameObject receiver, string message, float[] param) {
		foreach (IReceiver r in receiver.GetComponents<IReceiver>()) {
			r.OnReceiveMessage(sender, message, param);
		}
	}

	/// <summary>
	/// The effector on this transform or its nearest parent, else null.
	/// </summary>
	public static AREffectEffector SearchParentEffector(Transform t) {
		for (; t != null; t = t.parent) {
			AREffectEffector effector = t.GetComponent<AREffectEffector>();
			if (effector != null) {
				return effector;
			}
		}
		return null;
	}

	public static void SetChildLayer(GameObject obj, int layer) {
		obj.layer = layer;
		for (int i = 0; i < obj.transform.childCount; i++) {
			SetChildLayer(obj.transform.GetChild(i).gameObject, layer);
		}
	}

	/// <summary>
	/// From now on a SceneController's reset is pending here until SetResetProcessed.
	/// </summary>
	public static void RegisterResetListener() {
		SceneController.ResetRequested -= onReset;
		SceneController.ResetRequested += onReset;
	}

	public static bool IsResetted() {
		return resetted;
	}

	public static void SetResetProcessed() {
		resetted = false;
	}

	private static void onReset() {
		resetted = true;
	}
}
