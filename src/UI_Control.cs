/*
 * Gathers the main screen's buttons, labels, sprites, panels and skill components as public fields
 * that the Unity inspector fills in. It has no methods and no state of its own, so it only exposes
 * these references for other scripts to read or change.
 */
using UnityEngine;
public class UI_Control: MonoBehaviour {
	
	// Daily & Boss button group
	public GameObject m_EnterDailyBut;
   	public GameObject m_ExitDailyBut;
 	public GameObject m_EnterWeekBut;
   	public GameObject m_ExitWeekBut;
	public GameObject m_EnterActivityBut;
   	public GameObject m_ExitActivityBut;
	public GameObject m_BossBut;
	public GameObject m_BossTimeTxtObj;

	public GameObject m_info;

	// Features group
	public GameObject m_FeaturesPanelUI;
	public GameObject m_CloseFeaturesBtn;
	public GameObject m_OfflineCoinBtn;
	public GameObject m_PetWeaponBtn;
	public GameObject m_DailyBossBtn;
	public GameObject m_RankBtn;
	public GameObject m_ServerBuffBtn;
	public GameObject m_FriendBtn;
	public GameObject m_DailyBtn;
	public GameObject m_TrophyBtn;
	public GameObject m_LeaderboardBtn;
	public GameObject m_SettingBtn;
	public Transform m_TopUI;
	public Transform m_BotUI;

	public UILabel m_BossButtxt;
	public UILabel m_BossTimeTxt;
	
	public UILabel m_LevelLabel;
	public UILabel m_LevelPointLabel;
	
	public UILabel m_MoneyLabel;
	public UILabel m_GemLabel;
	public UILabel m_AFLabel;

    //enemy new atack
    public UISprite[] m_BakemonoNewAttackUI;
	
    public GameObject m_BakemonoHPUI;
	public UILabel m_BakemonoHP;
	public UILabel m_BakemonoName;
	public UISprite m_BossTimeBar;
	public UISprite m_BakemonoHPBar;
	/// <summary>
	/// Typed as the PetDeath component rather than a GameObject, so readers reach that component's
	/// members directly.
	/// </summary>
	public PetDeath m_PetDeathPanel;

	public GameObject m_MapEditPanel;
    /// <summary>
    /// One HeroSkill per entry; the array length comes from the inspector.
    /// </summary>
    public HeroSkill[] m_HeroSkill;

	public FriendSkill m_FriendSkill;
	public GuildSkill m_GuildSkill;

	// UI MENU
	public SummonPetField m_SummonPetField;
	public CharacterSkillField m_CharacterSkillField;
	public ArtifactField m_ArtifactField;
	public OtherItemField m_OtherItemField;

	public EquipmentField m_EquipmentField;
	
	public GameObject m_ChUIMenuBut;
	public GameObject m_PetUIMenuBut;
	public GameObject m_AFUIMenuBut;
	public GameObject m_OtUIMenuBut;
	public GameObject m_EmUIMenuBut;
	
}
