using UnityEngine;

/// <summary>
/// A button that opens a web page.
/// </summary>
public class ButtonURL : MonoBehaviour {

	public string URL;

	void OnClick() {
		Application.OpenURL(URL);
	}
}
