/*
 * Shows or hides the artifact backpack panel, refreshing the crystal balance label each time it
 * opens.
 */
using UnityEngine;

/// <summary>
/// 聖物背包
/// </summary>
public class ArtifactField : MonoBehaviour {
	
	public UILabel		m_AFValue;			//聖物幻晶數值
	public AFBuyItem	m_AFBuyItem;
	public AFItem[]		m_AFItem;			//聖物物件
	
	public void OpenUI(){
		m_AFValue.text = ACValue.instance.SetString( PXSave.instance.TransCrystal );
		this.gameObject.SetActive( true );
	}
	
	public void CloseUI(){
		this.gameObject.SetActive( false );
	}
}
