/*
 * Fills one daily-boss trophy row from DailyBossTask.Trophy at the given index: localized title,
 * reward quantity, reward sprite and button setup, boss icon and collected tick. Rows whose index
 * is below PXSave.instance.DailyBoss are shown as already collected, and this overrides the
 * quantity text set earlier.
 */
using UnityEngine;

public class TrophyBossButt : MonoBehaviour {

	public UILabel Title;
	public CheckinButt Btn;
	public UISprite BossIcon;
		
	private int Idx;
	private string IdxName;
	
	public void SetTrophy(int i_idx)
	{
		Idx = i_idx;
		IdxName = 	DailyBossTask.Trophy[Idx].TrophyName;
		Title.text = TextLocalization.Language.text(IdxName);
		
		// Amounts under 2 always show x1; larger amounts are formatted by ACValue.
		if (DailyBossTask.Trophy[Idx].reward.amount < 2) {
			Btn.qtyLabel.text = "x1";
		} else if (DailyBossTask.Trophy[Idx].reward.rewardType == 0 && DailyBossTask.Trophy[Idx].reward.rewardEnum == 0) {
			Btn.qtyLabel.text = "x" + ACValue.instance.SetString(DailyBossTask.Trophy[Idx].reward.amount);
		} else {
			Btn.qtyLabel.text = "x" + ACValue.instance.SetString(DailyBossTask.Trophy[Idx].reward.amount);
		}
		
		// rewardType 0 is a currency looked up by rewardEnum; any other type is an item looked up
		// by its reward.item key.
		if (DailyBossTask.Trophy[Idx].reward.rewardType == 0) 
		{
			NguiUtil.SetSprite(Btn.itemSprite, CheckinTab.dailyBosscurrencySpriteInfo[DailyBossTask.Trophy[Idx].reward.rewardEnum]);
			Btn.Setup(CheckinTab.currencyString[DailyBossTask.Trophy[Idx].reward.rewardEnum]);
		} else {
			NguiUtil.SetSprite(Btn.itemSprite, CheckinTab.dailyBossItemSpriteInfo[DailyBossTask.Trophy[Idx].reward.item]);
			Btn.Setup(DailyBossTask.Trophy[Idx].reward.item);
		}
		
		BossIcon.spriteName = BossIconName(Idx,DailyBossTask.Trophy[Idx].achieved);
		
		// Example: with DailyBoss 3, rows 0 to 2 show the localized collected text with the tick
		// on, and every other row has the tick off.
		if(Idx < PXSave.instance.DailyBoss)
		{
			Btn.qtyLabel.text = TextLocalization.Language.text("collected");
			Btn.tick.enabled = true;
		}else
		{
			if(DailyBossTask.Trophy[Idx].achieved)
			{
				Btn.tick.enabled = false;
			}else
			{
				Btn.tick.enabled = false;
			}
			
			
		}
	}
	
	/// <summary>
	/// The name depends only on the index mod 5, e.g. index 7 gives 7 % 5 = 2 and "DB003".
	/// </summary>
	private string BossIconName(int _Idx, bool _Achieved)
	{
		if(_Achieved)
		{
			if(_Idx % 5 == 0)
				return "DB001";
			else if(_Idx % 5 == 1)
				return "DB002";
			else if(_Idx % 5 == 2)
				return "DB003";
			else if(_Idx % 5 == 3)
				return "DB004";
			else 
				return "DB005";
		}else
		{
			if(_Idx % 5 == 0)
				return "DB001";
			else if(_Idx % 5 == 1)
				return "DB002";
			else if(_Idx % 5 == 2)
				return "DB003";
			else if(_Idx % 5 == 3)
				return "DB004";
			else 
				return "DB005";
		}
	}
	
	
}
