/*
 * Deactivates its own object, and with it all its children, when called.
 */
using UnityEngine;

public class SettingAnimationLoader : MonoBehaviour {
	public void stopSettinganimation(){
		gameObject.SetActive(false);
	}
}
