/*
 * Shows a panel with a given texture and, beside it, one character sprite picked from
 * HeroForm.m_EMAxx, or a default object when none of the listed numbers is present. A toggle then
 * stores a "show" flag in PlayerPrefs and can close the panel.
 */
using UnityEngine;

public class EventPanel : MonoBehaviour
{
	/// <summary>
	/// Holds one local position for each character sprite; the three differ only in x.
	/// </summary>
	private struct TexturePosition
	{
		public static Vector3 m_701 = new Vector3(300f, -840f, 0f);

		public static Vector3 m_702 = new Vector3(345f, -840f, 0f);

		public static Vector3 m_703 = new Vector3(250f, -840f, 0f);
	}

	public UISprite m_CharacterTexture;

	public GameObject m_Default;

	public UITexture m_Texture;

	public UIToggle m_ToggleBtn;

	public GameObject m_FormObj;

	public string m_URL = string.Empty;

	public void Init(Texture i_Texture)
	{
		m_Texture.mainTexture = i_Texture;
		// The widget takes the texture's own pixel size.
		m_Texture.height = i_Texture.height;
		m_Texture.width = i_Texture.width;
		// Checks 701, then 702, then 703, and the first one present wins, so with 701 and 703 both
		// listed the "701" sprite is used.
		if (HeroForm.m_EMAxx.Contains(701))
		{
			m_CharacterTexture.spriteName = "701";
			m_CharacterTexture.transform.localPosition = TexturePosition.m_701;
			m_Default.SetActive(false);
			m_CharacterTexture.SetActive(true);
		}
		else if (HeroForm.m_EMAxx.Contains(702))
		{
			m_CharacterTexture.spriteName = "702";
			m_CharacterTexture.transform.localPosition = TexturePosition.m_702;
			m_Default.SetActive(false);
			m_CharacterTexture.SetActive(true);
		}
		else if (HeroForm.m_EMAxx.Contains(703))
		{
			m_CharacterTexture.spriteName = "703";
			m_CharacterTexture.transform.localPosition = TexturePosition.m_703;
			m_Default.SetActive(false);
			m_CharacterTexture.SetActive(true);
		}
		else
		{
			m_CharacterTexture.SetActive(false);
			m_Default.SetActive(true);
		}
	}

	public void OpenUI()
	{
		base.gameObject.SetActive(true);
	}

	public void Close()
	{
		base.gameObject.SetActive(false);
	}

	public void CheckShowState()
	{
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		// With the toggle on, the panel closes and 1 is stored; with it off, 0 is stored and the
		// panel stays open.
		if (m_ToggleBtn.value)
		{
			Close();
			PlayerPrefs.SetInt("show", 1);
		}
		else
		{
			PlayerPrefs.SetInt("show", 0);
		}
	}
}
