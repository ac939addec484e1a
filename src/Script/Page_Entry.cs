/*
 * On start, opens the sign-in page through its shared instance.
 */
using UnityEngine;

public class Page_Entry : MonoBehaviour {

	void Start () {
        Page_Sign.inst.Show();
	}

}
