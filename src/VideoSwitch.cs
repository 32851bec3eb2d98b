/*
 * Toggles the m_VIPvodeo flag on PxTapGameControl from a button and keeps the label in step: a
 * true flag shows the "videoff" text and a false one shows "videon". The toggle only takes effect
 * once the first VIP trophy is achieved or collected.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
public class VideoSwitch : MonoBehaviour {

	public UILabel m_txt;
	// Use this for initialization
	void Start () {

		if (PxTapGameControl.instance.m_VIPvodeo)
		{
			m_txt.text = TextLocalization.Language.text("videoff");
		}else{
			m_txt.text = TextLocalization.Language.text("videon");
		}

		  // NGUI calls Sw with true on press and with false on release.
		  UIEventListener.Get(this.gameObject).onPress = Sw; 
	}

	void Sw(GameObject go, bool state)
		{
	// Greys on press; the release call restores white and does the work.
	go.GetComponent<UISprite>().color = Color.gray;
	  if (state == true ) return;
	  go.GetComponent<UISprite>().color = Color.white;
      MasterAudio.PlaySoundAndForget("Click", 1.0f, null, 0.0f, null);

     // Without the VIP trophy the flag is left alone and a notice is shown, but the label is still
     // refreshed below.
     if (NewAtvice.VIPTrophy[0].achieved || NewAtvice.VIPTrophy[0].collected)
     {
      if (PxTapGameControl.instance.m_VIPvodeo){
	  	PxTapGameControl.instance.m_VIPvodeo = false;
			
		  	}else{
		  		PxTapGameControl.instance.m_VIPvodeo = true;
		  	}
     }else{
     TextEffect.Notice(TextLocalization.Language.text("VIPsw"));
     }


	if (PxTapGameControl.instance.m_VIPvodeo)
		{
			m_txt.text = TextLocalization.Language.text("videoff");
		}else{
			m_txt.text = TextLocalization.Language.text("videon");
		}
	}





	/// <summary>
	/// Re-reads the flag and the localized text, so calling this after a language change updates
	/// the label.
	/// </summary>
	public void SetLang() {
        if (PxTapGameControl.instance.m_VIPvodeo) {
                m_txt.text = TextLocalization.Language.text("videoff");
            } else {
                    m_txt.text = TextLocalization.Language.text("videon");
        }
    }
}
