/*
 * Fills a skill detail panel and then shows it. OpenUI describes one of the hero's six slots,
 * taking name and icon from HeroSkillForm for the current character and scaling base duration and
 * cooldown through UDTime and CDTime. OpenUIFG uses the player's friend experience for slot 0 and
 * guild experience for any other slot, and derives every figure from the level ExpToLv returns.
 * Both methods overwrite all five labels and the icon before activating the GameObject, so one
 * panel can be reused for any skill.
 */
using UnityEngine;

public class HeroSkillInOf : MonoBehaviour {

	public UILabel m_inofName;
	public UILabel m_Lv;
	public UISprite m_Icon;
	public UILabel m_R;
	public UILabel m_Ud;
	public UILabel m_Cd;

	public void OpenUI(int i_SkillNumber,string i_R){
		
		m_inofName.text = HeroSkillForm.GetSkillName(PxTapGameControl.instance.m_Character,i_SkillNumber);
		m_Icon.spriteName = HeroSkillForm.GetSkillIconName(PxTapGameControl.instance.m_Character,i_SkillNumber);
		
		// A learned skill shows its level plus the sum of slot equipment points, all-skill points
		// and the hero buff level; the hex codes in brackets are colour tags closed by [-].
		if(HeroSkillForm.GetSkillLv(i_SkillNumber)>0)
		{
			// An active buff switches the bonus to a darker blue; for example, level 5 with 2 slot
			// points, 1 all-skill point and buff 1 shows Lv 5(+4).
			if(HeroForm.instance.m_ChangeBuffSkillLevel > 0)
			{				
				m_Lv.text = "Lv [00cfff]"+HeroSkillForm.GetSkillLv(i_SkillNumber)+"([0044FF]+"
					+(EquipmentForm.instance.m_SkillPoints[i_SkillNumber]+EquipmentForm.instance.m_AllSkillPoints+HeroForm.instance.m_ChangeBuffSkillLevel)+"[-])[-]";	
			}
			else if( EquipmentForm.instance.m_SkillPoints[i_SkillNumber] > 0 || EquipmentForm.instance.m_AllSkillPoints > 0 )
			{				
				m_Lv.text = "Lv [00cfff]"+HeroSkillForm.GetSkillLv(i_SkillNumber)+"(+"
					+(EquipmentForm.instance.m_SkillPoints[i_SkillNumber]+EquipmentForm.instance.m_AllSkillPoints+HeroForm.instance.m_ChangeBuffSkillLevel)+")[-]";			
			}
			else
			{
				m_Lv.text = "Lv [00cfff]"+HeroSkillForm.GetSkillLv(i_SkillNumber)+"[-]";
			}
		}else{
			m_Lv.text = TextLocalization.Language.text("learningskill");
		}
		
		// The effect text comes from the caller unchanged.
		m_R.text=i_R;
		
		// For example, a base duration of 30 with an artifact value of 20 shows 36, and a base
		// cooldown of 600 with a value of 25 shows 450.
		m_Ud.text = TextLocalization.Language.text("cohtap021")+": "+HeroSkillForm.GetDurationTime(i_SkillNumber)*UDTime(i_SkillNumber)+" "+TextLocalization.Language.text("sec");
		m_Cd.text = TextLocalization.Language.text("cohtap022")+": "+HeroSkillForm.GetCoolDown(i_SkillNumber)*CDTime(i_SkillNumber)+" "+TextLocalization.Language.text("sec");
		
		this.gameObject.SetActive(true);
	}

