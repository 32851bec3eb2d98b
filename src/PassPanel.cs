/*
 * Shows the player's id and password. On request it saves a screenshot to the gallery and
 * announces success.
 */
using UnityEngine;
using TextLocalization;

public class PassPanel : MonoBehaviour {

	public UILabel id;
	public UILabel pass;

	void OnEnable () {
		id.text = ElbeTix.GameServer.playerInfo.pid;
		pass.text = ElbeTix.GameServer.playerInfo.pass;
	}

	public void SaveToGallery () {
		SA_Singleton<UM_Camera>.instance.OnImageSaved += OnImageSaved;
		SA_Singleton<UM_Camera>.instance.SaveScreenshotToGallery();
	}

	private void OnImageSaved (UM_ImageSaveResult result) {
		// The handler removes itself, so each save request produces a single result notice.
		SA_Singleton<UM_Camera>.instance.OnImageSaved -= OnImageSaved;
		if (result.IsSucceeded) {
			TextEffect.Notice(Language.text("passSaved"));
		}

	}

}
