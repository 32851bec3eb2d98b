/*
 * Shows a panel for spending and resetting upgrade points in three modes, set by m_Type: 0 for
 * artifacts, 1 for skills, and anything else for equipment. OpenUI fills the list by reusing the
 * m_Item template for the first row and instantiating copies for the rest, then sizes
 * EquipmentForm.instance.m_NewValue to hold pending allocations. OnSet waits for a connection,
 * then IsGoSave adds the pending values to the matching points array and starts a 12-hour
 * cooldown. OnReset clears the points: it does so for free once the cooldown has passed, and
 * otherwise only after a gem payment confirmed in Reset. Each commit recomputes bonuses, saves,
 * refreshes the UI and then closes and reopens the panel to rebuild the rows.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using ElbeTix;

public class EquipmentLevelUP : MonoBehaviour {
	/// <summary>
	/// Gem price of a paid reset. OpenUI overwrites it with 50 for artifacts and 10 for the other
	/// modes.
	/// </summary>
	public GameSecurity.safeInt m_ResetGem = 10;

	public EquipmentLevelUPItem m_Item;
	private EquipmentLevelUPItem[] m_Items;
	public Transform m_Parent;
	public UILabel m_Title;
	public UILabel m_TimeTxt;
	/// <summary>
	/// Also used as the index into EquipmentForm.instance.m_ResetTime, so each mode has its own
	/// cooldown entry.
	/// </summary>
	private int m_Type = -1;//0=Artifact 1=skill
	public GameObject m_ResetBtn;
	public GameObject m_SetBtn;
	public GameObject m_CloseBtn;
	/// <summary>
	/// Running count of rows filled during OpenUI. Row 0 is the template, so row n goes into
	/// m_Items[n-1].
	/// </summary>
	private int m_idx;

	// Use this for initialization
	void Start () {
		UIEventListener.Get(m_ResetBtn).onClick = OnReset;
		UIEventListener.Get(m_SetBtn).onClick = OnSet;
		UIEventListener.Get(m_CloseBtn).onClick = OnClose;
	}
	
	#region -- On Set --
	/// <summary>
	/// IsGoSave is passed to GameServer.Internetconnection as the callback. The loading overlay
	/// stays up until IsGoSave hides it.
	/// </summary>
	void OnSet(GameObject go) {
		Loading.WaitShow();
		GameServer.Internetconnection(IsGoSave);
	}

	/// <summary>
	/// Nothing is added and no cooldown starts unless the pending values sum to more than zero. The
	/// recompute, save and UI refresh still run either way. For example, m_NewValue {0, 2, 1} gives
	/// a sum of 3, so 2 and 1 are added at indices 1 and 2 of the points array for the current
	/// mode.
	/// </summary>
	void IsGoSave() {
		int num = 0;

		for (int i = 0; i < EquipmentForm.instance.m_NewValue.Length; i++) {
			num += EquipmentForm.instance.m_NewValue[i];
		}
		
		if (num > 0) {
			// The cooldown end is stored as a string and parsed back with Convert.ToDateTime
			// wherever it is checked.
			EquipmentForm.instance.m_ResetTime[m_Type] = GameServer.ServerTime.AddHours(12).ToString();
			
			for (int i = 0; i < EquipmentForm.instance.m_NewValue.Length; i++) {
				if (m_Type == 0) {
					EquipmentForm.instance.m_AFPoints[i] += EquipmentForm.instance.m_NewValue[i];
				} else if (m_Type == 1) {
					EquipmentForm.instance.m_SkillPoints[i] += EquipmentForm.instance.m_NewValue[i];
				} else {
					EquipmentForm.instance.m_EMPoints[i] += EquipmentForm.instance.m_NewValue[i];
				}
			}
		}

		// Artifact rows on the game field are refreshed for every owned artifact, whatever the
		// mode.
		for (int i = 0; i < ArtifactForm.instance.m_AFHaveCount; i++) {
			PxTapGameControl.instance.m_Clontrol.m_ArtifactField.m_AFItem[i].SetLevelUP();
		}
		
		EquipmentForm.SetEMAby();
		PxTapGameControl.instance.BeforeReportBattle();
		PXSave.save(true);
		PxTapGameControl.instance.UIUpdateNOW();

		Loading.Hide();

		MasterAudio.PlaySoundAndForget("Tapsave");

		TextEffect.Notice(TextLocalization.Language.text("save"));
		// Closing destroys the instantiated rows, and deactivating the object stops the running
		// ResetTime coroutine. Reopening in the same mode then rebuilds the rows and starts one
		// new timer.
		CloseUI();

		OpenUI(m_Type);
	}
	#endregion

	#region -- On Reset --
	/// <summary>
	/// A reset is free only when the stored cooldown time has already passed. While the cooldown is
	/// active, a confirmation window offers the reset for m_ResetGem gems and calls Reset with the
	/// player's choice.
	/// </summary>
	void OnReset(GameObject go) {
		if (GameServer.ServerTime < Convert.ToDateTime(EquipmentForm.instance.m_ResetTime[m_Type])) {
			ConfirmationWindow.Create(TextLocalization.Language.text("EMtxt031"), new ItemCost(InGameCurrency.gem, m_ResetGem), Reset);
		} else {
			Loading.WaitShow();

			if (m_Type == 0) {
				for (int i = 0; i < EquipmentForm.instance.m_AFPoints.Length; i++) {
					EquipmentForm.instance.m_AFPoints[i] = 0;
				}
			} else if (m_Type == 1) {
				for (int i = 0; i < EquipmentForm.instance.m_SkillPoints.Length; i++) {
					EquipmentForm.instance.m_SkillPoints[i] = 0;
				}
			} else {
				for (int i = 0; i < EquipmentForm.instance.m_EMPoints.Length; i++) {
					EquipmentForm.instance.m_EMPoints[i] = 0;
				}
			}

			// Setting the reset time to now ends the cooldown. A 12-hour cooldown starts again
			// only when IsGoSave next commits points.
			EquipmentForm.instance.m_ResetTime[m_Type] = GameServer.ServerTime.ToString();
			EquipmentForm.SetEMAby();

			PxTapGameControl.instance.BeforeReportBattle();
			PXSave.save(true);
			PxTapGameControl.instance.UIUpdateNOW();

			Loading.Hide();

			CloseUI();
			OpenUI(m_Type);
		}
	}
	
	/// <summary>
	/// Does nothing if the player declined. Affordability is checked before paying. The spend is
	/// reported to the stats service, and then the same clearing and saving as the free path
	/// follows. If the player can't afford it, only a notice is shown.
	/// </summary>
	void Reset(bool value) {
		if (value) {
			Loading.WaitShow();
			
			if (PXSave.canAfford(new ItemCost(InGameCurrency.gem, m_ResetGem))) {
				PXSave.pay(InGameCurrency.gem, m_ResetGem);
				GameServer.statsQuery(new StatsQuery(StatsAction.spend, "gem", (int)m_ResetGem), PxTapGameControl.instance.NowUpdateUI);

				if (m_Type == 0) {
					for (int i = 0; i < EquipmentForm.instance.m_AFPoints.Length; i++) {
						EquipmentForm.instance.m_AFPoints[i] = 0;
					}
				} else if (m_Type == 1) {
					for (int i = 0; i < EquipmentForm.instance.m_SkillPoints.Length; i++) {
						EquipmentForm.instance.m_SkillPoints[i] = 0;
					}
				} else {
					for (int i = 0; i < EquipmentForm.instance.m_EMPoints.Length; i++) {
						EquipmentForm.instance.m_EMPoints[i] = 0;
					}
				}

				EquipmentForm.instance.m_ResetTime[m_Type] = GameServer.ServerTime.ToString();
				EquipmentForm.SetEMAby();

				PxTapGameControl.instance.BeforeReportBattle();
				PXSave.save(true);
				PxTapGameControl.instance.UIUpdateNOW();

				Loading.Hide();

				CloseUI();
				OpenUI(m_Type);
			} else {
				Loading.Hide();
				
				TextEffect.Notice(TextLocalization.Language.text("cannotAffordGem"));
			}
		}
	}
	#endregion

	/// <summary>
	/// m_ResetGem and the timer text are set before the list is built. For modes 0 and 1,
	/// m_NewValue gets one slot per row counted. For equipment it always gets 69 slots, so
	/// positions there follow the m_EMStart numbering rather than row order.
	/// </summary>
	public void OpenUI(int i_Type) {
		m_Type = i_Type;
		m_idx = 0;
		m_ResetGem = i_Type == 0 ? 50 : 10;
		// Shows the time remaining while the cooldown is active, and otherwise the localized wait
		// text followed by "--:--:--".
		m_TimeTxt.text =  GameServer.ServerTime < Convert.ToDateTime(EquipmentForm.instance.m_ResetTime[m_Type]) ? Convert.ToDateTime(EquipmentForm.instance.m_ResetTime[m_Type]).Subtract(GameServer.ServerTime).ToString() : TextLocalization.Language.text("waitAction") + " --:--:--";
		m_Item.gameObject.SetActive(false);

		if (i_Type == 0) {
			m_Title.text = TextLocalization.Language.text("EMtxt020");

			if (ArtifactForm.instance.GetAFHaveCount() - 1 > 0) {
				m_Items = new EquipmentLevelUPItem[ArtifactForm.instance.GetAFHaveCount()-1];

				// m_Items is sized to one less than the owned count because the first row reuses
				// m_Item. Rows are filled only for artifacts whose data column 3 parses above
				// 9000, but m_idx advances for every artifact.
				for (int i = 0; i < ArtifactForm.instance.GetAFHaveCount(); i++) {
					//Disable BasicsxEquipment
					if (int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 3)) > 9000) {
						if (m_idx == 0) {
							m_Item.SetItem(m_Type, i);
						} else {
							m_Items[m_idx-1] = (EquipmentLevelUPItem)Instantiate(m_Item, m_Parent);
							m_Items[m_idx-1].transform.localScale = new Vector3(1, 1, 1);
							m_Items[m_idx-1].SetItem(m_Type, i);
						}
					}

					m_idx += 1;
				}
			} else {
				// With at most one artifact, m_Items holds a single empty slot so CloseUI still
				// has an array to walk, and m_NewValue gets one slot.
				m_Items = new EquipmentLevelUPItem[1];

				if (ArtifactForm.instance.GetAFHaveCount() > 0 && int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(0, 0)), 3)) > 9000) {
					m_Item.SetItem(m_Type, 0);
				}

				m_idx = 1;
			}

			EquipmentForm.instance.m_NewValue = new GameSecurity.safeInt[m_idx];
		} else if(i_Type == 1) {
			m_Title.text = TextLocalization.Language.text("EMtxt022");
			// Rows are created only for skills with level above 0. Each skill's index i is passed
			// to SetItem.
			m_Items = new EquipmentLevelUPItem[HeroSkillForm.instance.m_SkillState.Length-1];

			for (int i = 0; i < HeroSkillForm.instance.m_SkillLv.Length; i++) {
				if (HeroSkillForm.instance.m_SkillLv[i] > 0) {
					if (m_idx == 0) {
						m_Item.SetItem(m_Type, i);
					} else {
						m_Items[m_idx-1] = (EquipmentLevelUPItem)Instantiate(m_Item, m_Parent);
						m_Items[m_idx-1].transform.localScale = new Vector3(1, 1, 1);
						m_Items[m_idx-1].SetItem(m_Type, i);
					}
					
					m_idx += 1;
				}
			}

			EquipmentForm.instance.m_NewValue = new GameSecurity.safeInt[m_idx];
		} else {
			m_Title.text = TextLocalization.Language.text("EMtxt024");
			int i_EMNum = 0;
			
			// Start offset of each of the eight equipment categories in the shared points
			// numbering. For example, item j = 1 of category 3 gets index 44. SetAby uses the same
			// offsets.
			int[] m_EMStart = {
				0, 26,
				34, 43,
				50, 54,
				63, 66
			};

			// Categories 2 and 3 skip their first entry, which is why one is subtracted from their
			// counts here and why their loops start at j = 1. With counts of 3, 0, 2, 1 and 0
			// elsewhere, the total is 3 + 1 + 0 = 4.
			for (int i = 0; i < 8; i++) {
				if (i == 2 || i == 3) {
					i_EMNum += EquipmentForm.GetEMQuantity(i) - 1;
				} else {
					i_EMNum += EquipmentForm.GetEMQuantity(i);
				}
			}

			if (i_EMNum == 0) {
				m_Items = new EquipmentLevelUPItem[1];
			} else {
				m_Items = new EquipmentLevelUPItem[i_EMNum];
			}

			for (int i = 0; i < 8; i++) {
				// Category 2 or 3 with one entry or fewer contributes no rows.
				if ((i == 2 || i == 3) && EquipmentForm.GetEMQuantity(i) <= 1) {
					continue;
				}

				if (EquipmentForm.GetEMQuantity(i) > 0) {
					if (i == 0) {
						for (int j = 0; j < EquipmentForm.GetEMQuantity(i); j++) {
							if (m_idx == 0) {
								m_Item.SetItem(m_Type, j + m_EMStart[i]);
							} else {
								m_Items[m_idx-1] = (EquipmentLevelUPItem)Instantiate(m_Item, m_Parent);
								m_Items[m_idx-1].transform.localScale = new Vector3(1, 1, 1);
								m_Items[m_idx-1].SetItem(m_Type, j + m_EMStart[i]);
							}
							
							m_idx += 1;
						}
					} else if (i == 1) {
						for (int j = 0; j < EquipmentForm.GetEMQuantity(i); j++) {
							if (m_idx == 0) {
								m_Item.SetItem(m_Type, j + m_EMStart[i]);
							} else {
								m_Items[m_idx-1] = (EquipmentLevelUPItem)Instantiate(m_Item, m_Parent);
								m_Items[m_idx-1].transform.localScale = new Vector3(1, 1, 1);
								m_Items[m_idx-1].SetItem(m_Type, j + m_EMStart[i]);
							}
							
							m_idx += 1;
						}
					} else if (i == 2) {
						for (int j = 1; j < EquipmentForm.GetEMQuantity(i); j++) {
							if (m_idx == 0) {
								m_Item.SetItem(m_Type, j + m_EMStart[i]);
							} else {
								m_Items[m_idx-1] = (EquipmentLevelUPItem)Instantiate(m_Item, m_Parent);
								m_Items[m_idx-1].transform.localScale = new Vector3(1, 1, 1);
								m_Items[m_idx-1].SetItem(m_Type, j + m_EMStart[i]);
							}
							
							m_idx += 1;
						}
					} else if (i == 3) {
						for (int j = 1; j < EquipmentForm.GetEMQuantity(i); j++) {
							if (m_idx == 0) {
								m_Item.SetItem(m_Type, j + m_EMStart[i]);
							} else {
								m_Items[m_idx-1] = (EquipmentLevelUPItem)Instantiate(m_Item, m_Parent);
								m_Items[m_idx-1].transform.localScale = new Vector3(1, 1, 1);
								m_Items[m_idx-1].SetItem(m_Type, j + m_EMStart[i]);
							}
							
							m_idx += 1;
						}
					} else if (i == 4) {
						for (int j = 0; j < EquipmentForm.GetEMQuantity(i); j++) {
							if (m_idx == 0) {
								m_Item.SetItem(m_Type, j + m_EMStart[i]);
							} else {
								m_Items[m_idx-1] = (EquipmentLevelUPItem)Instantiate(m_Item, m_Parent);
								m_Items[m_idx-1].transform.localScale = new Vector3(1, 1, 1);
								m_Items[m_idx-1].SetItem(m_Type, j + m_EMStart[i]);
							}
							
							m_idx += 1;
						}
					} else if (i == 5) {
						for (int j = 0; j < EquipmentForm.GetEMQuantity(i); j++) {
							if (m_idx == 0) {
								m_Item.SetItem(m_Type, j + m_EMStart[i]);
							} else {
								m_Items[m_idx-1] = (EquipmentLevelUPItem)Instantiate(m_Item, m_Parent);
								m_Items[m_idx-1].transform.localScale = new Vector3(1, 1, 1);
								m_Items[m_idx-1].SetItem(m_Type, j + m_EMStart[i]);
							}
							
							m_idx += 1;
						}
					} else if (i == 6) {
						for (int j = 0; j < EquipmentForm.GetEMQuantity(i); j++) {
							if (m_idx == 0) {
								m_Item.SetItem(m_Type, j + m_EMStart[i]);
							} else {
								m_Items[m_idx-1] = (EquipmentLevelUPItem)Instantiate(m_Item, m_Parent);
								m_Items[m_idx-1].transform.localScale = new Vector3(1, 1, 1);
								m_Items[m_idx-1].SetItem(m_Type, j + m_EMStart[i]);
							}
							
							m_idx += 1;
						}
					} else if (i == 7) {
						for (int j = 0; j < EquipmentForm.GetEMQuantity(i); j++) {
							if (m_idx == 0) {
								m_Item.SetItem(m_Type, j + m_EMStart[i]);
							} else {
								m_Items[m_idx-1] = (EquipmentLevelUPItem)Instantiate(m_Item, m_Parent);
								m_Items[m_idx-1].transform.localScale = new Vector3(1, 1, 1);
								m_Items[m_idx-1].SetItem(m_Type, j + m_EMStart[i]);
							}
							
							m_idx += 1;
						}
					}
				}
			}

			EquipmentForm.instance.m_NewValue = new GameSecurity.safeInt[69];
		}

		// The grid component is enabled after the rows are created under m_Parent.
		m_Parent.GetComponent<UIGrid>().enabled = true;

		this.gameObject.SetActive(true);
		StartCoroutine(ResetTime());
	}

	/// <summary>
	/// Updates the countdown once per second while the panel is active. It stops as soon as the
	/// cooldown time is reached.
	/// </summary>
	IEnumerator ResetTime() {
		while(this.gameObject.activeInHierarchy) {
			if (GameServer.ServerTime < Convert.ToDateTime(EquipmentForm.instance.m_ResetTime[m_Type])) {
				m_TimeTxt.text = TextLocalization.Language.text("waitAction") + Convert.ToDateTime(EquipmentForm.instance.m_ResetTime[m_Type]).Subtract(GameServer.ServerTime).ToString();;
			} else {
				m_TimeTxt.text = TextLocalization.Language.text("waitAction") + " --:--:--";
				yield break;
			}
			
			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// Only instantiated copies are destroyed. The m_Item template is kept for the next OpenUI.
	/// m_Items is assigned only in OpenUI, so OpenUI must run before this.
	/// </summary>
	public void CloseUI() {
		for (int i = 0; i < m_Items.Length; i++) {
			if (m_Items[i] != null) {
				Destroy(m_Items[i].gameObject);
			}
		}

		this.gameObject.SetActive(false);
	}

	void OnClose(GameObject go) {
		CloseUI();
	}
}
