/*
 * Saves the game when the button is released. Pressing greys the sprite and releasing restores it
 * to white. The release then shows loading and runs a connection check whose callback saves, hides
 * loading and announces the result.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// 存檔按鈕
/// </summary>
public class ButtonSave : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(this.gameObject).onPress = OnSave;
	}

	/// <summary>
	/// 是否進行存檔
	/// </summary>
	void OnSave(GameObject go, bool state)
	{
		go.GetComponent<UISprite> ().color = Color.gray;
		if (state) 
		{
			return;
		}
		go.GetComponent<UISprite> ().color = Color.white;

		Loading.WaitShow();
		// IsGoSave runs only as this callback, so nothing is saved unless the check calls back.
		ElbeTix.GameServer.Internetconnection(new ElbeTix.ZallaDexProfileDailyBossCallback(IsGoSave));

	}

	void IsGoSave()
	{
        // Battle state is reported before the save is written.
        PxTapGameControl.instance.BeforeReportBattle();
		PXSave.save (true);
		Loading.Hide();
        MasterAudio.PlaySoundAndForget("Tapsave");
		TextEffect.Notice (TextLocalization.Language.text ("save"));
	}
}
