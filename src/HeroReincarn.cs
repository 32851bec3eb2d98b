/*
 * A confirmation panel for reincarnation. OpenUI works out the crystal reward from total pet
 * levels, the cleared stage, a pet-card bonus and an optional Peeling bonus, shows each part and
 * keeps the rounded total in m_AF. Confirm sends that amount as a "TransCrystal" earn query. A
 * successful callback closes the panel, spends one Peeling if the toggle is on and calls
 * HeroReincarnGO. m_isRank picks which cancel button is visible.
 */
using UnityEngine;

public class HeroReincarn : MonoBehaviour 
{
	public UILabel m_HeroAF;
	public UILabel m_ClearanceAF;
	public UILabel m_PetAF;
	public UILabel m_PeelingCount;
	public UILabel m_PeelingAF;
	public UILabel m_AllAF;
    public UIToggle m_IsToggle;
    public GameObject m_Confirm;
	public GameObject m_Cancel;

	public GameObject m_CanelRank;
	
	private double m_AF = 0;
	/// <summary>
	/// 0 for a normal opening. Any other value is rank mode, which shows m_CanelRank instead of
	/// m_Cancel.
	/// </summary>
	private int m_isRank = 0;
	
	void Start() 
	{
			UIEventListener.Get(m_Confirm).onClick = OnConfirmClick;
			UIEventListener.Get(m_Cancel).onClick = OnCancelClick;
			UIEventListener.Get(m_CanelRank).onClick = OnCancelRankClick;
	}
	
	void OnCancelRankClick(GameObject go)
	{
			gameObject.SetActive(false);
			// Leaving from rank mode also clears the game controller's rank flag.
			PxTapGameControl.instance.m_isRank = 0;
	}
	
	void OnCancelClick(GameObject i_go)	//取消
	{
			gameObject.SetActive(false);
	}
	
	void OnConfirmClick(GameObject i_go)	//確定
	{
		
			Loading.WaitShow();
			ElbeTix.GameServer.statsQuery(new ElbeTix.StatsQuery(ElbeTix.StatsAction.earn, "TransCrystal", m_AF),OnServerCallBack);

	}
	
	private void OnServerCallBack(string err, string message)
	{
			if(err == null)
			{		
					gameObject.SetActive(false);					
					if((int)PXSave.instance.Peeling>0 && m_IsToggle.value)
					{
							// Uses the same condition that doubled the reward in OpenUI, but reads
							// the toggle's value at callback time.
							PXSave.instance.Peeling = (GameSecurity.safeInt)((int)PXSave.instance.Peeling - 1);
					} 		
					
					//最終turn符石用
					if(PxTapGameControl.instance.m_isRank == 1)
					{
							PxTapGameControl.instance.m_Clontrol.m_RankBtn.SetActive(false);
					}
					PxTapGameControl.instance.HeroReincarnGO(m_isRank==1,m_AF);
					
			} else {
					
					TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
				
			}
	}
	
	public void CheckIsPeel()
	{
			if((int)PXSave.instance.Peeling>0)
			{
					// Reopens the panel in whichever mode it was last opened.
					OpenUI(m_isRank);
			}
	}
	
	public void OpenUI(int i_isrank)
	{
			m_isRank = i_isrank;
		
			if(i_isrank == 0)
			{
					m_CanelRank.SetActive(false);
					m_Cancel.SetActive(true);
			}else{
					m_CanelRank.SetActive(true);
					m_Cancel.SetActive(false);
			}
		
			int l_level = 0;
		
			for(int i=0;i<33;i++)
			{
					l_level += PetForm.GetLv(i);
			}
			
			// Integer division: a level total of 2500 gives 2, and with m_Holy_AD at 50 that
			// becomes 3. Totals under 1000 give 0.
			double l_PetAF = l_level/1000*((100f+ArtifactForm.instance.m_Holy_AD)/100f);
			double l_ClerAF = 0;
			double l_NowAF = 0;
		
			// Stage 150 gives (150/15)^1.7 = 10^1.7 ≈ 50.1, which rounds to 50 when m_Holy_AD is
			// 0.
			if((int)PXSave.instance.NowLevel +1 >=HeroSkillForm.GetUnlockLevel(6))
					l_ClerAF = Mathf.Round(Mathf.Pow(Mathf.FloorToInt(((int)PXSave.instance.NowLevel +1)/15),1.7f)*((100f+ArtifactForm.instance.m_Holy_AD)/100f));
		
			m_HeroAF.text = l_PetAF.ToString();
			m_ClearanceAF.text = l_ClerAF.ToString();
		
		
			bool l_Bool = true;
			double l_PetCardCode = 0;
			
			// If any of the 33 pets is in state 3, the card bonus is 0. Otherwise it equals the
			// pet reward plus the clearance reward.
			for(int i=0;i<33;i++)
			{
					if(PetForm.GetPetState(i) == 3)
					{
							l_Bool = false;
							break;
					}
			}
		
			if(l_Bool == false)
					l_PetCardCode = 0;
			else
					l_PetCardCode = l_PetAF+l_ClerAF;
		
			m_PetAF.text = "+ "+l_PetCardCode.ToString();
			double l_PreAF = 0;
		
			m_PeelingCount.text = TextLocalization.Language.text("cohtap028")+"( "+PXSave.instance.Peeling+" )";
		
			// The Peeling bonus repeats the sum of the other three parts. Pet 3, clearance 50 and
			// card 53 give 106, so the total is 212.
			if((int)PXSave.instance.Peeling>0 && m_IsToggle.value)
			{
					l_PreAF = l_PetAF+l_ClerAF+l_PetCardCode;
			}else{
					l_PreAF = 0;
			}

			m_PeelingAF.text = l_PreAF.ToString();
		
			m_AllAF.text = (l_PetAF+l_ClerAF+l_PetCardCode+l_PreAF).ToString();
			// The labels show unrounded values, but the server is sent this rounded total.
			m_AF = System.Math.Round(l_PetAF+l_ClerAF+l_PetCardCode+l_PreAF);
		
			gameObject.SetActive(true);
	}
}
