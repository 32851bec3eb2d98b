/*
 * Wires the multiplier buttons so that a click highlights only the clicked button and sets the
 * level-up multiplier. The value goes to HeroForm when m_Page is 0 and to PetForm otherwise, and
 * an immediate UI refresh follows.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class BuyLevelxN : MonoBehaviour
{
	/// <summary>
	/// 選擇鍵
	/// </summary>
	[SerializeField] public BuyLevelBtn[] m_Btn;

	[SerializeField]
	/// <summary>
	/// 頁面
	/// </summary>
	public int m_Page;

	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < m_Btn.Length; i++) 
		{
			// Every button shares one handler, which tells them apart by GameObject name rather
			// than array index.
			UIEventListener.Get(m_Btn[i].gameObject).onClick = OnSelecelClick;
		}
	}

	/// <summary>
	/// 選擇等級
	/// </summary>
	void OnSelecelClick(GameObject i_go)
	{
		if (m_Page == 0) 
		{
            // A name outside these four cases changes no state, but the refresh below still runs.
            switch (i_go.name)
            {
                case "levelx1Btn":
                    m_Btn[0].SetButtonColor(true);
                    m_Btn[1].SetButtonColor(false);
                    m_Btn[2].SetButtonColor(false);
                    m_Btn[3].SetButtonColor(false);
                    HeroForm.instance.m_LvUpxN = 1;
                    break;

                case "levelx10Btn":
                    m_Btn[0].SetButtonColor(false);
                    m_Btn[1].SetButtonColor(true);
                    m_Btn[2].SetButtonColor(false);
                    m_Btn[3].SetButtonColor(false);
                    HeroForm.instance.m_LvUpxN = 10;
                    break;

                case "levelx100Btn":
                    m_Btn[0].SetButtonColor(false);
                    m_Btn[1].SetButtonColor(false);
                    m_Btn[2].SetButtonColor(true);
                    m_Btn[3].SetButtonColor(false);
                    HeroForm.instance.m_LvUpxN = 100;
                    break;

                case "levelxMaxBtn":
                    m_Btn[0].SetButtonColor(false);
                    m_Btn[1].SetButtonColor(false);
                    m_Btn[2].SetButtonColor(false);
                    m_Btn[3].SetButtonColor(true);
                    // The Max button stores 999 as its multiplier.
                    HeroForm.instance.m_LvUpxN = 999;
                    break;
            }
		}
		else 
		{
            switch (i_go.name)
            {
                case "levelx1Btn":
                    m_Btn[0].SetButtonColor(true);
                    m_Btn[1].SetButtonColor(false);
                    m_Btn[2].SetButtonColor(false);
                    m_Btn[3].SetButtonColor(false);
                    PetForm.instance.m_LvUpxN = 1;
                    break;

                case "levelx10Btn":
                    m_Btn[0].SetButtonColor(false);
                    m_Btn[1].SetButtonColor(true);
                    m_Btn[2].SetButtonColor(false);
                    m_Btn[3].SetButtonColor(false);
                    PetForm.instance.m_LvUpxN = 10;
                    break;

                case "levelx100Btn":
                    m_Btn[0].SetButtonColor(false);
                    m_Btn[1].SetButtonColor(false);
                    m_Btn[2].SetButtonColor(true);
                    m_Btn[3].SetButtonColor(false);
                    PetForm.instance.m_LvUpxN = 100;
                    break;

                case "levelxMaxBtn":
                    m_Btn[0].SetButtonColor(false);
                    m_Btn[1].SetButtonColor(false);
                    m_Btn[2].SetButtonColor(false);
                    m_Btn[3].SetButtonColor(true);
                    PetForm.instance.m_LvUpxN = 999;
                    break;
            }
		}

        // The refresh runs after every click, whichever form was updated.
        PxTapGameControl.instance.UIUpdateNOW();
	}
}
