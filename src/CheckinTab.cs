using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The check-in panel; its tables name each reward's currency and icon.
/// </summary>
public class CheckinTab : MonoBehaviour {

	/// <summary>
	/// Language key of each currency, by Reward.rewardEnum (the InGameCurrency order).
	/// </summary>
	public static readonly string[] currencyString = Enum.GetNames(typeof(InGameCurrency));

	/// <summary>
	/// Sprite of each currency on a daily boss reward; the sprites are named after the currency.
	/// </summary>
	public static readonly string[] dailyBosscurrencySpriteInfo = currencyString;

	/// <summary>
	/// Sprite of an item on a daily boss reward; the sprites are named after the item.
	/// </summary>
	public static readonly ItemSprites dailyBossItemSpriteInfo = new ItemSprites();

	public class ItemSprites {
		public string this[string i_Item] {
			get { return i_Item; }
		}
	}
}
