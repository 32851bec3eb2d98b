/*
 * One equipment entry in the gem shop. SetItem finds the equipment data row whose column 1 equals
 * the given id and fills in the name, ability, icon, star frame and price. A click checks the gem
 * balance, asks for confirmation, sends a buy query, and on success charges gems locally and adds
 * the item to the equipment inventory through EarnEM. Name, Number and Price are shared between
 * SetItem and the buy path, so SetItem must run before a click.
 */
using DarkTonic.MasterAudio;
using ElbeTix;
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public UILabel NameTxt;
    public UILabel AbyTxt;
    public UISprite Icon;
    public UISprite LevelForm;
    public UILabel LevelTxt;
    public UILabel PriceTxt;
    public GameObject Button;

    GameSecurity.safeInt Price;
    string Name;
    /// <summary>
    /// Row index into the equipment data; it keeps its previous value (0 at first) when no row
    /// matches.
    /// </summary>
    int Number;

    void Start()
    {
        UIEventListener.Get(Button).onClick = BuyItem;
    }

    public void SetItem(string i_Name, int i_Price)
    {
        Name = i_Name;

        Price = (GameSecurity.safeInt)i_Price;

        // Linear scan in which the first matching row wins.
        for (int i = 0; i < EquipmentForm.instance.m_EMData.GetLength(0); i++)
        {
            if (EquipmentForm.GetEMData(i, 1) == i_Name)
            {
                Number = i;
                break;
            }
        }

        NameTxt.text = TextLocalization.Language.text(Name);
        // The first character of column 0, read as a digit, picks the ability label; int.Parse
        // throws if it is not a digit.
        switch (int.Parse((EquipmentForm.GetEMData(Number, 0)).Substring(0, 1)))
        {
            case 1:
                AbyTxt.text = TextLocalization.Language.text("cohtap032") + EquipmentForm.GetEMData(Number, 2) + "%";
                break;
            case 2:
                AbyTxt.text = TextLocalization.Language.text("cohtap127") + EquipmentForm.GetEMData(Number, 2) + "%";
                break;
            case 3:
                AbyTxt.text = TextLocalization.Language.text("cohtap126") + EquipmentForm.GetEMData(Number, 2) + "%";
                break;
            case 4:
                AbyTxt.text = TextLocalization.Language.text("cohtap118") + EquipmentForm.GetEMData(Number, 2) + "%";
                break;
            case 5:
                AbyTxt.text = TextLocalization.Language.text("cohtap123") + EquipmentForm.GetEMData(Number, 2) + "%";
                break;
            case 6:
                AbyTxt.text = TextLocalization.Language.text("cohtap125") + EquipmentForm.GetEMData(Number, 2) + "%";
                break;
            // Types 7 and 8 reuse the labels of types 1 and 2.
            case 7:
                AbyTxt.text = TextLocalization.Language.text("cohtap032") + EquipmentForm.GetEMData(Number, 2) + "%";
                break;
            case 8:
                AbyTxt.text = TextLocalization.Language.text("cohtap127") + EquipmentForm.GetEMData(Number, 2) + "%";
                break;
            default:
                break;
        }
        Icon.spriteName = EquipmentForm.GetEMData(Number, 0);
        // Column 3 holds the star level, which SetFrom and SetEmLevel both map.
        LevelForm.spriteName = SetFrom(int.Parse(EquipmentForm.GetEMData(Number, 3)));
        LevelTxt.text = TextLocalization.Language.text(SetEmLevel(int.Parse(EquipmentForm.GetEMData(Number, 3))));

        PriceTxt.text = Price + " " + TextLocalization.Language.text("gem");
    }

    void BuyItem(GameObject go)
    {
        MasterAudio.PlaySoundAndForget("Click");

        // This is only a local balance check; gems are deducted after the server confirms.
        if (PXSave.canAfford(InGameCurrency.gem, Price))
        {
            ConfirmationWindow.Create(TextLocalization.Language.text("confirmBuy").Replace("?", " " + TextLocalization.Language.text(Name) + "?"),
                new ItemCost(InGameCurrency.gem, Price), CheckIsBuy);
        }
        else
        {
            TextEffect.Notice(TextLocalization.Language.text("cannotAffordGem"));
        }
    }

    void CheckIsBuy(bool value)
    {
        // A cancelled confirmation sends nothing.
        if (!value)
            return;

        Loading.WaitShow();
        GameServer.itemQuery(new ItemQuery(ItemAction.buy, Name, 1), OnBuyItemCallback);
    }

    void OnBuyItemCallback(string err, string message)
    {
        Loading.Hide();

        if (err == null)
        {
            MasterAudio.PlaySoundAndForget("Get");
            TextEffect.Notice(TextLocalization.Language.text("earn") + "【" + TextLocalization.Language.text(Name) + "】");

            // Gems are taken locally only when the server returned no error.
            PXSave.pay(InGameCurrency.gem, Price);

            PxTapGameControl.instance.UIUpdateNOW();

            EarnEM();
        }
        else
        {
            TextEffect.Notice(TextLocalization.Language.text("EMtxt013"));
        }

    }


    // 區分 該裝備 是 那一星 的  給該區域用 
    public string SetFrom(int i_EMlevel)
    {
        // Levels 0 and 1 share a frame; any other value besides 2, negatives included, gives
        // Level3.
        if (i_EMlevel == 1 || i_EMlevel == 0)
            return "Level1";

        if (i_EMlevel == 2)
            return "Level2";

        return "Level3";
    }

    /// <summary>
    /// Uses the same level bands as SetFrom, but returns text keys.
    /// </summary>
    public string SetEmLevel(int i_EMlevel)
    {
        if (i_EMlevel == 1 || i_EMlevel == 0)
            return "EMtxt002";

        if (i_EMlevel == 2)
            return "EMtxt003";

        return "EMtxt004";
    }

    void EarnEM()
    {
        // Marks the item as new once; repeated purchases add no duplicates.
        if (!EquipmentForm.instance.m_NewEMItem.Contains(Name))
        {
            EquipmentForm.instance.m_NewEMItem.Add(Name);
        }

        // 裝備屬性
        int type = int.Parse((EquipmentForm.GetEMData(Number, 0)).Substring(0, 1)) - 1;
        // A type outside 0 to 7 yields null, in which case only the quantity count changes.
        string[,] shiRei = GetShiRei(type);
        bool found = false;

        // 編號 icon 名稱 加成 等級 數量
        for (int i = 0; i < EquipmentForm.GetEMQuantity(type); i++)
        {
            // 當裝備列表內有 裝備
            if (EquipmentForm.GetEMHave(type, i, 1) == Name)
            {
                found = true;

                // 獲得裝備數量+1
                if (shiRei != null)
                {
                    // Column 4 holds the owned count as a string, e.g. "2" becomes "3".
                    shiRei[i, 4] = (int.Parse(shiRei[i, 4]) + 1).ToString();
                }
                break;
            }
        }

        // 當裝備列表內沒 該裝備
        if (!found)
        {
            if (shiRei != null)
            {
                // The new row goes at the index equal to the current quantity, i.e. the first free
                // slot, so the table must have room.
                shiRei[EquipmentForm.GetEMQuantity(type), 0] = EquipmentForm.GetEMData(Number, 0);
                shiRei[EquipmentForm.GetEMQuantity(type), 1] = Name;
                shiRei[EquipmentForm.GetEMQuantity(type), 2] = EquipmentForm.GetEMData(Number, 2);
                shiRei[EquipmentForm.GetEMQuantity(type), 3] = EquipmentForm.GetEMData(Number, 3);
                shiRei[EquipmentForm.GetEMQuantity(type), 4] = "1";
            }
            // The quantity grows even when no table was found.
            EquipmentForm.instance.m_EquipmentQuantity[type]++;
        }

        // Recomputes equipment abilities after the inventory change.
        EquipmentForm.SetEMAby();
    }

    string[,] GetShiRei(int i_Type)
    {
        // Maps a type index to that type's inventory table: 0 gives m_1xxShiRei, up to 7 giving
        // m_8xxShiRei.
        switch (i_Type)
        {
            case 0:
                return EquipmentForm.instance.m_1xxShiRei;
            case 1:
                return EquipmentForm.instance.m_2xxShiRei;
            case 2:
                return EquipmentForm.instance.m_3xxShiRei;
            case 3:
                return EquipmentForm.instance.m_4xxShiRei;
            case 4:
                return EquipmentForm.instance.m_5xxShiRei;
            case 5:
                return EquipmentForm.instance.m_6xxShiRei;
            case 6:
                return EquipmentForm.instance.m_7xxShiRei;
            case 7:
                return EquipmentForm.instance.m_8xxShiRei;
            default:
                return null;
        }
    }
}
