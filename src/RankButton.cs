/*
 * On press, shows the m_Button objects and hides the rank label when the type is General, or the
 * reverse for Rank; releases are ignored.
 */
using UnityEngine;

public class RankButton : MonoBehaviour 
{
	public GameObject[] m_Button;
	public UILabel m_RankInfo;
	public enum ButtonType
	{
		General = 0,
		Rank = 1,
	}
	public ButtonType isType;
	
	public void OnPress (bool pressed)
	{
		if (!pressed)
			return;
		
		for (int i = 0; i < m_Button.Length; i ++) 
		{
			m_Button[i].SetActive (isType == ButtonType.General);
		}
		m_RankInfo.gameObject.SetActive (!(this.isType == ButtonType.General));
		

	}
	

}
