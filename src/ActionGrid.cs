/*
 * Refreshes every action grid through the controller whenever this object is enabled.
 */
using UnityEngine;

public class ActionGrid : MonoBehaviour {

	void OnEnable() {
		ActionController.Instance.OnTurn();
	}
}
