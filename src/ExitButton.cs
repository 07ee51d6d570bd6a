/*
 * Quits the application when the attached UI object is clicked.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour {

	void OnClick() {
		Application.Quit();
	}
}
