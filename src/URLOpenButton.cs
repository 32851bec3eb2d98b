/*
 * Makes a sprite button that turns grey while held and, on release, plays a click sound and opens
 * the AndroidURL set in the inspector.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class URLOpenButton : MonoBehaviour {

[Tooltip("Android用URL")]
	public string AndroidURL;
[Tooltip("iOS用URL")]
	public string IosURL;

	UISprite mySprite;
	
	void Start(){
		mySprite = GetComponent<UISprite>();
	}
	//インスペクターで設定したURLに飛ぶ処理
	//アタッチしたボタンを長押し（ドラッグ）しても飛ばないように"OnClick"ではなく"OnPress"で処理
	void OnPress(bool pressed){
		if(pressed){
			mySprite.color = Color.gray;
			return;
		}
			mySprite.color = Color.white;
          MasterAudio.PlaySoundAndForget("Click", 1.0f, null, 0.0f, null);

		Application.OpenURL(AndroidURL);
	}
}
