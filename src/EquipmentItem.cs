/*
 * Fills and shows one equipment row in either the owned-equipment list or the shop, and builds its
 * bonus text. SetEMList and SetAby read their fields from EquipmentForm.GetEMHave by category
 * (i_shirei), entry number and column. SetMEShop works only from the name and tier string passed
 * in. Both set the frame sprite through a SetFrom overload and then activate the row. SetAby
 * depends on m_EMNumber having been set first, because that number indexes both the data table and
 * the shared EquipmentForm.instance.m_EMPoints array.
 */
using UnityEngine;
using System;
using DarkTonic.MasterAudio;

public class EquipmentItem : MonoBehaviour {
	/// <summary>
	/// Entry number within a category. It is set by both SetEMList and SetMEShop, and SetAby adds a
	/// per-category offset to it to find the spent points in m_EMPoints.
	/// </summary>
	public GameSecurity.safeInt m_EMNumber;
	public GameSecurity.safeInt m_EMEfficacy;

	public string m_EMName;

	public UISprite m_FromUI;
	public UISprite m_Equipment;
	public UISprite m_LevelUI;
	public UISprite m_Item;
	public GameObject m_Select;
	public GameObject m_NewMask;

	#region -- Set Equipment Menu --
	/// <summary>
	/// GetEMHave columns are used as follows: column 1 gives the name, column 0 the equipment
	/// sprite, and column 3 is parsed as an integer level for the frame. int.Parse throws a
	/// FormatException if column 3 is not numeric. The row is activated last, and only when
	/// i_isselect is true does it show its selection marker.
	/// </summary>
	public void SetEMList(int i_shirei, int i_number, bool i_isselect=false) {
		m_EMName = EquipmentForm.GetEMHave(i_shirei, i_number, 1);
		m_EMNumber = i_number;

		m_FromUI.spriteName = this.SetFrom(int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 3)));
		m_Equipment.spriteName = EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber , 0);

		// The "new" badge shows only while the name from column 1 is still in EquipmentForm's
		// m_NewEMItem collection.
		m_NewMask.SetActive(EquipmentForm.instance.m_NewEMItem.Contains(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 1)));

		m_Select.SetActive(i_isselect);
		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// i_readme is a tier string such as "NormalWP" or "SmallBox", and SetFrom(string) maps it to a
	/// frame sprite. The item name picks one of three layouts: the two special consumables, the
	/// three box sizes, or a regular weapon.
	/// </summary>
	public void SetMEShop(string i_itemName, int i_number, string i_readme, bool i_isShow) {
		m_EMName = i_itemName;
		m_EMNumber = i_number;
		m_FromUI.spriteName = SetFrom(i_readme);

		if (i_itemName == "Peeling" || i_itemName == "PetRandomUP") {
			m_Equipment.SetActive(false);
			m_Item.SetActive(true);
			m_LevelUI.spriteName = "N";

			if (i_itemName == "Peeling") {
				m_Item.spriteName = "IT3002";
				// i_isShow picks the smaller sprite size. For example, Peeling is 100x80 when true
				// and 130x104 when false, and PetRandomUP is 80x76 or 128x122.
				m_Item.width = i_isShow ? 100 : 130;
				m_Item.height = i_isShow ? 80 : 104;
			} else {
				m_Item.spriteName = "o7a";
				m_Item.width = i_isShow ? 80 : 128;
				m_Item.height = i_isShow ? 76 : 122;
			}
		} else if (i_itemName == "SmallBox" || 	i_itemName == "MiddleBox" || i_itemName == "BigBox") {
			if (m_Equipment != null) {
				m_Equipment.SetActive(false);
			}

			m_Item.SetActive(true);
			m_Item.spriteName = "icona006";

			if (i_itemName == "SmallBox") {
				m_LevelUI.spriteName = "Box1";
			} else if (i_itemName == "MiddleBox") {
				m_LevelUI.spriteName = "Box5";
			} else {
				m_LevelUI.spriteName = "Box10";
			}
		} else {
			m_Equipment.SetActive(true);

			// In the weapon layout the m_Item sprite is left as it was when i_isShow is true. The
			// level label shows "N" or "R" for the two known tiers, and any other tier string
			// falls through to "SSR".
			if (!i_isShow) {
				m_Item.SetActive(false);
			}
			
			if (i_readme == "NormalWP") {
				m_LevelUI.spriteName = "N";
			} else if (i_readme == "RareWP") {
				m_LevelUI.spriteName = "R";
			} else {
				m_LevelUI.spriteName = "SSR";
			}
			
			// Replace removes every "WP" substring from the name, not only a trailing one, to get
			// the equipment sprite name.
			m_Equipment.spriteName = i_itemName.Replace("WP", string.Empty);
		}

		this.gameObject.SetActive(true);
	}

	public void CloseUI() {
		this.gameObject.SetActive(false);
	}

	public void OpenUI() {
		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// 0 and 1 map to Level1 and 2 maps to Level2. Every other value, including negatives, maps to
	/// Level3.
	/// </summary>
	public string SetFrom(int i_EMlevel) {
		if (i_EMlevel == 0 || i_EMlevel == 1) {
			return "Level1";
		} else if(i_EMlevel == 2) {
			return "Level2";
		} else {
			return "Level3";
		}
	}

	/// <summary>
	/// The special items and the lowest weapon and box tiers all use Level1. Any string not listed,
	/// including null, gets Level3.
	/// </summary>
	public string SetFrom(string i_EMlevel) {
		if (i_EMlevel == "Peeling" || i_EMlevel == "PetRandomUP") {
			return "Level1";
		} if (i_EMlevel == "NormalWP" || i_EMlevel == "SmallBox") {
			return "Level1";
		} else if(i_EMlevel == "RareWP" || i_EMlevel == "MiddleBox") {
			return "Level2";
		} else {
			return "Level3";
		}
	}

	/// <summary>
	/// Builds a localized bonus line, with an extra "+" for categories 0 and 6. The bonus is column
	/// 2 × (column 4 + spent points), where the points are taken from m_EMPoints at m_EMNumber plus
	/// a per-category offset. For example, column 2 = 3, column 4 = 5 and 2 points give "+21%".
	/// When HeroForm's m_ChangeBuffEMAby is above 1, the product is multiplied by it and wrapped in
	/// NGUI colour tags: with a multiplier of 2 the text becomes [FF9900]42%[-]. The offsets match
	/// m_EMStart in EquipmentLevelUP.OpenUI.
	/// </summary>
	public string SetAby(int i_shirei) {
		switch(i_shirei) {
		case 0:
			if ((int)HeroForm.instance.m_ChangeBuffEMAby > 1) {
				return TextLocalization.Language.text("cohtap032") +"+[FF9900]"+ Mathf.FloorToInt(int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int)HeroForm.instance.m_ChangeBuffEMAby * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber])) + "%[-]";
			}

			return TextLocalization.Language.text("cohtap032") +"+"+ int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber]) + "%";
		case 1:
			if ((int)HeroForm.instance.m_ChangeBuffEMAby > 1) {
				return TextLocalization.Language.text("cohtap127") + "[FF9900]" + Mathf.FloorToInt(int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int)HeroForm.instance.m_ChangeBuffEMAby * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber + 26])) + "%[-]";
			}

			return TextLocalization.Language.text("cohtap127") + "" + int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber + 26]) + "%";
		case 2:
			if ((int)HeroForm.instance.m_ChangeBuffEMAby > 1) {
				return TextLocalization.Language.text("cohtap126") + "[FF9900]" + Mathf.FloorToInt(int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int)HeroForm.instance.m_ChangeBuffEMAby * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber + 34])) + "%[-]";
			}

			return TextLocalization.Language.text("cohtap126") + int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber + 34]) + "%";
		case 3:
			if ((int)HeroForm.instance.m_ChangeBuffEMAby > 1) {
				return TextLocalization.Language.text("cohtap118") + "[FF9900]" + Mathf.FloorToInt(int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int)HeroForm.instance.m_ChangeBuffEMAby * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber + 43])) + "%[-]";
			}

			return TextLocalization.Language.text("cohtap118") + int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber + 43]) + "%";
		case 4:
			if ((int)HeroForm.instance.m_ChangeBuffEMAby > 1) {
				return TextLocalization.Language.text("cohtap123") + "[FF9900]" + Mathf.FloorToInt(int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int)HeroForm.instance.m_ChangeBuffEMAby * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber + 50])) + "%[-]";
			}

			return TextLocalization.Language.text("cohtap123") + int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber + 50]) + "%";
		case 5:
			if ((int)HeroForm.instance.m_ChangeBuffEMAby > 1) {
				return TextLocalization.Language.text("cohtap125") + "[FF9900]" + Mathf.FloorToInt(int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int)HeroForm.instance.m_ChangeBuffEMAby * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber + 54])) + "%[-]";
			}

			return TextLocalization.Language.text("cohtap125") + int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber + 54]) + "%";
		case 6:
			if ((int)HeroForm.instance.m_ChangeBuffEMAby > 1) {
				return TextLocalization.Language.text("cohtap032") +"+[FF9900]"+ Mathf.FloorToInt(int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int)HeroForm.instance.m_ChangeBuffEMAby * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber + 63])) + "%[-]";
			}

			return TextLocalization.Language.text("cohtap032") +"+"+ int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber + 63]) + "%";
		// Category 7 and any category outside 0–6 land here and use offset 66.
		default:
			if ((int)HeroForm.instance.m_ChangeBuffEMAby > 1) {
				return TextLocalization.Language.text("cohtap127") + "[FF9900]" + Mathf.FloorToInt(int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int)HeroForm.instance.m_ChangeBuffEMAby * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber + 66])) + "%[-]";
			}

			return TextLocalization.Language.text("cohtap127") + "" + int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 2)) * (int.Parse(EquipmentForm.GetEMHave(i_shirei, (int)m_EMNumber, 4)) + (int)EquipmentForm.instance.m_EMPoints[(int)m_EMNumber + 66]) + "%";
		}
	}
	#endregion
}
