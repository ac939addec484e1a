/*
 * Keeps a vibration on/off flag saved in PlayerPrefs. Init loads it, defaulting to on, and Shake
 * vibrates the device only while it is on.
 */
using UnityEngine;

public class ShakeManager : SingerObject<ShakeManager> {

	private bool isOpenShake = false;
	public bool IsOpenShake {
		set {
			isOpenShake = value;
			PlayerPrefs.SetInt (Application.productName + "_IsOpenShake", value ? 1 : 0);
		}

		get {
			return isOpenShake;
		}
	}

	//启动
	public void Init(){
		isOpenShake = PlayerPrefs.GetInt (Application.productName + "_IsOpenShake", 1) == 1;
	}

	//开启震动
	public void Shake(){
		if (IsOpenShake) {
			Handheld.Vibrate ();
		}
	}
}
