/*
 * Clicking this object opens one of two panels, chosen by the rank flag on the shared game
 * control.
 */
using UnityEngine;
using ElbeTix;

public class RankState : MonoBehaviour {
	public GameObject m_RankPanel;
	public GameObject m_IsGotoRankPanel;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(gameObject).onClick = OnRankBtn;
	}
	void OnRankBtn(GameObject go){
		// Zero shows m_IsGotoRankPanel; any other value shows m_RankPanel.
		if(PxTapGameControl.instance.m_isRank == 0){
			m_IsGotoRankPanel.SetActive(true);
		}else{
			m_RankPanel.SetActive(true);
		}
	}
}
