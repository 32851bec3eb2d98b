/*
 * Fills the statistics panel each time it is enabled and builds a share caption on request.
 * OnEnable reads saved counters from PXSave, live combat values from PxTapGameControl, and bonuses
 * from the artifact, pet and equipment forms, then writes them into the labels. Big counters go
 * through ACValue.SetString and small ones through ToString. Because the labels are refreshed on
 * every enable, reopening the panel shows current values without any other call.
 */
using UnityEngine;

/// <summary>
/// 統計資料
/// </summary>
public class AllStatistics : MonoBehaviour {
	
	public UILabel	m_NowPetLvTotal;		//總寵物記錄
	public UILabel 	m_NowCrit;              //現在暴擊率
	public UILabel m_NowCritDamage;         //現在暴擊傷害
	public UILabel	m_NowDPSRatio;			//DPS比例
	public UILabel	m_ReincarnLastTime;		//輪迴保留時間

	public UILabel	m_KillBakemonoCount;	//擊殺怪物個數
	public UILabel	m_KillBossCount;		//水晶 怪物
	public UILabel	m_KillMonetBakemonoCount;	//擊殺怪物金幣獎勵怪物個數
	public UILabel	m_TouchCount;			//玩家點擊攻擊次數
	public UILabel	m_CritCount;			//暴擊次數
	public UILabel	m_SkillCount;			//英雄技能使用次數
	public UILabel	m_MaxLevel;				//最大章節
	public UILabel	m_MaxCoin;				//當前所獲得金幣最大值
	public UILabel	m_TcCount;				//獲得總水晶數量
	public UILabel	m_AtviceCount;			//聖物數量
	public UILabel	m_MaxPetDps;			//寵物獲得DPS最大值
	public UILabel	m_MaxPetLevel;			//寵物等級最大值
	public UILabel	m_ReincarnCount;		//當前輪迴等級
	public UILabel	m_GameTimeTotal;		//遊戲時間
	public UILabel 	m_SkillCountTitle;      //英雄使用次數

