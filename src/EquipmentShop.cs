/*
 * Runs a daily gem shop: it binds server exchange entries to item slots, shows the selected item's
 * name, effect and price, and buys it through the game server. A click on a slot caches that entry
 * in the _now* fields and m_NowDate, and the buy button then relies on that cache through
 * currencyExchangeTap, OnBuyisOK and OnCollect. OnCollect grants the item (box contents, counters
 * or an equipment row added by EarnEM), takes the gems locally and saves. ShopDaily and excStore
 * are shared by slot index, and a per-second coroutine counts down to the next refresh hour
 * computed in OnEnable.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using DarkTonic.MasterAudio;
using GameSecurity;
using SimpleJSON;

public class EquipmentShop : MonoBehaviour
{
    public UILabel m_UpdateTimeTxt;
    public GameObject m_UpdateUI;
    public GameObject m_UpdateBtn;

    public EarnEquipment m_BoxEM;
    public UILabel m_Gem;
    public UILabel m_NameAbyTxt;
    public UILabel m_SpGemTxt;
    public UILabel m_BtnTxt;
    public GameObject m_Btn;
    public GameObject m_BuyMask;

    /// <summary>
    /// Slot widgets; Init binds slot j-1 to the exchange entry whose remarks number is j, and the
    /// same index (_nowSPos) is used for ShopDaily and excStore.
    /// </summary>
    public EquipmentItem[] m_Item;
    /// <summary>
    /// Daily entries whose TrophyName starts with "DSH", indexed by slot; count and collected track
    /// purchases per slot.
    /// </summary>
    public static ElbeTix.DailyMission[] ShopDaily;
    /// <summary>
    /// Exchange entries whose remarks start with "sto", sorted by remarks so index i is read
    /// alongside ShopDaily[i].
    /// </summary>
    public static ElbeTix.ExchangeRate[] excStore;
    /// <summary>
    /// Suffix appended to an entry's readme to form both the DailyDone key and the localization key
    /// that holds a slot's purchase limit.
    /// </summary>
    public static string DailyDoneBuyLimit = "BuyLimit";
    /// <summary>
    /// Selected equipment data: indices 0-3 are columns 0-3 of the matching EquipmentForm row,
    /// index 4 is the quantity granted as a string.
    /// </summary>
    private string[] m_NowDate = new string[5];

    /// <summary>
    /// Hour offset read from localization key "DSTime" and added to 14 to get the refresh hour.
    /// </summary>
    private int m_DStime;

    private string _nowID = string.Empty;
    private string _nowName = string.Empty;
    private string _nowAby = string.Empty;
    private string _nowFrom = string.Empty;
    private string _nowRemarks = string.Empty;
    private string _nowReadme = string.Empty;
    /// <summary>
    /// Gem price of the selected entry; also shown in m_SpGemTxt, which OnClickBuy parses back.
    /// </summary>
    private safeDouble _nowBuy = 0;

    /// <summary>
    /// Index of the selected entry in ElbeTix.GameServer.ExchangeRate.
    /// </summary>
    private safeInt _nowMPos = 0;
    /// <summary>
    /// Slot index of the selected entry: its remarks number minus one.
    /// </summary>
    private safeInt _nowSPos = 0;

    /// <summary>
    /// Set at the end of Init so OnEnable runs Init only once.
    /// </summary>
    private bool Ebe;

    /// <summary>
    /// Server reply for a box purchase, read by OnCollect for the "wpInfo" list.
    /// </summary>
    private JSONClass _BoxContent;

    public void Init()
    {
        // 載入資料
        ShopDaily = ElbeTix.GameServer.Daily.Where(x => x.TrophyName[0] == 'D' 
            && x.TrophyName[1] == 'S' && x.TrophyName[2] == 'H').ToArray();

        // Only the first three characters are tested, so any remarks beginning with "sto" is taken
        // into excStore.
        excStore = ElbeTix.GameServer.ExchangeRate.Where(x => x.remarks[0] == 's'
            && x.remarks[1] == 't' && x.remarks[2] == 'o').ToArray();

        excStore = excStore.OrderBy(e => e.remarks).ToArray();
        // Slots below 6 get no stored count here; they are judged by collected instead. From slot
        // 6 on, the bought count is restored from DailyDone under readme + "BuyLimit".
        for (int i = 6; i < excStore.Length; i++) {
            ShopDaily[i].count = ElbeTix.GameServer.DailyDone[excStore[i].readme + DailyDoneBuyLimit].AsInt;
        }

        for (int i = 0; i < ElbeTix.GameServer.ExchangeRate.Length; i++)
        { 
            // Empty, "null", null and "D"-prefixed remarks mark entries that are not shop slots
            // and are skipped.
            if (ElbeTix.GameServer.ExchangeRate[i].remarks == string.Empty 
                || ElbeTix.GameServer.ExchangeRate[i].remarks == "null"
                || ElbeTix.GameServer.ExchangeRate[i].remarks == null
                || ElbeTix.GameServer.ExchangeRate[i].remarks[0].ToString() == "D")
            {
                continue;
            }
            // Strips "store" and "sale" and parses what remains, e.g. "store3" gives 3 and binds
            // the entry to m_Item[2]; the exchange index i is passed along.
            int j = int.Parse(ElbeTix.GameServer.ExchangeRate[i].remarks.Replace("store", string.Empty).Replace("sale", string.Empty));
            m_Item[j-1].SetMEShop(ElbeTix.GameServer.ExchangeRate[i].to, i, ElbeTix.GameServer.ExchangeRate[i].readme, false);
        }

        m_NameAbyTxt.text = TextLocalization.Language.text("EMtxt010");

        // Handlers are attached once here; every slot shares OnClickBuyInfo and tells itself apart
        // by its EquipmentItem component.
        UIEventListener.Get(m_Btn).onClick = OnClickBuy;
        UIEventListener.Get(m_UpdateBtn).onClick = OnClickReturn;
        for (int i = 0; i < m_Item.Length; i++)
        {
            UIEventListener.Get(m_Item[i].gameObject).onClick = OnClickBuyInfo;
        }
        Ebe = true;
    }

    /// <summary>
    /// Returns true when the slot can no longer be bought today. Slots 0-5 use the collected flag.
    /// From slot 6, a localization value for readme + "BuyLimit" that differs from the key is read
    /// as the limit, e.g. limit 3 with count 3 gives true; with no such value one purchase is the
    /// limit.
    /// </summary>
    private bool checkShopDailyBuy(int _index)
    {
        if (_index < 6)
            return ShopDaily[_index].collected;
        if (TextLocalization.Language.text(excStore[_index].readme + DailyDoneBuyLimit) != excStore[_index].readme + DailyDoneBuyLimit) {
            if (ShopDaily[_index].count >= int.Parse(TextLocalization.Language.text(excStore[_index].readme + DailyDoneBuyLimit)))
                return true;
            return false;
        }
        return ShopDaily[_index].count > 0;
    }

    /// <summary>
    /// Same limit rule as checkShopDailyBuy, returning the number: 1 for slots 0-5 or when no
    /// localization value exists, else the parsed value.
    /// </summary>
    private int checkShopDailyBuyLimit(int _index)
    {
        if (_index < 6)
            return 1;
        if (TextLocalization.Language.text(excStore[_index].readme + DailyDoneBuyLimit) != excStore[_index].readme + DailyDoneBuyLimit) {
            return int.Parse(TextLocalization.Language.text(excStore[_index].readme + DailyDoneBuyLimit));
        }
        return 1;
    }

    /// <summary>
    /// Builds the counter suffix for the buy button, e.g. count 2 and limit 5 give "( 2 / 5 )".
    /// Slots 0-5 and an unbought slot with limit 1 get an empty string.
    /// </summary>
    public string readmeBuyLimit(int _index)
    {
        if (_index < 6)
            return string.Empty;
        if (ShopDaily[_index].count == 0 && checkShopDailyBuyLimit(_index) == 1) {
            return string.Empty;
        }
        return string.Format("( {0} / {1} )", ShopDaily[_index].count, checkShopDailyBuyLimit(_index));
    }

    /// <summary>
    /// Drives the same handler a click on the first slot would, so a scripted walkthrough goes
    /// through the normal selection path.
    /// </summary>
    public void TeachSelectItem()
    {
        OnClickBuyInfo(m_Item[0].gameObject);
    }

    /// <summary>
    /// Calls the buy handler directly; it assumes a slot was selected first so that m_SpGemTxt and
    /// the _now* fields are filled.
    /// </summary>
    public void TeachBuyItem()
    {
        OnClickBuy(m_Btn);
    }

    private void OnClickBuyInfo(GameObject i_go)
    {
        MasterAudio.PlaySoundAndForget("Click");
        // m_EMNumber is used as the index into ExchangeRate; everything after reads that entry.
        _nowMPos = i_go.GetComponent<EquipmentItem>().m_EMNumber;

        _nowFrom = ElbeTix.GameServer.ExchangeRate[_nowMPos].from;
        _nowID = ElbeTix.GameServer.ExchangeRate[_nowMPos].to;
        _nowBuy = ElbeTix.GameServer.ExchangeRate[_nowMPos].pay;
        _nowRemarks = ElbeTix.GameServer.ExchangeRate[_nowMPos].remarks;
        _nowReadme = ElbeTix.GameServer.ExchangeRate[_nowMPos].readme;

        // Same parsing as Init, minus one, giving the slot index used for ShopDaily, excStore and
        // m_Item.
        _nowSPos = int.Parse(_nowRemarks.Replace("store", string.Empty).Replace("sale", string.Empty)) - 1;

        m_SpGemTxt.text = _nowBuy.ToString();
        // A sold-out slot gets a grey button with its collider off so it cannot be clicked;
        // otherwise the button shows the buy text plus any limit counter.
        if (checkShopDailyBuy(_nowSPos))
        {
            NguiUtil.SetColor(m_Btn.GetComponent<UISprite>(), Color.gray);
            m_Btn.GetComponent<BoxCollider>().enabled = false;
            m_BtnTxt.text = TextLocalization.Language.text("21119");
            NguiUtil.SetColor(m_BtnTxt, Color.gray);
        }
        else
        {
            NguiUtil.SetColor(m_Btn.GetComponent<UISprite>(), Color.white);
            m_Btn.GetComponent<BoxCollider>().enabled = true;
            m_BtnTxt.text = TextLocalization.Language.text("buy") + readmeBuyLimit(_nowSPos);
            NguiUtil.SetColor(m_BtnTxt, Color.white);
        }

        // Boxes and the two special items have no equipment row; their name and effect text come
        // from localization keys id and id + "Aby".
        if (_nowID == "SmallBox" || _nowID == "MiddleBox" || _nowID == "BigBox")
        {
            _nowName = TextLocalization.Language.text(_nowID);
            _nowAby = TextLocalization.Language.text(_nowID + "Aby"); 
        }
        else if (_nowID == "Peeling" || _nowID == "PetRandomUP")
        {
            _nowName = TextLocalization.Language.text(_nowID);
            _nowAby = TextLocalization.Language.text(_nowID + "Aby");
        }
        else
        {
            // Finds the equipment row whose column 1 equals the entry's id and copies it into
            // m_NowDate, which OnCollect and EarnEM later rely on.
            for (int i = 0; i < EquipmentForm.instance.m_EMData.GetLength(0); i++)
            {
                if (EquipmentForm.GetEMData(i, 1) == _nowID)
                {
                    m_NowDate[0] = EquipmentForm.GetEMData(i, 0);
                    m_NowDate[1] = EquipmentForm.GetEMData(i, 1);
                    m_NowDate[2] = EquipmentForm.GetEMData(i, 2);
                    m_NowDate[3] = EquipmentForm.GetEMData(i, 3);
                    // Quantity comes from the entry's receive field rather than the table.
                    m_NowDate[4] = ElbeTix.GameServer.ExchangeRate[i_go.GetComponent<EquipmentItem>().m_EMNumber].receive.ToString();
                    _nowName = TextLocalization.Language.text(m_NowDate[1].ToString());
                    // The first digit of column 0 picks the effect label and column 2 is appended
                    // with "%"; e.g. a leading 3 uses "cohtap126". Cases 7 and 8 reuse the labels
                    // of 1 and 2, and any other digit leaves _nowAby as it was.
                    switch (int.Parse(m_NowDate[0].Substring(0, 1)))
                    {
                        case 1:
                            _nowAby = TextLocalization.Language.text("cohtap032") + m_NowDate[2].ToString() + "%";
                            break;
                        case 2:
                            _nowAby = TextLocalization.Language.text("cohtap127") + m_NowDate[2].ToString() + "%";
                            break;
                        case 3:
                            _nowAby = TextLocalization.Language.text("cohtap126") + m_NowDate[2].ToString() + "%";
                            break;
                        case 4:
                            _nowAby = TextLocalization.Language.text("cohtap118") + m_NowDate[2].ToString() + "%";
                            break;
                        case 5:
                            _nowAby = TextLocalization.Language.text("cohtap123") + m_NowDate[2].ToString() + "%";
                            break;
                        case 6:
                            _nowAby = TextLocalization.Language.text("cohtap125") + m_NowDate[2].ToString() + "%";
                            break;
                        case 7:
                            _nowAby = TextLocalization.Language.text("cohtap032") + m_NowDate[2].ToString() + "%";
                            break;
                        case 8:
                            _nowAby = TextLocalization.Language.text("cohtap127") + m_NowDate[2].ToString() + "%";
                            break;
                    }
                    break;
                }
            }
        }
        m_NameAbyTxt.text = TextLocalization.Language.text("EMtxt011") + ": " + _nowName + "\n" + TextLocalization.Language.text("EMtxt012") + ": " + _nowAby;
    }

    private void OnClickBuy(GameObject i_go)
    {
        MasterAudio.PlaySoundAndForget("Click");
            
        // The price is parsed back from the label set by OnClickBuyInfo.
        if (PXSave.canAfford(new ItemCost(InGameCurrency.gem, double.Parse(m_SpGemTxt.text))))
        {
            Loading.WaitShow();
            // The loading overlay stays up until OnBuyisOK or OnCollect hides it. The price is
            // sent truncated to int.
            ElbeTix.GameServer.currencyExchangeTap(_nowFrom, _nowID, (int)(double)_nowBuy, _nowRemarks, _nowReadme, OnBuyisOK);
        }
        else {
            TextEffect.Notice(TextLocalization.Language.text("cannotAffordGem"));
        }
    }
    
    /// <summary>
    /// Server callback; a null err means the exchange succeeded.
    /// </summary>
    private void OnBuyisOK(string err, JSONClass message) {
        if(err == null) {
            MasterAudio.PlaySoundAndForget("Get");
            if (_nowID == "SmallBox" || _nowID == "MiddleBox" || _nowID == "BigBox") {
                // The reply is reparsed from its text and kept so OnCollect can read the box's
                // "wpInfo" list.
                _BoxContent = (JSONClass)JSON.Parse(message.ToString());
            }
			// Count is raised before OnCollect so checkShopDailyBuy sees the new purchase when it
			// sets the button.
			ShopDaily[_nowSPos].count += 1;
            // Slots 0-5 also claim their daily entry on the server before granting; the rest go
            // straight to OnCollect with a null error.
            if(_nowSPos < 6)
                ElbeTix.GameServer.dailyQuery(ShopDaily[_nowSPos].TrophyName, OnCollect);
            else
                OnCollect(null, null);
        } else {
			// On failure nothing is granted or paid; only the overlay is removed.
			TextEffect.Notice(TextLocalization.Language.text("EMtxt013"));
            Loading.Hide();
        }
    }

    /// <summary>
    /// Grants the purchase after the server steps. Gems are taken locally only here, so a failed
    /// exchange or claim costs nothing on this side.
    /// </summary>
    private void OnCollect(string err, string message) {
        Loading.Hide();
        if(err == null) {
            ShopDaily[_nowSPos].collected = true;
            TextEffect.Notice(TextLocalization.Language.text("earn")+"【"+TextLocalization.Language.text(_nowID)+"】");
            PXSave.pay(InGameCurrency.gem, _nowBuy);
            PxTapGameControl.instance.UIUpdateNOW();
            if (_nowID == "SmallBox" || _nowID == "MiddleBox" || _nowID == "BigBox")
            {
                // Each box result fills a slot of m_BoxEM; any result found in the equipment table
                // is added once through EarnEM with quantity "1".
                for (int i = 0; i < _BoxContent["wpInfo"].Count; i++) {
                    m_BoxEM.m_Item[i].SetMEShop((string)_BoxContent["wpInfo"][i]["toCur"], i, (string)_BoxContent["wpInfo"][i]["readme"], true);
                    for (int j = 0; j < EquipmentForm.instance.m_EMData.GetLength(0); j++) {
                        string _newEM = (string)_BoxContent["wpInfo"][i]["toCur"];
                        if (EquipmentForm.GetEMData(j, 1) == _newEM){
                            m_NowDate[0] = EquipmentForm.GetEMData(j, 0);
                            m_NowDate[1] = EquipmentForm.GetEMData(j, 1);
                            m_NowDate[2] = EquipmentForm.GetEMData(j, 2);
                            m_NowDate[3] = EquipmentForm.GetEMData(j, 3);
                            m_NowDate[4] = 1.ToString();
                            EarnEM();
                            break;
                        }
                    }
                }
                // Shows as many box slots as results were returned.
                m_BoxEM.SetBoxEM(_BoxContent["wpInfo"].Count);
            }
            else if (_nowID == "Peeling" || _nowID == "PetRandomUP")
            {
                if (_nowID == "Peeling")
                    PXSave.instance.Peeling = PXSave.instance.Peeling + 1;
                else
                    PxTapGameControl.instance.ShowPetUP(1);
            }
            else {
                // Uses m_NowDate filled by OnClickBuyInfo for this selection.
                EarnEM();
                // Three specific ids also start a story sequence, indexed 0 to 2.
                if(m_NowDate[1].Equals("WP701")) {
                    StoryControl.instance.TimelimitShopStory(0);
                } else if(m_NowDate[1].Equals("WP702")) {
                    StoryControl.instance.TimelimitShopStory(1);
                } else if(m_NowDate[1].Equals("WP703")) {
                    StoryControl.instance.TimelimitShopStory(2);
                }
                GFX _BFX = null;
                // Column 3 picks the effect: 0 or 1 uses "BuyItem", 2 uses "EMEranA", anything
                // else "EMEranS"; it plays at the bought slot's position.
                if (int.Parse(m_NowDate[3]) == 0 || int.Parse(m_NowDate[3]) == 1) {
                    _BFX = ObjectPool.instance.GetObj<GFX>("BuyItem");
                } else if (int.Parse(m_NowDate[3]) == 2) {
                    _BFX = ObjectPool.instance.GetObj<GFX>("EMEranA");
                } else {
                    _BFX = ObjectPool.instance.GetObj<GFX>("EMEranS");
                }
                _BFX.Setup(m_Item[_nowSPos].transform.position);
            }
            // Slots 0-5 allow one purchase a day, so their button is disabled outright; later
            // slots are re-checked against their limit.
            if (_nowSPos < 6 || checkShopDailyBuy(_nowSPos)) {
                NguiUtil.SetColor(m_Btn.GetComponent<UISprite>(), Color.gray);
                m_Btn.GetComponent<BoxCollider>().enabled = false;
                m_BtnTxt.text = TextLocalization.Language.text("21119");
                NguiUtil.SetColor(m_BtnTxt, Color.gray);
            }
            else {
                NguiUtil.SetColor(m_Btn.GetComponent<UISprite>(), Color.white);
                m_Btn.GetComponent<BoxCollider>().enabled = true;
                m_BtnTxt.text = TextLocalization.Language.text("buy") + readmeBuyLimit(_nowSPos);
                NguiUtil.SetColor(m_BtnTxt, Color.white);
            }
            m_Gem.text = PXSave.instance.gem.ToString("N0");
        }
        else {
            // A failed claim re-enables the button so the purchase can be tried again.
            TextEffect.Notice(TextLocalization.Language.text("EMtxt013"));
            NguiUtil.SetColor(m_Btn.GetComponent<UISprite>(), Color.white);
            m_Btn.GetComponent<BoxCollider>().enabled = true;
            m_BtnTxt.text = TextLocalization.Language.text("buy");
            NguiUtil.SetColor(m_BtnTxt, Color.white);
        }
        // These run on both outcomes, refreshing equipment effects and the field display, then
        // saving.
        EquipmentForm.SetEMAby();
        PxTapGameControl.instance.m_Clontrol.m_EquipmentField.SetValue();
        PXSave.save(true);
    }
    /// <summary>
    /// Saves before leaving, then loads the "loading" scene asynchronously.
    /// </summary>
    private void OnClickReturn(GameObject i_go)
    {
        PXSave.save(true);
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("loading");
    }

    /// <summary>
    /// Resets the view on each open: gem total, default text, empty price and a disabled button
    /// until a slot is chosen.
    /// </summary>
    private void OnEnable()
    {
        if (!Ebe)
            Init();
        m_Gem.text = PXSave.instance.gem.ToString("N0");
        m_NameAbyTxt.text = TextLocalization.Language.text("EMtxt010");
        m_SpGemTxt.text = string.Empty;
        NguiUtil.SetColor(m_Btn.GetComponent<UISprite>(), Color.gray);
        m_Btn.GetComponent<BoxCollider>().enabled = false;
        m_BtnTxt.text = TextLocalization.Language.text("buy");
        NguiUtil.SetColor(m_BtnTxt, Color.gray);

        // The "DSTime" value is used only when localization returns something other than the key;
        // a failed parse leaves m_DStime at 0.
        if (TextLocalization.Language.text("DSTime") != "DSTime")
        {
            int.TryParse(TextLocalization.Language.text("DSTime"), out m_DStime);
        }

        // With m_DStime 0 the refresh hour is 14.
        int _ServerUpdate = 14 + m_DStime ;
        // Past the refresh hour, the shop is stale if the login is over 23 hours old, began before
        // today's refresh hour, or fell on another day of the month. E.g. login 10:00, now 15:00
        // the same day: 10 < 14, so the refresh panel shows. Login 15:00, now 16:00: countdown to
        // tomorrow's refresh.
        if (int.Parse(ElbeTix.GameServer.ServerTime.ToString("HH")) >= _ServerUpdate)
        {
            // This check also covers logins whose day-of-month matches but are a month or more
            // apart, which the "dd" comparison below would miss.
            if (ElbeTix.GameServer.ServerTime.Subtract(ElbeTix.GameServer.loginTime).TotalHours > 23)
            {
                m_UpdateUI.SetActive(true);
                m_UpdateTimeTxt.text = TextLocalization.Language.text("EMtxt009");
            }
            else
            {
                if (int.Parse(ElbeTix.GameServer.loginTime.ToString("HH")) < _ServerUpdate || ElbeTix.GameServer.ServerTime.ToString("dd") != ElbeTix.GameServer.loginTime.ToString("dd"))
                {
                    m_UpdateUI.SetActive(true);
                    m_UpdateTimeTxt.text = TextLocalization.Language.text("EMtxt009");
                }
                else
                {
                    m_UpdateUI.SetActive(false);
                    m_UpdateTimeTxt.text = TextLocalization.Language.text("EMtxt005") + " 23:59:59";
                    StartCoroutine(ShopOverTime(_ServerUpdate));
                }
            }
        }
        else
        {
            // Before the refresh hour the current data is still valid, so only the countdown runs.
            m_UpdateUI.SetActive(false);
            m_UpdateTimeTxt.text = TextLocalization.Language.text("EMtxt005") + " 23:59:59";
            StartCoroutine(ShopOverTime(_ServerUpdate));
        }
    }

    /// <summary>
    /// The mask is shown when a box slot is achieved but not collected.
    /// </summary>
    private void OnDisable()
    {
        m_BuyMask.SetActive(CheckisBuy());
    }

    /// <summary>
    /// Counts down to the next refresh. Before the refresh hour the target is today at that hour,
    /// otherwise tomorrow, e.g. hour 14 at 13:30:00 shows "0:30:0". Fields are not zero-padded.
    /// </summary>
    private IEnumerator ShopOverTime (int i_ServerUpdate)
    {
        int _isHour = int.Parse(ElbeTix.GameServer.ServerTime.ToString("HH"));
        int _day;
        int _month;
        int _year;
        if (_isHour < i_ServerUpdate)
        {
            _day = ElbeTix.GameServer.ServerTime.Day;
            _month = ElbeTix.GameServer.ServerTime.Month;
            _year = ElbeTix.GameServer.ServerTime.Year;
        }
        else {
            DateTime _NewTime = ElbeTix.GameServer.ServerTime.AddDays(1);
            _day = _NewTime.Day;
            _month = _NewTime.Month;
            _year = _NewTime.Year;
        }
        // Builds a text such as "2024-5-7 14:00:00" from the parts and parses it with
        // Convert.ToDateTime, which follows the current culture's date rules.
        string _OverTime = string.Format(_year + "-" + _month + "-" + _day + " " + i_ServerUpdate + ":" + "00:00");
        DateTime _UpdateTime = Convert.ToDateTime(_OverTime);
        // The loop has no exit; it runs until Unity stops the coroutine, such as when this
        // GameObject is deactivated. OnEnable starts a new one on each open.
        while (true)
        {
            TimeSpan _TimeLeftT = _UpdateTime.Subtract(ElbeTix.GameServer.ServerTime);
            m_UpdateTimeTxt.text = TextLocalization.Language.text("EMtxt005") + " " + _TimeLeftT.Hours + ":" + _TimeLeftT.Minutes + ":" + _TimeLeftT.Seconds;
            // Once the target passes, the refresh panel is shown and its text replaces the
            // countdown on every later tick.
            if (_TimeLeftT.TotalMilliseconds <= 0)
            {
                m_UpdateUI.SetActive(true);
                m_UpdateTimeTxt.text = TextLocalization.Language.text("EMtxt009");
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Scans every exchange entry whose readme names a box, maps its remarks number minus one to a
    /// ShopDaily slot, and reports whether any such slot is achieved but not collected.
    /// </summary>
    public bool CheckisBuy()
    {
        for (int i = 0; i < ElbeTix.GameServer.ExchangeRate.Length; i++)
        {
            if (ElbeTix.GameServer.ExchangeRate[i].readme == "SmallBox" || ElbeTix.GameServer.ExchangeRate[i].readme == "MiddleBox" || ElbeTix.GameServer.ExchangeRate[i].readme == "BigBox")
            {
                int _remarksNum = int.Parse(ElbeTix.GameServer.ExchangeRate[i].remarks.Replace("store", string.Empty).Replace("sale", string.Empty)) - 1;
                if (ShopDaily[_remarksNum].achieved && !ShopDaily[_remarksNum].collected)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Adds the item in m_NowDate to the player's equipment. The first digit of column 0, minus
    /// one, picks one of eight tables, so digits outside 1-8 match no case. An owned item has
    /// quantity m_NowDate[4] added to column 4; a new one is written as a new row.
    /// </summary>
    private void EarnEM()
    {
        // Records the id as new at most once.
        if (!EquipmentForm.instance.m_NewEMItem.Contains(m_NowDate[1]))
            EquipmentForm.instance.m_NewEMItem.Add(m_NowDate[1]);
        int _type = int.Parse(m_NowDate[0].Substring(0, 1)) - 1;
        var _have = false;
        // Searches only the first GetEMQuantity(_type) rows, comparing column 1 with the id.
        for (int i = 0; i < EquipmentForm.GetEMQuantity(_type); i++)
        {
            if (EquipmentForm.GetEMHave(_type, i, 1) == m_NowDate[1])
            {
                _have = true;
                switch (_type)
                {
                    case 0:
                        // Column 4 holds the owned count as text, so it is parsed, summed and
                        // stored back as a string.
                        EquipmentForm.instance.m_1xxShiRei[i, 4] = (int.Parse(EquipmentForm.instance.m_1xxShiRei[i, 4]) + int.Parse(m_NowDate[4])).ToString();
                        break;
                    case 1:
                        EquipmentForm.instance.m_2xxShiRei[i, 4] = (int.Parse(EquipmentForm.instance.m_2xxShiRei[i, 4]) + int.Parse(m_NowDate[4])).ToString();
                        break;
                    case 2:
                        EquipmentForm.instance.m_3xxShiRei[i, 4] = (int.Parse(EquipmentForm.instance.m_3xxShiRei[i, 4]) + int.Parse(m_NowDate[4])).ToString();
                        break;
                    case 3:
                        EquipmentForm.instance.m_4xxShiRei[i, 4] = (int.Parse(EquipmentForm.instance.m_4xxShiRei[i, 4]) + int.Parse(m_NowDate[4])).ToString();
                        break;
                    case 4:
                        EquipmentForm.instance.m_5xxShiRei[i, 4] = (int.Parse(EquipmentForm.instance.m_5xxShiRei[i, 4]) + int.Parse(m_NowDate[4])).ToString();
                        break;
                    case 5:
                        EquipmentForm.instance.m_6xxShiRei[i, 4] = (int.Parse(EquipmentForm.instance.m_6xxShiRei[i, 4]) + int.Parse(m_NowDate[4])).ToString();
                        break;
                    case 6:
                        EquipmentForm.instance.m_7xxShiRei[i, 4] = (int.Parse(EquipmentForm.instance.m_7xxShiRei[i, 4]) + int.Parse(m_NowDate[4])).ToString();
                        break;
                    case 7:
                        EquipmentForm.instance.m_8xxShiRei[i, 4] = (int.Parse(EquipmentForm.instance.m_8xxShiRei[i, 4]) + int.Parse(m_NowDate[4])).ToString();
                        break;
                }
                break;
            }
        }
        // Not owned: all five columns are written at row GetEMQuantity(_type), and the type's
        // quantity is raised only after those writes.
        if (_have == false)
        {
            switch (_type)
            {
                case 0:
                    EquipmentForm.instance.m_1xxShiRei[EquipmentForm.GetEMQuantity(_type), 0] = m_NowDate[0];
                    EquipmentForm.instance.m_1xxShiRei[EquipmentForm.GetEMQuantity(_type), 1] = m_NowDate[1];
                    EquipmentForm.instance.m_1xxShiRei[EquipmentForm.GetEMQuantity(_type), 2] = m_NowDate[2];
                    EquipmentForm.instance.m_1xxShiRei[EquipmentForm.GetEMQuantity(_type), 3] = m_NowDate[3];
                    EquipmentForm.instance.m_1xxShiRei[EquipmentForm.GetEMQuantity(_type), 4] = m_NowDate[4];
                    break;
                case 1:
                    EquipmentForm.instance.m_2xxShiRei[EquipmentForm.GetEMQuantity(_type), 0] = m_NowDate[0];
                    EquipmentForm.instance.m_2xxShiRei[EquipmentForm.GetEMQuantity(_type), 1] = m_NowDate[1];
                    EquipmentForm.instance.m_2xxShiRei[EquipmentForm.GetEMQuantity(_type), 2] = m_NowDate[2];
                    EquipmentForm.instance.m_2xxShiRei[EquipmentForm.GetEMQuantity(_type), 3] = m_NowDate[3];
                    EquipmentForm.instance.m_2xxShiRei[EquipmentForm.GetEMQuantity(_type), 4] = m_NowDate[4];
                    break;
                case 2:
                    EquipmentForm.instance.m_3xxShiRei[EquipmentForm.GetEMQuantity(_type), 0] = m_NowDate[0];
                    EquipmentForm.instance.m_3xxShiRei[EquipmentForm.GetEMQuantity(_type), 1] = m_NowDate[1];
                    EquipmentForm.instance.m_3xxShiRei[EquipmentForm.GetEMQuantity(_type), 2] = m_NowDate[2];
                    EquipmentForm.instance.m_3xxShiRei[EquipmentForm.GetEMQuantity(_type), 3] = m_NowDate[3];
                    EquipmentForm.instance.m_3xxShiRei[EquipmentForm.GetEMQuantity(_type), 4] = m_NowDate[4];
                    break;
                case 3:
                    EquipmentForm.instance.m_4xxShiRei[EquipmentForm.GetEMQuantity(_type), 0] = m_NowDate[0];
                    EquipmentForm.instance.m_4xxShiRei[EquipmentForm.GetEMQuantity(_type), 1] = m_NowDate[1];
                    EquipmentForm.instance.m_4xxShiRei[EquipmentForm.GetEMQuantity(_type), 2] = m_NowDate[2];
                    EquipmentForm.instance.m_4xxShiRei[EquipmentForm.GetEMQuantity(_type), 3] = m_NowDate[3];
                    EquipmentForm.instance.m_4xxShiRei[EquipmentForm.GetEMQuantity(_type), 4] = m_NowDate[4];
                    break;
                case 4:
                    EquipmentForm.instance.m_5xxShiRei[EquipmentForm.GetEMQuantity(_type), 0] = m_NowDate[0];
                    EquipmentForm.instance.m_5xxShiRei[EquipmentForm.GetEMQuantity(_type), 1] = m_NowDate[1];
                    EquipmentForm.instance.m_5xxShiRei[EquipmentForm.GetEMQuantity(_type), 2] = m_NowDate[2];
                    EquipmentForm.instance.m_5xxShiRei[EquipmentForm.GetEMQuantity(_type), 3] = m_NowDate[3];
                    EquipmentForm.instance.m_5xxShiRei[EquipmentForm.GetEMQuantity(_type), 4] = m_NowDate[4];
                    break;
                case 5:
                    EquipmentForm.instance.m_6xxShiRei[EquipmentForm.GetEMQuantity(_type), 0] = m_NowDate[0];
                    EquipmentForm.instance.m_6xxShiRei[EquipmentForm.GetEMQuantity(_type), 1] = m_NowDate[1];
                    EquipmentForm.instance.m_6xxShiRei[EquipmentForm.GetEMQuantity(_type), 2] = m_NowDate[2];
                    EquipmentForm.instance.m_6xxShiRei[EquipmentForm.GetEMQuantity(_type), 3] = m_NowDate[3];
                    EquipmentForm.instance.m_6xxShiRei[EquipmentForm.GetEMQuantity(_type), 4] = m_NowDate[4];
                    break;
                case 6:
                    EquipmentForm.instance.m_7xxShiRei[EquipmentForm.GetEMQuantity(_type), 0] = m_NowDate[0];
                    EquipmentForm.instance.m_7xxShiRei[EquipmentForm.GetEMQuantity(_type), 1] = m_NowDate[1];
                    EquipmentForm.instance.m_7xxShiRei[EquipmentForm.GetEMQuantity(_type), 2] = m_NowDate[2];
                    EquipmentForm.instance.m_7xxShiRei[EquipmentForm.GetEMQuantity(_type), 3] = m_NowDate[3];
                    EquipmentForm.instance.m_7xxShiRei[EquipmentForm.GetEMQuantity(_type), 4] = m_NowDate[4];
                    break;
                case 7:
                    EquipmentForm.instance.m_8xxShiRei[EquipmentForm.GetEMQuantity(_type), 0] = m_NowDate[0];
                    EquipmentForm.instance.m_8xxShiRei[EquipmentForm.GetEMQuantity(_type), 1] = m_NowDate[1];
                    EquipmentForm.instance.m_8xxShiRei[EquipmentForm.GetEMQuantity(_type), 2] = m_NowDate[2];
                    EquipmentForm.instance.m_8xxShiRei[EquipmentForm.GetEMQuantity(_type), 3] = m_NowDate[3];
                    EquipmentForm.instance.m_8xxShiRei[EquipmentForm.GetEMQuantity(_type), 4] = m_NowDate[4];
                    break;
            }
            // Raising the count makes the new row part of the owned range searched next time.
            EquipmentForm.instance.m_EquipmentQuantity[_type] += 1;
        }
    }
}