	public void OpenUIFG(int i_SkillNumber){
		
		
		m_inofName.text = TextLocalization.Language.text(OtherSkillForm.GetSkillName(i_SkillNumber));
		m_Icon.spriteName = OtherSkillForm.GetSkillIcon(i_SkillNumber);
		// At level 3 this branch shows multiplier 1.15, duration 15+45=60 and cooldown
		// 3150-450=2700.
		if(i_SkillNumber==0)
		{
			if(OtherSkillForm.GetSkillState(i_SkillNumber)>0)			
				m_Lv.text = "Lv [00cfff]"+OtherSkillForm.ExpToLv(OtherSkillForm.FGType.Friend,ElbeTix.GameServer.playerStats["xp"].AsInt)+"[-]";		
			else
				m_Lv.text = TextLocalization.Language.text("learningskill");
			
			m_R.text=TextLocalization.Language.text("cohtap034")+" x "+(1+OtherSkillForm.ExpToLv(OtherSkillForm.FGType.Friend,ElbeTix.GameServer.playerStats["xp"].AsInt)*0.05f);
			
			m_Ud.text = TextLocalization.Language.text("cohtap021")+": "+(15+15*OtherSkillForm.ExpToLv(OtherSkillForm.FGType.Friend,ElbeTix.GameServer.playerStats["xp"].AsInt))+" "+TextLocalization.Language.text("sec");
			m_Cd.text = TextLocalization.Language.text("cohtap022")+": "+(3150-150*OtherSkillForm.ExpToLv(OtherSkillForm.FGType.Friend,ElbeTix.GameServer.playerStats["xp"].AsInt))+" "+TextLocalization.Language.text("sec");
		}
		else
		{
			if(OtherSkillForm.GetSkillState(i_SkillNumber)>0)
				m_Lv.text = "Lv [00cfff]"+OtherSkillForm.ExpToLv(OtherSkillForm.FGType.Guild,ElbeTix.GameServer.GuildDetails.xp)+"[-]";
			else
				m_Lv.text = TextLocalization.Language.text("learningskill");
						
			// The guild multiplier grows twice as fast per level, so level 3 gives 1.3.
			m_R.text=TextLocalization.Language.text("cohtap032")+" x "+(1+OtherSkillForm.ExpToLv(OtherSkillForm.FGType.Guild,ElbeTix.GameServer.GuildDetails.xp)*0.1f);
			
			m_Ud.text = TextLocalization.Language.text("cohtap021")+": "+(15+15*OtherSkillForm.ExpToLv(OtherSkillForm.FGType.Guild,ElbeTix.GameServer.GuildDetails.xp))+" "+TextLocalization.Language.text("sec");
			m_Cd.text = TextLocalization.Language.text("cohtap022")+": "+(3150-150*OtherSkillForm.ExpToLv(OtherSkillForm.FGType.Guild,ElbeTix.GameServer.GuildDetails.xp))+" "+TextLocalization.Language.text("sec");
		}
		
		this.gameObject.SetActive(true);
	}
	/// <summary>
	/// Slot 0 duration is never scaled, while other slots add their artifact percentage (20 gives
	/// 1.2); a number outside 0–5 returns 0, so the panel shows zero.
	/// </summary>
	float UDTime(int i_SkillNumber){
		float l_BuffTimeCount = 0;
		switch(i_SkillNumber)
		{
		case 0:            		
			l_BuffTimeCount = 1;
			break;
		case 1:
			l_BuffTimeCount = 1+ArtifactForm.instance.m_Skill2_HT/100f;
			break;
		case 2:
			l_BuffTimeCount = 1+ArtifactForm.instance.m_Skill3_HT/100f;
			break;
		case 3:
			l_BuffTimeCount = 1+ArtifactForm.instance.m_Skill4_HT/100f;
			break;
		case 4:
			l_BuffTimeCount = 1+ArtifactForm.instance.m_Skill5_HT/100f;
			break;
		case 5:
			l_BuffTimeCount = 1+ArtifactForm.instance.m_Skill6_HT/100f;
			break;
		}

		return l_BuffTimeCount;
	}
	/// <summary>
	/// Every slot, including 0, subtracts its artifact percentage (25 gives 0.75), and a number
	/// outside 0–5 returns 0.
	/// </summary>
	float CDTime(int i_SkillNumber){
		float l_BuffTimeCount = 0;
		switch(i_SkillNumber)
		{
		case 0:            		
			l_BuffTimeCount = 1-ArtifactForm.instance.m_Skill1_CD/100f;
			break;
		case 1:
			l_BuffTimeCount = 1-ArtifactForm.instance.m_Skill2_CD/100f;
			break;
		case 2:
			l_BuffTimeCount = 1-ArtifactForm.instance.m_Skill3_CD/100f;
			break;
		case 3:
			l_BuffTimeCount = 1-ArtifactForm.instance.m_Skill4_CD/100f;
			break;
		case 4:
			l_BuffTimeCount = 1-ArtifactForm.instance.m_Skill5_CD/100f;
			break;
		case 5:
			l_BuffTimeCount = 1-ArtifactForm.instance.m_Skill6_CD/100f;
			break;
		}

		return l_BuffTimeCount;
	}
}
