/*
 * Draws a multiplier button as selected, with a white button and opaque black labels, or as
 * unselected, with a grey button and translucent grey labels.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class BuyLevelBtn : MonoBehaviour {

	/// <summary>
	/// 按鈕
	/// </summary>
	public UISprite m_Btn;

    public UILabel m_LevelTop;
    public UILabel m_LevelBot;

    public void SetButtonColor(bool i_State)
    {
        m_Btn.color = i_State ? new Color(1f, 1f, 1f) : new Color(0.59f, 0.59f, 0.59f);
        m_LevelTop.color = i_State ? new Color(0f, 0f, 0f, 1f) : new Color(0.59f, 0.59f, 0.59f, 0.7f);
        m_LevelBot.color = i_State ? new Color(0f, 0f, 0f, 1f) : new Color(0.59f, 0.59f, 0.59f, 0.7f);
    }
}
