/*
 * Runs an NGUI panel for browsing hero soul equipment: a summary page with overall progress and
 * the day's newly earned items, and four list pages built from SoulEquipmentForm data. SetPage
 * rebuilds whichever page m_NowPage names, reusing pooled item widgets, and on list pages selects
 * the first entry so OnSolEmClick fills the detail panel and stores m_Name. The call, call-back
 * and rain buttons all act on that stored name. They place or remove map objects through
 * SoulEquipmentForm's shared static list and array, or run a chain of server queries that ends in
 * an item or coin reward. Init has to run before the handlers are wired; OpenUI runs it on first
 * use.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

using UnityEngine;

using ElbeTix;

/// <summary>
/// 英雄氣勢裝備庫存類別
/// </summary>
public class HeroSoulEquipmentStock : MonoBehaviour
{
	/// <summary>
	/// Set at the end of Init; OpenUI checks it so the event wiring and RainDaily filtering happen
	/// once.
	/// </summary>
	private bool m_isInit; // 是否是第一次執行
	public GameObject m_Page1;
	public GameObject m_Page234;
	/// <summary>
	/// OnPageSwitchClick maps these by GameObject name, Btn1 to Btn5, onto PageA to PageE; other
	/// code reaches pages through indices 1 and 2 of this array.
	/// </summary>
	public GameObject[] m_PageSwitchBtn;
	public SoulEquipmentItem m_DailyNewSolEmItem;
	/// <summary>
	/// Pool of widgets for the summary page; slot 0 is always m_DailyNewSolEmItem, and SetPage
	/// clones more as needed.
	/// </summary>
	public SoulEquipmentItem[] m_DailyNewSolEmItems;
	public UIProgressBar m_AllSolEmProgress;
	public GameObject m_DailyEarnSolEmObject; // 每日最新獲得氣勢裝備所屬物件
	public UIScrollView m_DailyEarnSolEmScrollView;
	public UIGrid m_DailyEarnItemGrid;
	public UILabel m_DailyEranTxt; // 每日最新獲得氣勢裝備描述
	public UILabel m_InfoTxt; // 英雄氣勢引導數字
	public GameObject m_CallBtn;
	public GameObject m_CallBackBtn;
	public GameObject m_RainBtn;

	/// <summary>
	/// Static, filled in Init with the daily entries whose TrophyName starts with 'D', 'R', 'A'.
	/// The rain handlers read indices 0 through 6, so it must hold at least seven entries.
	/// </summary>
	public static DailyMission[] RainDaily;

	/// <summary>
	/// Set in SetPage from the level popup; OnRainDailyKanryo uses it to pick the drop chance.
	/// </summary>
	private BrowseLevel m_NowBrowseLevel; // 目前所有瀏覽的氣勢裝備等級
	private NowPage m_NowPage; // 目前頁數
	/// <summary>
	/// Step of the rain sequence, 1 to 7, taken from the first uncollected RainDaily entry. After
	/// the VIP reduction it can drop to 0 and picks the BuyRummage price key.
	/// </summary>
	private int m_rainCount;

	private enum BrowseLevel
	{
		/// <summary>
		/// Order matches the suffix digits SetPage appends, "1" for N through "6" for LG.
		/// </summary>
		N,R,SR,SSR,UR,LG,
	}

	private enum NowPage
	{
		/// <summary>
		/// PageA is the summary page; PageB to PageD list SoulEquipmentForm's LSP, WSP and ASP
		/// types, and PageE lists names placed on the map.
		/// </summary>
		PageA,PageB,PageC,PageD,PageE,
	}

	public SoulEquipmentItem m_SolEmItem;
	public SoulEquipmentItem[] m_SolEmItems;
	public UIPopupList m_LevelSwitchBtn;
	public GameObject m_SolEmObject; // 所有英雄氣勢裝備所屬物件
	public UIScrollView m_ScrollView;
	public UIGrid m_ItemGrid;
	public UIGrid m_InfoGrid;
	public UILabel m_SolEmNameTxt;
	public UITexture m_SolEmIcon;
	public UISprite m_SolEmForm;
	public UISprite m_SolEmLevel;
	public UILabel m_SolEmLvTxt;
	public UILabel m_AllDamageTxt; // 全屬性加成
	public UILabel m_TouchDamageTxt; // 指擊攻擊力加成
	public UILabel m_CrityDamageTxt; // 爆擊傷害加成
	public UILabel m_CrityTxt; // 爆擊機率加成
	public UILabel m_addCoinTxt; // 寶箱怪出現機率加成
	public UILabel m_MoneyCoinTxt; // 寶箱怪掉落資源加成

	/// <summary>
	/// Set by OnSolEmClick. The call, call-back and rain handlers all act on this name, so an item
	/// must be selected before they run.
	/// </summary>
	private string m_Name; // 最後點選召喚目標
	/// <summary>
	/// Gem price of the next map slot, set in OnCallSheepClick and read again by the two purchase
	/// callbacks.
	/// </summary>
	private int m_Amount;

	private void OnDisable()
	{
		// Hides the tooltip so one opened by OnEarnSwitchClick does not outlive the panel.
		UITooltip.Hide();
	}

	/// <summary>
	/// Wires only the template widgets; clones made later in SetPage get their own handlers there.
	/// </summary>
	public void Init()
	{
		UIEventListener.Get(m_SolEmItem.gameObject).onClick = OnSolEmClick;
		UIEventListener.Get(m_SolEmItem.gameObject).onDrag = OnSolEmDrag;
		UIEventListener.Get(m_SolEmItem.gameObject).onScroll = OnSolEmScroll;
		UIEventListener.Get(m_SolEmItem.gameObject).onPress = OnSolEmPress;
		foreach(GameObject go in m_PageSwitchBtn)
		{
			UIEventListener.Get(go).onClick = OnPageSwitchClick;
		}
		UIEventListener.Get(m_DailyNewSolEmItem.gameObject).onClick = OnEarnSwitchClick;
		UIEventListener.Get(m_CallBtn).onClick = OnCallSheepClick;
		UIEventListener.Get(m_CallBackBtn).onClick = OnCallBackSheepClick;
		UIEventListener.Get(m_RainBtn).onClick = OnRainSheepClick;

		// Each TrophyName is read at indices 0 to 2, so every daily name needs at least three
		// characters.
		RainDaily = ElbeTix.GameServer.Daily.Where(x => x.TrophyName[0] == 'D' && 
		                                                    x.TrophyName[1] == 'R' && 
		                                                    x.TrophyName[2] == 'A').ToArray();
		m_isInit = true;
	}

	/// <summary>
	/// SetPage runs before the panel is activated, so the chosen page is filled by the time it
	/// shows.
	/// </summary>
	public void OpenUI()
	{
		if(!m_isInit)
		{
			Init();
		}
		SetPage();
		m_Page1.SetActive(m_NowPage == NowPage.PageA);
		m_Page234.SetActive(m_NowPage != NowPage.PageA);
		gameObject.SetActive(true);
	}

	// 設定顯示內容
	public void SetPage()
	{
		// Paired with Loading.Hide at the end. The early return for an empty PageE skips that
		// Hide, but the nested SetPage reached through OnPageSwitchClick calls its own.
		Loading.WaitShow();

		if(NowPage.PageA == m_NowPage)
		{
			// 進度條數字計算
			float p = (float)SoulEquipmentForm.instance.m_SolEmCount/SoulEquipmentForm.instance.m_SolEmData.GetLength(0);
			m_AllSolEmProgress.value = p;
			// 每日最新獲得氣勢裝備顯示
			if(SoulEquipmentForm.instance.m_DailyNewEranSolEmItem.Count > 0)
			{
				m_DailyEranTxt.text = TextLocalization.Language.text("EMtxt050").Replace("[EC]",SoulEquipmentForm.instance.m_DailyNewEranSolEmItem.Count.ToString());
				// Sized to today's count. Slot 0 is the template, pooled widgets are reused, and
				// missing ones are cloned under the grid object with scale reset and the tooltip
				// click attached.
				SoulEquipmentItem[] temp = new SoulEquipmentItem[SoulEquipmentForm.instance.m_DailyNewEranSolEmItem.Count];
				temp[0] = m_DailyNewSolEmItem;
				for(int i = 1 ; i < SoulEquipmentForm.instance.m_DailyNewEranSolEmItem.Count ; i++)
				{
					if(m_DailyNewSolEmItems.Length <= i)
					{
						temp[i] = Instantiate(m_DailyNewSolEmItem) as SoulEquipmentItem;
						temp[i].transform.parent = m_DailyEarnSolEmObject.transform;
						temp[i].transform.localScale = Vector3.one;
						UIEventListener.Get(temp[i].gameObject).onClick = OnEarnSwitchClick;
					}
					else
					{
						temp[i] = m_DailyNewSolEmItems[i];
					}
				}
				// Widgets past the new count are closed. Say 5 were shown and now 3: indices 3 and
				// 4 close, and the array is then replaced by the 3-element temp.
				for(int i = temp.Length ; i < m_DailyNewSolEmItems.Length ; i++)
				{
					m_DailyNewSolEmItems[i].CloseItem();
				}
				m_DailyNewSolEmItems = temp;
				for(int i = 0 ; i < m_DailyNewSolEmItems.Length ; i++)
				{
					string temp_name = SoulEquipmentForm.instance.m_DailyNewEranSolEmItem[i].ToString();
					// Both ints come from GetSolEmHave record fields 2 and 1 for that name, parsed
					// with int.Parse, so the fields must be numeric.
					m_DailyNewSolEmItems[i].OpenItem(temp_name, int.Parse(SoulEquipmentForm.GetSolEmHave(temp_name, 2)), int.Parse(SoulEquipmentForm.GetSolEmHave(temp_name, 1)));
					m_DailyNewSolEmItems[i].SetColor(Color.white);
				}
				// Re-enabling the NGUI grid lets it reposition the items after their count
				// changed.
				m_DailyEarnItemGrid.enabled = true;
			}
			else
			{
				// No new items today: the template and every pooled widget are closed and the
				// empty-day text is shown.
				m_DailyNewSolEmItem.CloseItem();
				if (m_DailyNewSolEmItems != null)
				{
					foreach(SoulEquipmentItem item in m_DailyNewSolEmItems)
					{
						item.GetComponent<SoulEquipmentItem>().CloseItem();
					}
				}
				m_DailyEranTxt.text = TextLocalization.Language.text("EMtxt049");
			}
		}
		else
		{
			// Number of entries the current list page needs; PageE uses the count of names placed
			// on the map.
			int need_size = 0;
			if(m_NowPage == NowPage.PageB)
				need_size = SoulEquipmentForm.instance.m_SolEmLSP.Length;
			else if(m_NowPage == NowPage.PageC)
				need_size = SoulEquipmentForm.instance.m_SolEmWSP.Length;	
			else if(m_NowPage == NowPage.PageD)
				need_size = SoulEquipmentForm.instance.m_SolEmASP.Length;
			else if(m_NowPage == NowPage.PageE)
				need_size = SoulEquipmentForm.m_SolEmMapCount;

			// An empty map list cannot be drawn, so the page switches through the second
			// page-switch button instead, which runs its own SetPage.
			if(m_NowPage == NowPage.PageE && need_size <= 0)
			{
				OnPageSwitchClick(m_PageSwitchBtn[1]);
				return;
			}
			// temp[0] is written unconditionally, so need_size has to be at least one here.
			SoulEquipmentItem[] temp = new SoulEquipmentItem[need_size];
			temp[0] = m_SolEmItem;
			for(int i = 1 ; i < need_size ; i++)
			{
				if(m_SolEmItems.Length <= i)
				{
					temp[i] = Instantiate(m_SolEmItem) as SoulEquipmentItem;
					temp[i].transform.parent = m_SolEmObject.transform;
					temp[i].transform.localScale = Vector3.one;
					UIEventListener.Get(temp[i].gameObject).onClick = OnSolEmClick;
					UIEventListener.Get(temp[i].gameObject).onDrag = OnSolEmDrag;
					UIEventListener.Get(temp[i].gameObject).onScroll = OnSolEmScroll;
					UIEventListener.Get(temp[i].gameObject).onPress = OnSolEmPress;
				}
				else
				{
					temp[i] = m_SolEmItems[i];
				}
			}
			// Same pooling as the summary page, except the array is only replaced when it grows.
			// With 10 pooled and 6 needed, indices 6 to 9 are closed and the 10-element array is
			// kept, and the loop below only touches the first 6.
			for(int i = temp.Length ; i < m_SolEmItems.Length ; i++)
			{
				m_SolEmItems[i].CloseItem();
			}

			if(m_SolEmItems.Length < temp.Length)
			{
				m_SolEmItems = temp;
			}

			// lastChar is the suffix digit appended to each base type. Popup "SR" gives "3", and
			// any value not listed falls to LG with "6".
			string name = "SOL0000";
			string lastChar = "1";
			switch(m_LevelSwitchBtn.value)
			{
			case "N":
				m_NowBrowseLevel = BrowseLevel.N;
				lastChar = "1";
				break;
			case "R":
				m_NowBrowseLevel = BrowseLevel.R;
				lastChar = "2";
				break;
			case "SR":
				m_NowBrowseLevel = BrowseLevel.SR;
				lastChar = "3";
				break;
			case "SSR":
				m_NowBrowseLevel = BrowseLevel.SSR;
				lastChar = "4";
				break;
			case "UR":
				m_NowBrowseLevel = BrowseLevel.UR;
				lastChar = "5";
				break;
			default:
				m_NowBrowseLevel = BrowseLevel.LG;
				lastChar = "6";
				break;
			}
			for(int i = 0 ; i < need_size ; i++)
			{
				switch(m_NowPage)
				{
				case NowPage.PageB:
					// GetSolType gives the base type for slot i of that sheep type; with the level
					// digit appended it becomes the key whose field 1 is the displayed name.
					name = SoulEquipmentForm.GetSolEmData(SoulEquipmentForm.GetSolType(SoulEquipmentForm.SolSheepType.LSP,i) + lastChar, 1);
					break;
				case NowPage.PageC:
					name = SoulEquipmentForm.GetSolEmData(SoulEquipmentForm.GetSolType(SoulEquipmentForm.SolSheepType.WSP,i) + lastChar, 1);
					break;
				case NowPage.PageD:
					name = SoulEquipmentForm.GetSolEmData(SoulEquipmentForm.GetSolType(SoulEquipmentForm.SolSheepType.ASP,i) + lastChar, 1);
					break;
				case NowPage.PageE:
					// PageE reads names in placement order from m_SolEMAxx, the same list
					// OnCallSheepClick appends to.
					name = SoulEquipmentForm.GetSolEmData(SoulEquipmentForm.m_SolEMAxx[i] as string, 1);
					break;
				}

				// A non-null GetSolEmHave record means the name has stored values: those fields
				// fill the widget, shown in white.
				if(SoulEquipmentForm.GetSolEmHave(name, 0) != null)
				{
					m_SolEmItems[i].OpenItem(name, int.Parse(SoulEquipmentForm.GetSolEmHave(name, 2)), int.Parse(SoulEquipmentForm.GetSolEmHave(name, 1)));
					m_SolEmItems[i].SetColor(Color.white);
				}
				else
				{
					// Without a record, field 2 comes from the data table, the last argument is 0,
					// and the widget is darkened to translucent black.
					m_SolEmItems[i].OpenItem(name, int.Parse(SoulEquipmentForm.GetSolEmData(name, 2)), 0);
					m_SolEmItems[i].SetColor(new Color(0.0f,0.0f,0.0f,0.59f));
					// On PageB only, entries that IsRainSoulSheep accepts for the save's MaxLevel
					// get grey instead of black.
					if(m_NowPage == NowPage.PageB && SoulEquipmentForm.IsRainSoulSheep(m_SolEmItems[i].Name, (int)PXSave.instance.MaxLevel))
					{
						m_SolEmItems[i].SetColor(new Color(0.5f,0.5f,0.5f,0.59f));
					}
				}
			}
			m_ItemGrid.enabled = true;
			// Selecting the first entry refreshes the detail panel and m_Name for the new list.
			OnSolEmClick(m_SolEmItems[0].gameObject);
		}

		Loading.Hide();
	}

	/// <summary>
	/// Switches pages through the third page-switch button, with the same sound and redraw as a
	/// click.
	/// </summary>
	public void TeachPageSwitech()
	{
		OnPageSwitchClick(m_PageSwitchBtn[2]);
	}

	// 頁數切換
	private void OnPageSwitchClick(GameObject go)
	{
		MasterAudio.PlaySoundAndForget("Click");
		// Btn5 is refused with a notice while nothing is on the map, which keeps SetPage from
		// building an empty PageE.
		if(go.name == "Btn5" && SoulEquipmentForm.m_SolEmMapCount <= 0)
		{
			TextEffect.Notice(TextLocalization.Language.text("EMtxt067"));
			return;
		}
		// A name outside Btn1 to Btn5 leaves m_NowPage unchanged but still redraws.
		switch(go.name)
		{
		case "Btn1":
			m_NowPage = NowPage.PageA;
			break;
		case "Btn2":
			m_NowPage = NowPage.PageB;
			break;
		case "Btn3":
			m_NowPage = NowPage.PageC;
			break;
		case "Btn4":
			m_NowPage = NowPage.PageD;
			break;
		case "Btn5":
			m_NowPage = NowPage.PageE;
			break;
		}
		foreach(GameObject temp in m_PageSwitchBtn)
		{
			// Every button is reset to the "da1c" sprite before the clicked one gets "da1b", so
			// only one stays highlighted.
			temp.GetComponent<UISprite>().spriteName = "da1c";
		}
		go.GetComponent<UISprite>().spriteName = "da1b";
		m_Page1.SetActive(m_NowPage == NowPage.PageA);
		m_Page234.SetActive(m_NowPage != NowPage.PageA);
		SetPage();
		UITooltip.Hide();
	}

	// 光之氣勢出現在地圖上
	public void TeachCallSheepToMap()
	{
		OnCallSheepClick(m_CallBtn);
	}
	
	private void OnCallSheepClick(GameObject go)
	{
		MasterAudio.PlaySoundAndForget("Click");
		// All map slots in use: offer to buy one more slot instead of placing.
		if(SoulEquipmentForm.m_SolEmMapCount >= SoulEquipmentForm.m_SolEmMapMaxCount)
		{
			m_Amount = 0;
			// The price key is "BuyItemAmount" plus the bought count plus one, e.g. 2 bought reads
			// "BuyItemAmount3". A lookup that returns its key unchanged is treated as having no
			// entry.
			if(TextLocalization.Language.text("BuyItemAmount" + (ElbeTix.GameServer.ItemList["SolItemAmount"].AsInt + 1)) != "BuyItemAmount" + (ElbeTix.GameServer.ItemList["SolItemAmount"].AsInt + 1))
			{
				m_Amount = int.Parse(TextLocalization.Language.text("BuyItemAmount" + (ElbeTix.GameServer.ItemList["SolItemAmount"].AsInt + 1)));
			}
			else
			{
				// With no price entry, the notice depends on whether the slot cap from
				// "BuyItemAmountMax" is already reached.
				if(SoulEquipmentForm.m_SolEmMapMaxCount >= int.Parse(TextLocalization.Language.text("BuyItemAmountMax")))
				{
					TextEffect.Notice(TextLocalization.Language.text("EMtxt060"));
				}
				else
				{
					TextEffect.Notice(TextLocalization.Language.text("offline"));
				}
				return;
			}
			if(SoulEquipmentForm.m_SolEmMapMaxCount >= int.Parse(TextLocalization.Language.text("BuyItemAmountMax")))
			{
				TextEffect.Notice(TextLocalization.Language.text("EMtxt060"));
				return;
			}
			// The purchase itself happens only after confirmation, in OnCheckAddItemAmount.
			ConfirmationWindow.Create(TextLocalization.Language.text("EMtxt055"), new ItemCost(InGameCurrency.gem, m_Amount), OnCheckAddItemAmount);
		}
		else
		{
			// Loads the prefab named by the first six characters of m_Name, so m_Name needs at
			// least six characters.
			SoulEquipmentMapEdit temp = (SoulEquipmentMapEdit)Instantiate(Resources.Load<SoulEquipmentMapEdit>("Parfeb/SolItem/" + m_Name.Substring(0,6)), Vector3.one, Quaternion.identity);
			// Random points in the rectangle x -9.5 to 9.46, y -0.99 to 8.5 are drawn until one
			// lies inside the SP polygon and outside the SOL polygon; the loop has no retry limit.
			Vector3 temp_Vec = new Vector3(UnityEngine.Random.Range(-9.5f,9.46f), UnityEngine.Random.Range(-0.99f,8.5f));
			while(!MovePath.IsObjPosInSPPolygon(temp_Vec) || MovePath.IsObjPosInSOLPolygon(temp_Vec))
			{
				temp_Vec = new Vector3(UnityEngine.Random.Range(-9.5f,9.46f), UnityEngine.Random.Range(-0.99f,8.5f));
			}
			temp.transform.position = temp_Vec;
			temp.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
			temp.OpenSheep();
			// The object goes into the slot at the current count and its name is appended to
			// m_SolEMAxx, keeping the array and list in the same order for OnCallBackSheepClick.
			SoulEquipmentForm.m_SolEMObj[SoulEquipmentForm.m_SolEmMapCount] = temp;
			SoulEquipmentForm.m_SolEMAxx.Add(m_Name);
			SoulEquipmentForm.m_SolEmMapCount++;
			// The name was just added, so this check shows the call-back button.
			if(SoulEquipmentForm.m_SolEMAxx.Contains(m_Name))
			{
				m_CallBackBtn.SetActive(true);
			}
			else
			{
				m_CallBackBtn.SetActive(false);
			}
			// Notice text fills [SOL] with the localized name and [QT] with count/max, e.g. "3/5".
			TextEffect.Notice(TextLocalization.Language.text("EMtxt056").Replace("[SOL]",TextLocalization.Language.text(m_Name)).Replace("[QT]",SoulEquipmentForm.m_SolEmMapCount + "/" + SoulEquipmentForm.m_SolEmMapMaxCount));
		}
	}

	private void OnCheckAddItemAmount(bool value)
	{
		if(value)
		{
			// Affordability is checked again because the gem balance may have changed while the
			// dialog was open.
			if(PXSave.canAfford(new ItemCost(InGameCurrency.gem, m_Amount)))
			{
				GameServer.itemQuery(new ItemQuery(ItemAction.buy, "SolItemAmount", 1), new EleCellProfileCallback(BuyItemAmountBack));
			}
			else
			{
				TextEffect.Notice(TextLocalization.Language.text("cannotAffordGem"));
			}
		}
	}

	private void BuyItemAmountBack(string err, string message)
	{
		if(err == null)
		{
			// Gems are spent both on the server and in the local save only after the server
			// confirms the slot purchase.
			ElbeTix.GameServer.statsQuery(new ElbeTix.StatsQuery(ElbeTix.StatsAction.spend, "gem", (long)m_Amount), PxTapGameControl.instance.NowUpdateUI);
			PXSave.pay(new ItemCost(InGameCurrency.gem, m_Amount));
			// Keeps the current placed-object array so its entries can be copied into a larger
			// one.
			SoulEquipmentMapEdit[] temp = new SoulEquipmentMapEdit[SoulEquipmentForm.m_SolEmMapCount];
			temp = SoulEquipmentForm.m_SolEMObj;
			// Raises the cap, then rebuilds the array at the new size and copies the old slots,
			// e.g. max 3 becomes 4 with slots 0 to 2 kept.
			SoulEquipmentForm.m_SolEmMapMaxCount++;
			SoulEquipmentForm.m_SolEMObj = new SoulEquipmentMapEdit[SoulEquipmentForm.m_SolEmMapMaxCount];
			for(int i = 0 ; i < temp.Length ; i++)
			{
				SoulEquipmentForm.m_SolEMObj[i] = temp[i];
			}
			TextEffect.Notice(TextLocalization.Language.text("EMtxt059").Replace("[QT]",SoulEquipmentForm.m_SolEmMapMaxCount.ToString()));
		}
		else
		{
			TextEffect.Notice(TextLocalization.Language.text("EMtxt013"));
		}
	}

	// 光之氣勢回到倉庫
	private void OnCallBackSheepClick(GameObject go)
	{
		MasterAudio.PlaySoundAndForget("Click");
		Loading.WaitShow();
		// Because names and objects were added together, the name's list index is also its slot in
		// m_SolEMObj. m_Name must be in the list, as the button is only shown when it is.
		int index = SoulEquipmentForm.m_SolEMAxx.IndexOf(m_Name);
		SoulEquipmentForm.m_SolEMAxx.Remove(m_Name);
		Destroy(SoulEquipmentForm.m_SolEMObj[index].gameObject);
		// Shifts later objects left one slot to close the gap; the last slot keeps its previous
		// reference, and the count drop below marks it free.
		for(int i = index ; i < SoulEquipmentForm.m_SolEMObj.Length - 1; i ++)
		{
			SoulEquipmentForm.m_SolEMObj[i] = SoulEquipmentForm.m_SolEMObj[i + 1];
		}
		SoulEquipmentForm.m_SolEmMapCount--;
		// Another copy of the same name may still be placed, in which case the button stays
		// visible.
		if(SoulEquipmentForm.m_SolEMAxx.Contains(m_Name))
		{
			m_CallBackBtn.SetActive(true);
		}
		else
		{
			m_CallBackBtn.SetActive(false);
		}
		// PageE is built from m_SolEMAxx, so it must be redrawn after a removal.
		if(m_NowPage == NowPage.PageE)
		{
			SetPage();
		}
		Loading.Hide();
		TextEffect.Notice(TextLocalization.Language.text("EMtxt057").Replace("[SOL]",TextLocalization.Language.text(m_Name)).Replace("[QT]",SoulEquipmentForm.m_SolEmMapCount + "/" + SoulEquipmentForm.m_SolEmMapMaxCount));
	}

	// 光之氣勢搜刮
	private void OnRainSheepClick(GameObject go)
	{
		MasterAudio.PlaySoundAndForget("Click");
		// Step is the position of the first uncollected RainDaily entry: with 0 and 1 collected
		// and 2 not, it is 3. With all seven collected it stays 7.
		m_rainCount = 0;
		if(!RainDaily[0].collected)
		{
			m_rainCount = 1;
		}
		else if(RainDaily[0].collected && !RainDaily[1].collected)
		{
			m_rainCount = 2;
		}
		else if(RainDaily[1].collected && !RainDaily[2].collected)
		{
			m_rainCount = 3;
		}
		else if(RainDaily[2].collected && !RainDaily[3].collected)
		{
			m_rainCount = 4;
		}
		else if(RainDaily[3].collected && !RainDaily[4].collected)
		{
			m_rainCount = 5;
		}
		else if(RainDaily[4].collected && !RainDaily[5].collected)
		{
			m_rainCount = 6;
		}
		else if(RainDaily[5].collected && !RainDaily[6].collected)
		{
			m_rainCount = 7;
		}
		else if(RainDaily[6].collected)
		{
			m_rainCount = 7;
		}
		// VIP lowers the step by two, floored at 0, so step 3 reads price key "BuyRummage1" and
		// step 1 reads "BuyRummage0".
		if(ElbeTix.GameServer.Achieve["vip"].AsInt > 0)
		{
			m_rainCount = Mathf.Max(0, m_rainCount - 2);
		}
		int amount = int.Parse(TextLocalization.Language.text("BuyRummage" + m_rainCount.ToString()));
		// A price of zero or less opens the dialog without a cost.
		if(amount <= 0)
		{
			ConfirmationWindow.Create(TextLocalization.Language.text("EMtxt065").Replace("[name]",TextLocalization.Language.text(m_Name)), OnCheckIsRainSheep);
		}
		else if(PXSave.canAfford(new ItemCost(InGameCurrency.gem, amount)))
		{
			ConfirmationWindow.Create(TextLocalization.Language.text("EMtxt065").Replace("[name]",TextLocalization.Language.text(m_Name)), new ItemCost(InGameCurrency.gem, amount), OnCheckIsRainSheep);
		}
		else
		{
			TextEffect.Notice(TextLocalization.Language.text("cannotAffordGem"));
		}
	}

	private void OnCheckIsRainSheep(bool value)
	{
		if(!value)
		{
			return;
		}
		Loading.WaitShow();
		// The step is recomputed without the VIP reduction because it indexes RainDaily, 1 to 7
		// mapping to entries 0 to 6.
		if(!RainDaily[0].collected)
		{
			m_rainCount = 1;
		}
		else if(RainDaily[0].collected && !RainDaily[1].collected)
		{
			m_rainCount = 2;
		}
		else if(RainDaily[1].collected && !RainDaily[2].collected)
		{
			m_rainCount = 3;
		}
		else if(RainDaily[2].collected && !RainDaily[3].collected)
		{
			m_rainCount = 4;
		}
		else if(RainDaily[3].collected && !RainDaily[4].collected)
		{
			m_rainCount = 5;
		}
		else if(RainDaily[4].collected && !RainDaily[5].collected)
		{
			m_rainCount = 6;
		}
		else if(RainDaily[5].collected && !RainDaily[6].collected)
		{
			m_rainCount = 7;
		}
		else if(RainDaily[6].collected)
		{
			m_rainCount = 7;
		}
		// Once all seven entries are collected there is no daily to claim, so the result handler
		// runs directly with a null error.
		if(RainDaily[6].collected)
		{
			OnRainDailyKanryo(null, null);
		}
		else
		{
			GameServer.dailyQuery(RainDaily[m_rainCount - 1].TrophyName, OnRainDailyKanryo);
		}
	}

	private void OnRainDailyKanryo(string err, string message)
	{
		if(err == null)
		{
			// The entry is marked before the VIP reduction changes m_rainCount, so the step index
			// and the price key stay separate.
			RainDaily[m_rainCount - 1].collected = true;
			if(ElbeTix.GameServer.Achieve["vip"].AsInt > 0)
			{
				m_rainCount = Mathf.Max(0, m_rainCount - 2);
			}
			int amount = int.Parse(TextLocalization.Language.text("BuyRummage" + m_rainCount.ToString()));
			ElbeTix.GameServer.statsQuery(new ElbeTix.StatsQuery(ElbeTix.StatsAction.spend, "gem", (long)amount), PxTapGameControl.instance.NowUpdateUI);
			PXSave.pay(new ItemCost(InGameCurrency.gem, amount));
			int event_rate = int.Parse(TextLocalization.Language.text("RummageRate"));
			// Roll of 0 to 9999 against a per-level threshold scaled by "RummageRate". At rate 1,
			// N hits below 2500, 25%; each rarer level is about a quarter of the previous, down to
			// LG at 2, 0.02%. Rate 2 doubles each.
			int temp = UnityEngine.Random.Range(0,10000);
			if(m_NowBrowseLevel == BrowseLevel.N && temp < 2500 * event_rate)
			{
				// A hit buys one of m_Name through the server; loading stays shown until
				// OnRainSheepCallBack.
				ElbeTix.GameServer.itemQuery(new ElbeTix.ItemQuery(ElbeTix.ItemAction.buy, m_Name, 1), new EleCellProfileCallback(OnRainSheepCallBack));
			}
			else if(m_NowBrowseLevel == BrowseLevel.R && temp < 625 * event_rate)
			{
				ElbeTix.GameServer.itemQuery(new ElbeTix.ItemQuery(ElbeTix.ItemAction.buy, m_Name, 1), new EleCellProfileCallback(OnRainSheepCallBack));
			}
			else if(m_NowBrowseLevel == BrowseLevel.SR && temp < 156 * event_rate)
			{
				ElbeTix.GameServer.itemQuery(new ElbeTix.ItemQuery(ElbeTix.ItemAction.buy, m_Name, 1), new EleCellProfileCallback(OnRainSheepCallBack));
			}
			else if(m_NowBrowseLevel == BrowseLevel.SSR && temp < 39 * event_rate)
			{
				ElbeTix.GameServer.itemQuery(new ElbeTix.ItemQuery(ElbeTix.ItemAction.buy, m_Name, 1), new EleCellProfileCallback(OnRainSheepCallBack));
			}
			else if(m_NowBrowseLevel == BrowseLevel.UR && temp < 10 * event_rate)
			{
				ElbeTix.GameServer.itemQuery(new ElbeTix.ItemQuery(ElbeTix.ItemAction.buy, m_Name, 1), new EleCellProfileCallback(OnRainSheepCallBack));
			}
			else if(m_NowBrowseLevel == BrowseLevel.LG && temp < 2 * event_rate)
			{
				ElbeTix.GameServer.itemQuery(new ElbeTix.ItemQuery(ElbeTix.ItemAction.buy, m_Name, 1), new EleCellProfileCallback(OnRainSheepCallBack));
			}
			else
			{
				// A miss still pays out the boss money in coins, on the server and in the local
				// save.
				Loading.Hide();
				MasterAudio.PlaySoundAndForget("Get");
				TextEffect.Notice(TextLocalization.Language.text("getCoin") + "[DAA520]" + ACValue.instance.SetString(PxTapGameControl.instance.m_BossMoney) + "[-]");
				ElbeTix.GameServer.statsQuery(new ElbeTix.StatsQuery(ElbeTix.StatsAction.earn, "coin", PxTapGameControl.instance.m_BossMoney), PxTapGameControl.instance.NowUpdateUI);
				PXSave.earnCurrency(InGameCurrency.coin, PxTapGameControl.instance.m_BossMoney);
			}
		}
		else
		{
			Loading.Hide();
			TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
		}
	}

	private void OnRainSheepCallBack(string err, string message)
	{
		Loading.Hide();
		if(err == null)
		{
			// On a successful item grant the item, coins and stored count are all updated, and the
			// page redraws to show the new state.
			RainDaily[0].collected = true;
			MasterAudio.PlaySoundAndForget("Get");
			TextEffect.Notice(TextLocalization.Language.text("getItem") + " [0066FF]" + TextLocalization.Language.text(m_Name) + "[-]\n" + TextLocalization.Language.text("getCoin") + "[DAA520]" + ACValue.instance.SetString(PxTapGameControl.instance.m_BossMoney) + "[-]");
			ElbeTix.GameServer.statsQuery(new ElbeTix.StatsQuery(ElbeTix.StatsAction.earn, "coin", PxTapGameControl.instance.m_BossMoney), PxTapGameControl.instance.NowUpdateUI);
			PXSave.earnCurrency(InGameCurrency.coin, PxTapGameControl.instance.m_BossMoney);
			SoulEquipmentForm.AddSolEm(m_Name, 1, false);
			SetPage();
		}
		else
		{
			TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
		}
	}

	// 最新獲得氣勢顯示
	private void OnEarnSwitchClick(GameObject go)
	{
		// Shows the localized name of the clicked summary-page item as a tooltip.
		UITooltip.Show(TextLocalization.Language.text(go.GetComponent<SoulEquipmentItem>().Name));
	}

	public void TeachSolEm()
	{
		for(int i = 0 ; i < m_SolEmItems.Length ; i++)
		{
			// Selects the first widget that shows its new marker or has a white icon; with none,
			// the selection is unchanged.
			if(m_SolEmItems[i].NewMask.activeInHierarchy || m_SolEmItems[i].Icon.color == Color.white)
			{
				OnSolEmClick(m_SolEmItems[i].gameObject);
				break;
			}
		}
	}

	// 按下氣勢觸發介面
	private void OnSolEmClick(GameObject go)
	{
		MasterAudio.PlaySoundAndForget("Click");
		SoulEquipmentItem temp = go.GetComponent<SoulEquipmentItem>();
		m_Name = temp.Name;
		m_SolEmNameTxt.text = TextLocalization.Language.text(temp.Name);
		m_SolEmIcon.mainTexture = temp.Icon.mainTexture;
		m_SolEmForm.spriteName = temp.Form.spriteName;
		m_SolEmLevel.spriteName = temp.LevelSp.spriteName;
		m_SolEmLvTxt.text = "Lv." + temp.Lv;
		// Lv above zero gets the full detail view; otherwise the icon is dimmed and every stat
		// label hidden.
		if(temp.Lv > 0)
		{
			NguiUtil.SetColor(m_SolEmIcon, Color.white);
			// Fields 3 to 8 of the GetSolEmHave record are the six bonuses, floored for display,
			// e.g. 12.7 shows "12%". Each label is shown only when its value is above zero.
			m_AllDamageTxt.text = TextLocalization.Language.text("cohtap032") + ": " + Mathf.Floor(float.Parse(SoulEquipmentForm.GetSolEmHave(temp.Name, 3))) + "%";
			m_TouchDamageTxt.text = TextLocalization.Language.text("cohtap037") + ": " + Mathf.Floor(float.Parse(SoulEquipmentForm.GetSolEmHave(temp.Name, 4))) + "%";
			m_CrityDamageTxt.text = TextLocalization.Language.text("cohtap033") + ": " + Mathf.Floor(float.Parse(SoulEquipmentForm.GetSolEmHave(temp.Name, 5))) + "%";
			m_CrityTxt.text = TextLocalization.Language.text("cohtap036") + ": " + Mathf.Floor(float.Parse(SoulEquipmentForm.GetSolEmHave(temp.Name, 6))) + "%";
			m_addCoinTxt.text = TextLocalization.Language.text("cohtap034") + ": " + Mathf.Floor(float.Parse(SoulEquipmentForm.GetSolEmHave(temp.Name, 7))) + "%";
			m_MoneyCoinTxt.text = TextLocalization.Language.text("cohtap035") + ": " + Mathf.Floor(float.Parse(SoulEquipmentForm.GetSolEmHave(temp.Name, 8))) + "%";
			if(float.Parse(SoulEquipmentForm.GetSolEmHave(temp.Name, 3)) > 0.0f)
			{
				m_AllDamageTxt.SetActive(true);
			}
			else
			{
				m_AllDamageTxt.SetActive(false);
			}
			if(float.Parse(SoulEquipmentForm.GetSolEmHave(temp.Name, 4)) > 0.0f)
			{
				m_TouchDamageTxt.SetActive(true);
			}
			else
			{
				m_TouchDamageTxt.SetActive(false);
			}
			if(float.Parse(SoulEquipmentForm.GetSolEmHave(temp.Name, 5)) > 0.0f)
			{
				m_CrityDamageTxt.SetActive(true);
			}
			else
			{
				m_CrityDamageTxt.SetActive(false);
			}
			if(float.Parse(SoulEquipmentForm.GetSolEmHave(temp.Name, 6)) > 0.0f)
			{
				m_CrityTxt.SetActive(true);
			}
			else
			{
				m_CrityTxt.SetActive(false);
			}
			if(float.Parse(SoulEquipmentForm.GetSolEmHave(temp.Name, 7)) > 0.0f)
			{
				m_addCoinTxt.SetActive(true);
			}
			else
			{
				m_addCoinTxt.SetActive(false);
			}
			if(float.Parse(SoulEquipmentForm.GetSolEmHave(temp.Name, 8)) > 0.0f)
			{
				m_MoneyCoinTxt.SetActive(true);
			}
			else
			{
				m_MoneyCoinTxt.SetActive(false);
			}
			m_CallBtn.SetActive(true);
			if(SoulEquipmentForm.m_SolEMAxx.Contains(temp.Name))
			{
				m_CallBackBtn.SetActive(true);
			}
			else
			{
				m_CallBackBtn.SetActive(false);
			}
			// The rain button appears only on PageB.
			if(m_NowPage == NowPage.PageB)
			{
				m_RainBtn.SetActive(true);
			}
			else
			{
				m_RainBtn.SetActive(false);
			}
		}
		else
		{
			// Same grey-versus-black rule as the list widgets, at alpha 0.43 instead of 0.59.
			if(m_NowPage == NowPage.PageB && SoulEquipmentForm.IsRainSoulSheep(m_Name, (int)PXSave.instance.MaxLevel))
			{
				NguiUtil.SetColor(m_SolEmIcon, new Color(0.5f, 0.5f, 0.5f, 0.43f));
			}
			else
			{
				NguiUtil.SetColor(m_SolEmIcon, new Color(0.0f, 0.0f, 0.0f, 0.43f));
			}
			m_AllDamageTxt.text = string.Empty;
			m_TouchDamageTxt.text = string.Empty;
			m_CrityDamageTxt.text = string.Empty;
			m_CrityTxt.text = string.Empty;
			m_addCoinTxt.text = string.Empty;
			m_MoneyCoinTxt.text = string.Empty;
			m_AllDamageTxt.SetActive(false);
			m_TouchDamageTxt.SetActive(false);
			m_CrityDamageTxt.SetActive(false);
			m_CrityTxt.SetActive(false);
			m_addCoinTxt.SetActive(false);
			m_MoneyCoinTxt.SetActive(false);
			m_CallBtn.SetActive(false);
			m_CallBackBtn.SetActive(false);
			if(m_NowPage == NowPage.PageB)
			{
				// For an item with Lv 0 on PageB, rain is offered only when IsRainSoulSheep
				// accepts it for the save's MaxLevel.
				m_RainBtn.SetActive(SoulEquipmentForm.IsRainSoulSheep(temp.Name, (int)PXSave.instance.MaxLevel));
			}
			else
			{
				m_RainBtn.SetActive(false);
			}
		}
		// Viewing an item clears its new marker, both on the widget and in SoulEquipmentForm's
		// new-item list.
		if(temp.NewMask.activeInHierarchy)
		{
			temp.NewMask.SetActive(false);
			SoulEquipmentForm.instance.m_NewSolEmItem.Remove(temp.Name);
		}
		m_InfoGrid.enabled = true;
	}

	private void OnSolEmPress(GameObject go, bool state)
	{
		// Item widgets sit over the scroll view, so press, scroll and drag are forwarded to let
		// the list scroll from any item.
		m_ScrollView.Press(state);
	}
	
	private void OnSolEmScroll(GameObject go, float delta)
	{
		// Skips forwarding when the scroll view is missing or this panel is inactive.
		if(m_ScrollView && NGUITools.GetActive(this))
		{
			m_ScrollView.Scroll(delta);
		}
	}
	
	private void OnSolEmDrag(GameObject go, Vector2 delta)
	{
		if(m_ScrollView && NGUITools.GetActive(this))
		{
			m_ScrollView.Drag();
		}
	}

	public string SetIcon(string i_Name)
	{
		// Keeps the first four characters and appends "1", e.g. "ABCD23" becomes "ABCD1"; i_Name
		// needs at least four characters.
		string level_sp = i_Name.Substring(0, 4) + "1";
		return level_sp;
	}

	public string SetForm(int _level)
	{
		// 0 gives Level1, 1 and 2 give Level2, and 3 or any other value, negatives included, gives
		// Level3.
		switch (_level)
		{
		case 0:
			return "Level1";
		case 1:
			return "Level2";
		case 2:
			return "Level2";
		case 3:
			return "Level3";
		case 4:
			return "Level3";
		default:
			return "Level3";	
		}
	}
	
	public string SetLevel(int _level)
	{
		// Same order as BrowseLevel: 0 to 4 give N to UR, and any other value gives LG.
		switch (_level)
		{
		case 0:
			return "N";
		case 1:
			return "R";
		case 2:
			return "SR";
		case 3:
			return "SSR";
		case 4:
			return "UR";
		default:
			return "LG";
		}
	}
}
