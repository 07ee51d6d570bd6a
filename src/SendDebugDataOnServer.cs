using UnityEngine;
using Life;

public class SendDebugDataOnServer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