	void OnEnable () {
		m_NowPetLvTotal.text = PetForm.GetAllLv().ToString();                   //取得寵物總等級
        //玩家暴擊率=|玩家初始暴擊率+寵物技能增加的玩家暴擊率|*100+聖物包含+裝備共同吃的屬性+裝備有的屬性
		m_NowCrit.text = ((PxTapGameControl.instance.m_Crit + PetForm.GetPetSkillCrit()) * 100f + ArtifactForm.instance.m_Crit + EquipmentForm.GetCrity() + SoulEquipmentForm.GetCrity()) + "%";
        //現在暴擊傷害=玩家初始傷害*(聖物暴傷+寵物技能所帶暴擊傷害+裝備共同吃的屬性加成+裝備有的屬性)/100
		m_NowCritDamage.text = (PxTapGameControl.instance.m_CritDamage * ((1 + (ArtifactForm.instance.m_CritDamage + PetForm.GetPetSkillCritDamage() + EquipmentForm.GetCrityDamage() + SoulEquipmentForm.GetCrityDamage()) / 100f))) + "";
		// The casts and the division are all integer, so any remainder is dropped. For example,
		// 250 shows as 2.
		m_NowDPSRatio.text = ((ArtifactForm.instance.GetAllAFDPS() + (int)EquipmentForm.GetAllDamage() + (int)SoulEquipmentForm.GetAllDamage()) / 100).ToString(); //取得聖物的加乘值
       
        //計算時間
        System.TimeSpan nowTime;
        // Year 1 is the default DateTime, so an unset timestamp gives a zero span rather than a
        // subtraction from server time.
        if (PXSave.instance.LastTransTime.Year == 1)
            nowTime = new System.TimeSpan();
        else
            nowTime = ElbeTix.GameServer.ServerTime.Subtract(PXSave.instance.LastTransTime);
		// Timestamps earlier than the year checked here show the "not reincarnated" text instead
		// of an elapsed time.
		if (PXSave.instance.LastTransTime.Year < 2017) {
			m_ReincarnLastTime.text = TextLocalization.Language.text ("NotRe");
		} else {
			// Under one whole day shows hours and minutes. Otherwise it shows days, hours and
			// minutes, e.g. 1 day 3 h 20 min.
			if (nowTime.Days <= 0)   //不到一天
                m_ReincarnLastTime.text = nowTime.Hours + TextLocalization.Language.text("hour") + nowTime.Minutes + TextLocalization.Language.text("minute");
			else if (nowTime.Hours <= 0 && nowTime.Days <= 0)
                m_ReincarnLastTime.text = nowTime.Minutes + TextLocalization.Language.text("minute");
			else
                m_ReincarnLastTime.text = nowTime.Days + TextLocalization.Language.text("day") + nowTime.Hours + TextLocalization.Language.text("hour") + nowTime.Minutes + TextLocalization.Language.text("minute");
		}
		
		m_KillBakemonoCount.text = ACValue.instance.SetString(PXSave.instance.KillBakemonoCount);
		m_KillBossCount.text = ACValue.instance.SetString(PXSave.instance.KillBossCount);
		m_KillMonetBakemonoCount.text = ACValue.instance.SetString(PXSave.instance.KillMoneyBakemonoCount);
		m_TouchCount.text = ACValue.instance.SetString(PXSave.instance.TouchCount);
		m_CritCount.text = ACValue.instance.SetString(PXSave.instance.CritCount);
		m_SkillCount.text = PXSave.instance.SkillCount.ToString();
        // The title template's "[skill]" placeholder is replaced by the text whose key is
        // "cohtap002" followed by the character number, e.g. character 3 gives key "cohtap0023".
        m_SkillCountTitle.text = TextLocalization.Language.text("cohtap305").Replace("[skill]", TextLocalization.Language.text("cohtap002"+PxTapGameControl.instance.m_Character));
		m_MaxLevel.text = PXSave.instance.MaxLevel.ToString();
		m_MaxCoin.text = ACValue.instance.SetString(PXSave.instance.MaxCoin);
		m_TcCount.text = ACValue.instance.SetString(PXSave.instance.TcCount);
		m_AtviceCount.text = ArtifactForm.instance.GetAFHaveCount().ToString();
		m_MaxPetDps.text = ACValue.instance.SetString(PXSave.instance.MaxPetDps);
		m_MaxPetLevel.text = PXSave.instance.MaxPetLv.ToString();
		m_ReincarnCount.text = PXSave.instance.ReincarnCount.ToString();
        // Play time is shown as the server's total check-in count followed by the localized day
        // unit.
        m_GameTimeTotal.text = ElbeTix.GameServer.playerInfo.checkinTotal.ToString() + TextLocalization.Language.text("day");

	
	}

    //分享
    public void OnShareClick()
    {
        System.Text.StringBuilder shareCaption = new System.Text.StringBuilder();
        shareCaption.Append(TextLocalization.Language.text("TopLevel") + ":");
        // NowLevel is cast to int, so any fractional part is cut off in the caption.
        shareCaption.Append((int)PXSave.instance.NowLevel);
        shareCaption.Append(",");
        shareCaption.Append(TextLocalization.Language.text("petcount") + ":");
        shareCaption.Append(PxTapGameControl.instance.m_PetCount);
        shareCaption.Append(",");
        shareCaption.Append(TextLocalization.Language.text("touchattack") + ":");
        shareCaption.Append(ACValue.instance.SetString(PetForm.GetAllDPS()));
        // The caption built above becomes the share body, with localized title and caption texts
        // alongside.
        ElbeTix.GameServer.shareToFB("http://www.game.example/Qrcode/ShepherdSaga3.php", TextLocalization.Language.text("shareTitle"), TextLocalization.Language.text("shareCaption"), shareCaption.ToString(), "http://www.game.example/ShepherdSaga3/LOLGA5_128x128.png");
    }
}
