using UnityEngine;

public class SummonPetField : MonoBehaviour {

    /// <summary>
    /// 現在擁有的金幣
    /// </summary>
    public UILabel m_CoinValue;

    /// <summary>
    /// 寵物項目
    /// </summary>
    public PetItem[] m_Item;

    /// <summary>
    /// 打開召喚寵物介面
    /// </summary>
    public void OpenUI() {
        // The coin count is read once when opened; the label does not update while the panel stays
        // open.
        m_CoinValue.text = ACValue.instance.SetString((double)PXSave.instance.coin);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 關閉寵物召喚介面
    /// </summary>
    public void CloseUI() {
        // Only hides the panel; pet items and the coin label keep their state for the next OpenUI.
        gameObject.SetActive(false);
    }

}
