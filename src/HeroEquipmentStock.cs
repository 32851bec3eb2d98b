/*
 * Runs an equipment list panel. The player picks one of eight category pages and scrolls a grid of
 * item cells; selecting a cell fills a detail panel, and from there the item can be placed,
 * replaced or removed on the map. Cells are cloned from one template and only grow in number.
 * Every cell's click, drag, scroll and press comes back here, and drags and scrolls go on to the
 * scroll view. Placement state lives in HeroForm's parallel lists m_EMAxx, m_EMAxX and m_EMAxY,
 * its m_EMObj array and its m_EMCount and m_EMMaxCount counters, and the methods here keep these
 * in step. OnEditorClick enters edit mode, and OnApplayClick or OnCancelClick must follow to leave
 * it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using DarkTonic.MasterAudio;
using ElbeTix;

public class HeroEquipmentStock : MonoBehaviour
{
    /// <summary>
    /// Shows the bonus total for the whole current page. SetEMItem rewrites it each time the list
    /// is refilled.
    /// </summary>
    public UILabel m_AllAby;
    public UnityEngine.GameObject m_FBShareBtn;
    public UIScrollView m_ScrollView;
    /// <summary>
    /// Template cell. It is also element 0 of m_EqItems, and every clone copies its position and
    /// parent.
    /// </summary>
    public EquipmentItem m_EqItem;
    /// <summary>
    /// All cells in use, starting with the template. The array only grows, so its length is the
    /// largest item count of any page visited so far.
    /// </summary>
    private EquipmentItem[] m_EqItems;
    public EmInfo m_EmInfo;
    public UIGrid m_Grid;
    public UnityEngine.GameObject m_ListBtn;
    /// <summary>
    /// Category buttons, indexed by page ordinal. OnListClick reads indexes 0 to 7, so at least
    /// eight entries are needed. OnEqClick tells them apart by GameObject name, so the names must
    /// differ.
    /// </summary>
    public EmItemBtn[] m_EqBtn;
    public Transform m_ListT;
    public UILabel m_ListTxt;
    public UISprite m_ListArr;
    /// <summary>
    /// Starts as Em1xx, the enum's first value, and keeps its value between openings of the panel.
    /// </summary>
    private NowEmPage m_nowPage;
    /// <summary>
    /// While this is Move, OnListClick ignores input. A ListUIMove started in that state matches no
    /// branch and ends at once.
    /// </summary>
    public EmListState m_nowListState;
    /// <summary>
    /// Set by Init so that the handlers are wired and the list label is set only once.
    /// </summary>
    private bool m_isInit;
    struct ListTargetPoint
    {
        /// <summary>
        /// Local positions the list panel slides between. ListUIMove snaps to these exact values
        /// when its loop ends.
        /// </summary>
        public static Vector3 Open = new Vector3(0f, 181.6f, 0f);
        public static Vector3 Close = new Vector3(0f, 644.6f, 0f);
    }
    /// <summary>
    /// The ordinal is the category index passed to EquipmentForm.GetEMQuantity and GetEMHave, and
    /// it also indexes m_EqBtn.
    /// </summary>
    public enum NowEmPage
    {
        Em1xx,
        Em2xx,
        Em3xx,
        Em4xx,
        Em5xx,
        Em6xx,
        Em7xx,
        Em8xx
    }
    /// <summary>
    /// Close and Open are resting states. Move lasts only while the ListUIMove coroutine runs.
    /// </summary>
    public enum EmListState
    {
        Close,
        Move,
        Open
    }
    /// <summary>
    /// Widgets of the detail panel for the selected item. ResetEMitems blanks them and OnEmClick
    /// fills them.
    /// </summary>
    [Serializable]
    public struct EmInfo
    {
        public UISprite Icon;
        public UILabel NameTxt;
        public UILabel LvTxt;
        public UILabel AbyTxt;
        public UnityEngine.GameObject EditorBtn;
        public UnityEngine.GameObject DeleteBtn;
    }
    /// <summary>
    /// Pairs a category button with its badge. OnListClick shows the badge when that page has any
    /// item still listed in m_NewEMItem.
    /// </summary>
    [Serializable]
    public struct EmItemBtn
    {
        public UnityEngine.GameObject Btn;
        public UISprite NewMask;
    }
    /// <summary>
    /// Id of the selected item, from GetEMHave(page, index, 0). It serves as the sprite name and
    /// the prefab path suffix, and it is parsed to int for m_EMAxx, so it must be numeric for pages
    /// other than 3xx and 4xx.
    /// </summary>
    private string m_NowEMNumber;
    /// <summary>
    /// Gem price of one extra slot. OnEditorClick sets it, and it is read later by
    /// OnCheckAddItemAmount and BuyItemAmountBack.
    /// </summary>
    private int m_Amount;
    /// <summary>
    /// Preview object spawned by OnEditorClick. OnApplayClick either stores it in HeroForm.m_EMObj
    /// or destroys it, and OnCancelClick destroys it.
    /// </summary>
    private EquipmentMapEdit m_NowEMObj;
    /// <summary>
    /// Wires the template cell and the buttons. It runs only while m_nowPage still holds its first
    /// value, Em1xx, so the label text for that page is set here.
    /// </summary>
    private void Init()
    {
        for (int i = 0; i < this.m_EqBtn.Length; i++)
        {
            UIEventListener.Get(this.m_EqBtn[i].Btn).onClick = this.OnEqClick;
        }
        UIEventListener.Get(this.m_EqItem.gameObject).onClick = this.OnEmClick;
        UIEventListener.Get(this.m_EqItem.gameObject).onDrag = this.OnEmDrag;
        UIEventListener.Get(this.m_EqItem.gameObject).onScroll = this.OnEmScroll;
        UIEventListener.Get(this.m_EqItem.gameObject).onPress = this.OnEmPress;
        // The share button is optional, so it is wired only when assigned.
        if (m_FBShareBtn != null)
            UIEventListener.Get(this.m_FBShareBtn).onClick = this.OnFBShare;
        UIEventListener.Get(this.m_ListBtn).onClick = this.OnListClick;
        UIEventListener.Get(this.m_EmInfo.EditorBtn).onClick = this.OnEditorClick;
        UIEventListener.Get(this.m_EmInfo.DeleteBtn).onClick = this.OnDeleteClick;
        this.m_ListTxt.text = TextLocalization.Language.text("EMtxt034");
        this.m_isInit = true;
    }
    /// <summary>
    /// Shows the loading indicator, builds the cells for the current page and resets the list panel
    /// to closed with its arrow unflipped. The matching Loading.Hide comes from SetEMItem at the
    /// end of ResetEMitems.
    /// </summary>
    public void OpenUI()
    {
        Loading.WaitShow();
        if (!this.m_isInit)
        {
            this.Init();
        }
        this.ResetEMitems(this.m_nowPage);
        this.m_ListT.localPosition = ListTargetPoint.Close;
        this.m_ListArr.transform.localScale = new Vector3(1f, 1f, 1f);
        this.m_nowListState = EmListState.Close;
        base.gameObject.SetActive(true);
    }
    /// <summary>
    /// Clears the detail panel, grows the cell array to the page's item count when it is too short,
    /// then refills the cells through SetEMItem. For example, with 10 cells and a page needing 26,
    /// cells 0 to 9 are kept and 10 to 25 are cloned.
    /// </summary>
    private void ResetEMitems(NowEmPage i_nowEmPage)
    {
        this.m_EmInfo.Icon.spriteName = string.Empty;
        this.m_EmInfo.AbyTxt.text = string.Empty;
        this.m_EmInfo.LvTxt.text = "Lv.";
        this.m_EmInfo.NameTxt.text = string.Empty;
        this.m_EmInfo.EditorBtn.SetActive(false);
        this.m_EmInfo.DeleteBtn.SetActive(false);
        // On the first call the template is the only cell.
        if (this.m_EqItems == null)
        {
            this.m_EqItems = new EquipmentItem[1];
            this.m_EqItems[0] = this.m_EqItem;
        }
        // Growth only. When a page needs fewer cells, the extra ones stay and are hidden by
        // SetEMItem's CloseUI pass.
        if (this.m_EqItems.Length < EquipmentForm.GetEMQuantity((int)i_nowEmPage))
        {
            EquipmentItem[] tmpEqItems = null;
            bool tmpIsCreate = true;
            if (this.m_EqItems.Length > 0)
            {
                tmpEqItems = new EquipmentItem[m_EqItems.Length];
                // tmpEqItems refers to the old array so that its cells can be moved into the
                // larger one.
                tmpEqItems = this.m_EqItems;
                tmpIsCreate = false;
            }
            this.m_EqItems = new EquipmentItem[EquipmentForm.GetEMQuantity((int)i_nowEmPage)];
            if (tmpIsCreate)
            {
                this.m_EqItems[0] = this.m_EqItem;
                for (int i = 1; i < this.m_EqItems.Length; i++)
                {
                    this.m_EqItems[i] = (EquipmentItem)Instantiate(this.m_EqItem, this.m_EqItem.transform.position,
                                                                Quaternion.identity, this.m_EqItem.transform.parent);
                    UIEventListener.Get(this.m_EqItems[i].gameObject).onClick = this.OnEmClick;
                    UIEventListener.Get(this.m_EqItems[i].gameObject).onDrag = this.OnEmDrag;
                    UIEventListener.Get(this.m_EqItems[i].gameObject).onScroll = this.OnEmScroll;
                    UIEventListener.Get(this.m_EqItems[i].gameObject).onPress = this.OnEmPress;
                }
            }
            else
            {
                // Existing cells keep their slots, so their handlers and objects are reused.
                for (int i = 0; i < tmpEqItems.Length; i++)
                {
                    this.m_EqItems[i] = tmpEqItems[i];
                }
                // Only the missing tail is cloned. Each clone gets the same four handlers as the
                // template, so input on any cell reaches this class.
                for (int i = tmpEqItems.Length; i < this.m_EqItems.Length; i++)
                {
                    this.m_EqItems[i] = (EquipmentItem)Instantiate(this.m_EqItem, this.m_EqItem.transform.position,
                                                                Quaternion.identity, this.m_EqItem.transform.parent);
                    UIEventListener.Get(this.m_EqItems[i].gameObject).onClick = this.OnEmClick;
                    UIEventListener.Get(this.m_EqItems[i].gameObject).onDrag = this.OnEmDrag;
                    UIEventListener.Get(this.m_EqItems[i].gameObject).onScroll = this.OnEmScroll;
                    UIEventListener.Get(this.m_EqItems[i].gameObject).onPress = this.OnEmPress;
                }
            }
            // Selects the first cell only when the array grew, which fills the detail panel.
            // OnEmClick calls SetEMItem itself, so in this case SetEMItem runs twice.
            this.OnEmClick(this.m_EqItems[0].gameObject);
        }
        // Re-enables the grid that lays out the cells.
        this.m_Grid.enabled = true;
        this.SetEMItem();
    }
    /// <summary>
    /// Public wrapper that follows the same path as pressing the list button.
    /// </summary>
    public void TeachOpenList()
    {
        this.OnListClick(this.m_ListBtn);
    }
    /// <summary>
    /// Updates the "new" badge on each category button, then starts the slide animation.
    /// </summary>
    private void OnListClick(UnityEngine.GameObject go)
    {
        if (this.m_nowListState == EmListState.Move)
        {
            return;
        }
        // Loops over the eight pages. A badge turns on as soon as one item key, GetEMHave(i, j,
        // 1), is in m_NewEMItem, and the break keeps it on. A page with no items leaves its badge
        // as it was.
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < EquipmentForm.GetEMQuantity(i); j++)
            {
                if (EquipmentForm.instance.m_NewEMItem.Contains(EquipmentForm.GetEMHave(i, j, 1)))
                {
                    this.m_EqBtn[i].NewMask.SetActive(true);
                    break;
                }
                else
                {
                    this.m_EqBtn[i].NewMask.SetActive(false);
                }
            }
        }
        StartCoroutine(ListUIMove());
    }
    /// <summary>
    /// Coroutine that toggles the list between Close and Open. lerp grows by deltaTime*5 each step,
    /// so at 0.02 s per step it takes about 10 steps. The arrow's y scale runs from 1 through 0 to
    /// -1, which flips it. At lerp 0.5 the scale is 0.
    /// </summary>
    IEnumerator ListUIMove()
    {
        if (this.m_nowListState == EmListState.Close)
        {
            // Setting Move first blocks OnListClick until the slide finishes.
            this.m_nowListState = EmListState.Move;
            for (float lerp = 0f; lerp < 1f; lerp += Time.deltaTime * 5)
            {
                // Each step lerps from the current position rather than from a fixed start, so the
                // panel covers a large share early and slows as it nears the target.
                this.m_ListT.localPosition = Vector3.Lerp(this.m_ListT.localPosition, ListTargetPoint.Open, lerp);
                this.m_ListArr.transform.localScale = new Vector3(1f, 1 - Mathf.Min(1,lerp) * 2, 1f);
                yield return new WaitForFixedUpdate();
            }

            // Snaps to exact values because the loop stops before lerp reaches 1.
            this.m_ListT.localPosition = ListTargetPoint.Open;
            this.m_ListArr.transform.localScale = new Vector3(1f, -1f, 1f);
            this.m_nowListState = EmListState.Open;
        }
        else if (this.m_nowListState == EmListState.Open)
        {
            this.m_nowListState = EmListState.Move;
            for (float lerp = 0f; lerp < 1f; lerp += Time.deltaTime * 5)
            {
                this.m_ListT.localPosition = Vector3.Lerp(this.m_ListT.localPosition, ListTargetPoint.Close, lerp);
                this.m_ListArr.transform.localScale = new Vector3(1f, -1 + Mathf.Min(1, lerp) * 2, 1f);
                yield return new WaitForFixedUpdate();
            }

            this.m_ListT.localPosition = ListTargetPoint.Close;
            this.m_ListArr.transform.localScale = new Vector3(1f, 1f, 1f);
            this.m_nowListState = EmListState.Close;
        }
    }
    /// <summary>
    /// Forwards press, drag and scroll on a cell to the scroll view, so the list can be moved by
    /// grabbing any cell.
    /// </summary>
    private void OnEmPress(UnityEngine.GameObject go, bool state)
    {
        this.m_ScrollView.Press(state);
    }
    private void OnEmDrag(UnityEngine.GameObject go, Vector2 delta)
    {
        // Forwards only while this behaviour is active and a scroll view is assigned.
        if (m_ScrollView && NGUITools.GetActive(this))
        {
            m_ScrollView.Drag();
        }
    }
    private void OnEmScroll(UnityEngine.GameObject go, float delta)
    {
        if (m_ScrollView && NGUITools.GetActive(this))
        {
            m_ScrollView.Scroll(delta);
        }
    }
    /// <summary>
    /// Public wrapper that follows the same path as pressing the editor button for the selected
    /// item.
    /// </summary>
    public void TeachOpenEditorUI()
    {
        this.OnEditorClick(this.m_EmInfo.EditorBtn);
    }
    /// <summary>
    /// Enters edit mode for the selected item. Pages 3xx and 4xx only preview a background choice
    /// through ResetTree or ResetFence, with no slot check and no spawned object. Other pages first
    /// check for a free slot, then spawn the preview and position it. All pages that reach the end
    /// hide the HUD and pause skills.
    /// </summary>
    private void OnEditorClick(UnityEngine.GameObject go)
    {
        MasterAudio.PlaySoundAndForget("Click");
        if (this.m_nowPage == NowEmPage.Em3xx)
        {
            PxTapGameControl.instance.m_LevelSceneBG.m_NowBGT.ResetTree(this.m_NowEMNumber);
        }
        else if (this.m_nowPage == NowEmPage.Em4xx)
        {
            PxTapGameControl.instance.m_LevelSceneBG.m_NowBGT.ResetFence(this.m_NowEMNumber);
        }
        else
        {
            // All slots are used, so a slot purchase is offered instead and edit mode is not
            // entered.
            if (HeroForm.m_EMCount >= HeroForm.m_EMMaxCount)
            {
                m_Amount = 0;
                // The price is looked up under the key "BuyItemAmount" plus (slots bought + 1).
                // For example, EmItemAmount 2 looks up "BuyItemAmount3". A result equal to the key
                // itself is treated as having no entry for that tier.
                if (TextLocalization.Language.text("BuyItemAmount" + (GameServer.ItemList["EmItemAmount"].AsInt + 1)) != "BuyItemAmount" + (GameServer.ItemList["EmItemAmount"].AsInt + 1))
                {
                    // int.Parse throws if the localized entry is not a number.
                    m_Amount = int.Parse(TextLocalization.Language.text("BuyItemAmount" + (GameServer.ItemList["EmItemAmount"].AsInt + 1)));
                }
                else
                {
                    // With no price tier, the notice depends on whether the cap from
                    // BuyItemAmountMax has been reached.
                    if (HeroForm.m_EMMaxCount >= int.Parse(TextLocalization.Language.text("BuyItemAmountMax")))
                    {
                        TextEffect.Notice(TextLocalization.Language.text("EMtxt060"));
                    }
                    else
                    {
                        TextEffect.Notice(TextLocalization.Language.text("offline"));
                    }
                    return;
                }

                // A price was found, but past the cap no purchase is offered.
                if (HeroForm.m_EMMaxCount >= int.Parse(TextLocalization.Language.text("BuyItemAmountMax")))
                {
                    TextEffect.Notice(TextLocalization.Language.text("EMtxt060"));
                    return;
                }
                // The dialog shows the gem cost, and OnCheckAddItemAmount receives the player's
                // answer.
                ConfirmationWindow.Create(TextLocalization.Language.text("EMtxt041"), new ItemCost(InGameCurrency.gem,m_Amount), OnCheckAddItemAmount);
                return;
            }
            // Loads the prefab by item id. Resources.Load returns null when the path is missing,
            // and Instantiate then throws.
            this.m_NowEMObj = (EquipmentMapEdit)Instantiate(Resources.Load<EquipmentMapEdit>("Parfeb/Item/" + this.m_NowEMNumber), Vector3.one, Quaternion.identity);
            // Em7xx holds at most one of ids 701, 702 and 703. The loop keeps the last matching
            // index. The existing object is hidden so that the preview takes its place, and
            // OnCancelClick shows it again.
            if (this.m_nowPage == HeroEquipmentStock.NowEmPage.Em7xx)
            {
                int tmpIndex = -1;
                for (int i = 0; i < HeroForm.m_EMAxx.Count; i++)
                {
                    if (HeroForm.m_EMAxx[i].ToString() == "701")
                    {
                         tmpIndex = i;
                    }
                    else if (HeroForm.m_EMAxx[i].ToString() == "702")
                    {
                        tmpIndex = i;
                    }
                    else if (HeroForm.m_EMAxx[i].ToString() == "703")
                    {
                        tmpIndex = i;
                    }
                }

                if (tmpIndex >= 0)
                {
                    HeroForm.m_EMObj[tmpIndex].gameObject.SetActive(false);
                }
                // Picks a random point with x from -9.5 to 9.46 and y from -0.99 to 8.5. The
                // two-argument Vector3 sets z to 0.
                Vector3 tmpPos = new Vector3(
                                    UnityEngine.Random.Range(-9.5f, 9.46f),
                                    UnityEngine.Random.Range(-0.99f, 8.5f));
                // Rejection sampling: it retries until the point lies inside the SP polygon and
                // outside the SOL polygon. The loop never ends if no point in the rectangle meets
                // both tests.
                while (!MovePath.IsObjPosInSPPolygon(tmpPos) ||
                        MovePath.IsObjPosInSOLPolygon(tmpPos))
                {
                    tmpPos = new Vector3(
                                    UnityEngine.Random.Range(-9.5f, 9.46f),
                                    UnityEngine.Random.Range(-0.99f, 8.5f));
                }
                this.m_NowEMObj.transform.position = tmpPos;
            }
            else if (this.m_nowPage == HeroEquipmentStock.NowEmPage.Em8xx)
            {
                int tmpIndex = -1;
                for (int i = 0; i < HeroForm.m_EMAxx.Count; i++)
                {
                    if (HeroForm.m_EMAxx[i].ToString() == "801")
                    {
                        tmpIndex = i;
                    }
                    else if (HeroForm.m_EMAxx[i].ToString() == "802")
                    {
                        tmpIndex = i;
                    }
                    else if (HeroForm.m_EMAxx[i].ToString() == "803")
                    {
                        tmpIndex = i;
                    }
                }

                if (tmpIndex >= 0)
                {
                    HeroForm.m_EMObj[tmpIndex].GetComponent<GFXS>().SetClose();
                }
                this.m_NowEMObj.transform.position = Vector3.zero;
            }
            else
            {
                // Every other page spawns the preview at the fixed point (0, 5, 1).
                this.m_NowEMObj.transform.position = new Vector3(0f, 5f, 1);
            }
        }
        // Closes the pooled slide-attack effect and sets its maximum to 0 before edit mode starts.
        NewAttackSlideEffect newAttack2 = ObjectPool.instance.GetObj<NewAttackSlideEffect>("SlideAttack1");
        newAttack2.Close();
        PxTapGameControl.instance.m_NewAttackSlideEffectMax = 0;
        PxTapGameControl.instance.m_isEditEM = true;
        PxTapGameControl.instance.m_TouchPanel.SetActive(false);
        PxTapGameControl.instance.m_Clontrol.m_MapEditPanel.SetActive(true);
        PxTapGameControl.instance.m_Clontrol.m_TopUI.gameObject.SetActive(false);
        PxTapGameControl.instance.m_Clontrol.m_BotUI.gameObject.SetActive(false);
        // Passing false pauses each hero, friend and guild skill or buff. The apply and cancel
        // paths pass true to resume them.
        foreach (HeroSkill skill in PxTapGameControl.instance.m_Clontrol.m_HeroSkill)
        {
            skill.SkillOrBuffStop(false);
        }
        PxTapGameControl.instance.m_Clontrol.m_FriendSkill.SkillOrBuffStop(false);
        PxTapGameControl.instance.m_Clontrol.m_GuildSkill.SkillOrBuffStop(false);
    }
    /// <summary>
    /// Dialog callback where value is true on confirm. Gems are checked locally before the server
    /// request, and a declined dialog does nothing.
    /// </summary>
    private void OnCheckAddItemAmount(bool value)
    {
        if (value)
        {
            if (PXSave.canAfford(new ItemCost(InGameCurrency.gem, m_Amount)))
            {
                GameServer.itemQuery(new ItemQuery(ItemAction.buy, "EmItemAmount", 1), BuyItemAmountBack);
            }
            else
            {
                TextEffect.Notice(TextLocalization.Language.text("cannotAffordGem"));
            }
            
        }
    }

    /// <summary>
    /// Server reply to the slot purchase. A null err means success: the spend is reported, gems are
    /// deducted locally and m_EMObj grows by one slot.
    /// </summary>
    private void BuyItemAmountBack(string err, string message)
    {
        if (err == null)
        {
            GameServer.statsQuery(new StatsQuery(StatsAction.spend, "gem", m_Amount), PxTapGameControl.instance.NowUpdateUI);
            PXSave.pay(new ItemCost(InGameCurrency.gem, m_Amount));
            // tmpMapEdit holds the old array so that its objects can be copied across.
            EquipmentMapEdit[] tmpMapEdit = new EquipmentMapEdit[HeroForm.m_EMMaxCount];
            tmpMapEdit = HeroForm.m_EMObj;
            HeroForm.m_EMMaxCount++;
            // Example: with a max of 5, the new array has length 6, entries 0 to 4 are copied and
            // slot 5 is null. m_EMCount does not change, so the player presses the editor button
            // again to place the item.
            HeroForm.m_EMObj = new EquipmentMapEdit[HeroForm.m_EMMaxCount];
            for (int i = 0; i < tmpMapEdit.Length; i++)
            {
                HeroForm.m_EMObj[i] = tmpMapEdit[i];
            }
            // [QT] is replaced with the new maximum.
            TextEffect.Notice(TextLocalization.Language.text("EMtxt059").Replace("[QT]", HeroForm.m_EMMaxCount.ToString()));
        }
        else
        {
            TextEffect.Notice(TextLocalization.Language.text("EMtxt013"));
        }
    }

    /// <summary>
    /// Undoes OnEditorClick. Pages 3xx and 4xx restore the saved choice from HeroForm.m_EM3xx or
    /// m_EM4xx. Em7xx shows the hidden object again, and Em8xx reopens it at the origin. Other
    /// pages destroy the preview. The HUD and skills are then restored.
    /// </summary>
    public void OnCancelClick()
    {
        if (this.m_nowPage == NowEmPage.Em3xx)
        {
            PxTapGameControl.instance.m_LevelSceneBG.m_NowBGT.ResetTree(HeroForm.m_EM3xx);
        }
        else if (this.m_nowPage == NowEmPage.Em4xx)
        {
            PxTapGameControl.instance.m_LevelSceneBG.m_NowBGT.ResetFence(HeroForm.m_EM4xx);
        }
        else
        {
            if (this.m_nowPage == HeroEquipmentStock.NowEmPage.Em7xx)
            {
                int tmpIndex = -1;
                for (int i = 0; i < HeroForm.m_EMAxx.Count; i++)
                {
                    if (HeroForm.m_EMAxx[i].ToString() == "701")
                    {
                        tmpIndex = i;
                    }
                    else if (HeroForm.m_EMAxx[i].ToString() == "702")
                    {
                        tmpIndex = i;
                    }
                    else if (HeroForm.m_EMAxx[i].ToString() == "703")
                    {
                        tmpIndex = i;
                    }
                } 
                if (tmpIndex >= 0)
                {
                    HeroForm.m_EMObj[tmpIndex].gameObject.SetActive(true);
                }
            }
            else if (this.m_nowPage == HeroEquipmentStock.NowEmPage.Em8xx)
            {
                int tmpIndex = -1;
                for (int i = 0; i < HeroForm.m_EMAxx.Count; i++)
                {
                    if (HeroForm.m_EMAxx[i].ToString() == "801")
                    {
                        tmpIndex = i;
                    }
                    else if (HeroForm.m_EMAxx[i].ToString() == "802")
                    {
                        tmpIndex = i;
                    }
                    else if (HeroForm.m_EMAxx[i].ToString() == "803")
                    {
                        tmpIndex = i;
                    }
                } 
                if (tmpIndex >= 0)
                {
                    HeroForm.m_EMObj[tmpIndex].GetComponent<GFXS>().SetOpen(Vector3.zero);
                }
            }
            // Destroys the preview only on pages that spawned one in OnEditorClick.
            Destroy(this.m_NowEMObj.gameObject);
        }
        PxTapGameControl.instance.m_isEditEM = false;
        PxTapGameControl.instance.m_TouchPanel.SetActive(true);
        PxTapGameControl.instance.m_Clontrol.m_MapEditPanel.SetActive(false);
        PxTapGameControl.instance.m_Clontrol.m_TopUI.gameObject.SetActive(true);
        PxTapGameControl.instance.m_Clontrol.m_BotUI.gameObject.SetActive(true);
        foreach (HeroSkill skill in PxTapGameControl.instance.m_Clontrol.m_HeroSkill)
        {
            skill.SkillOrBuffStop(true);
        }
        PxTapGameControl.instance.m_Clontrol.m_FriendSkill.SkillOrBuffStop(true);
        PxTapGameControl.instance.m_Clontrol.m_GuildSkill.SkillOrBuffStop(true);
    }
    /// <summary>
    /// Removes the selected item's placement. Its index in m_EMAxx is removed from all three lists,
    /// and m_EMObj is shifted left over it. Example: [A,B,C,D] with count 4, deleting index 1,
    /// becomes [A,C,D,D] with count 3, and only the first m_EMCount entries count. IndexOf returns
    /// -1 when the item is not placed, which makes RemoveAt throw. OnEmClick shows this button only
    /// for placed items.
    /// </summary>
    private void OnDeleteClick(UnityEngine.GameObject go)
    {
        Loading.WaitShow();
        int tmpInt = HeroForm.m_EMAxx.IndexOf(int.Parse(this.m_NowEMNumber));
        HeroForm.m_EMAxx.RemoveAt(tmpInt);
        HeroForm.m_EMAxX.RemoveAt(tmpInt);
        HeroForm.m_EMAxY.RemoveAt(tmpInt);
        // The object is destroyed before the shift overwrites its slot.
        Destroy(HeroForm.m_EMObj[tmpInt].gameObject);
        for (int i = tmpInt; i < HeroForm.m_EMObj.Length - 1; i++)
        {
            HeroForm.m_EMObj[i] = HeroForm.m_EMObj[i + 1];
        }
        HeroForm.m_EMCount--;
        // Rebuilds the list so the cell's in-use state and the Delete button update. SetEMItem
        // hides the loading indicator.
        this.ResetEMitems(this.m_nowPage);
        Loading.Hide();
    }
    /// <summary>
    /// Commits the edit. Pages 3xx and 4xx store the chosen id. Em7xx and Em8xx replace the
    /// existing object from their group or keep it. Other pages append the preview at index
    /// m_EMCount, which needs m_EMCount below the length of m_EMObj, the condition OnEditorClick
    /// checks. The HUD and skills are then restored.
    /// </summary>
    public void OnApplayClick()
    {
        if (this.m_nowPage == NowEmPage.Em3xx)
        {
            HeroForm.m_EM3xx = this.m_NowEMNumber;
        }
        else if (this.m_nowPage == NowEmPage.Em4xx)
        {
            HeroForm.m_EM4xx = this.m_NowEMNumber;
        }
        else if (this.m_nowPage == HeroEquipmentStock.NowEmPage.Em7xx)
        {
            int tmpIndex = -1;
            for (int i = 0; i < HeroForm.m_EMAxx.Count; i++)
            {
                if (HeroForm.m_EMAxx[i].ToString() == "701")
                {
                    tmpIndex = i;
                }
                else if (HeroForm.m_EMAxx[i].ToString() == "702")
                {
                    tmpIndex = i;
                }
                else if (HeroForm.m_EMAxx[i].ToString() == "703")
                {
                    tmpIndex = i;
                }
            }

            if (tmpIndex >= 0)
            {
                // Choosing the item already placed throws the preview away and shows the original
                // again. The original keeps its old position and the preview's position is
                // dropped.
                if (HeroForm.m_EMAxx[tmpIndex].ToString() == this.m_NowEMNumber)
                {
                    Destroy(this.m_NowEMObj.gameObject);
                    HeroForm.m_EMObj[tmpIndex].gameObject.SetActive(true);
                }
                else
                {
                    // Otherwise the old entry is removed and the array shifted, as in
                    // OnDeleteClick, and then the preview is appended. The count falls by one and
                    // rises by one, so it does not change.
                    HeroForm.m_EMAxx.RemoveAt(tmpIndex);
                    HeroForm.m_EMAxX.RemoveAt(tmpIndex);
                    HeroForm.m_EMAxY.RemoveAt(tmpIndex);
                    Destroy(HeroForm.m_EMObj[tmpIndex].gameObject);

                    for (int i = tmpIndex; i < HeroForm.m_EMObj.Length - 1; i++)
                    {
                        HeroForm.m_EMObj[i] = HeroForm.m_EMObj[i + 1];
                    }
                    HeroForm.m_EMCount--;

                    HeroForm.m_EMObj[HeroForm.m_EMCount] = this.m_NowEMObj;
                    HeroForm.m_EMAxx.Add(int.Parse(this.m_NowEMNumber));
                    HeroForm.m_EMAxX.Add(this.m_NowEMObj.transform.position.x);
                    HeroForm.m_EMAxY.Add(this.m_NowEMObj.transform.position.y);
                    HeroForm.m_EMCount++;
                }
            }
            else
            {
                // Nothing from this group is placed yet, so the preview takes the next free slot.
                HeroForm.m_EMObj[HeroForm.m_EMCount] = this.m_NowEMObj;
                HeroForm.m_EMAxx.Add(int.Parse(this.m_NowEMNumber));
                HeroForm.m_EMAxX.Add(this.m_NowEMObj.transform.position.x);
                HeroForm.m_EMAxY.Add(this.m_NowEMObj.transform.position.y);
                HeroForm.m_EMCount++;
            }

        }
        else if (this.m_nowPage == HeroEquipmentStock.NowEmPage.Em8xx)
        {
            int tmpIndex = -1;
            for (int i = 0; i < HeroForm.m_EMAxx.Count; i++)
            {
                if (HeroForm.m_EMAxx[i].ToString() == "801")
                {
                    tmpIndex = i;
                }
                else if (HeroForm.m_EMAxx[i].ToString() == "802")
                {
                    tmpIndex = i;
                }
                else if (HeroForm.m_EMAxx[i].ToString() == "803")
                {
                    tmpIndex = i;
                }
            }

            if (tmpIndex >= 0)
            {
                // Same rule as Em7xx, except that the original is reopened through GFXS.SetOpen.
                if (HeroForm.m_EMAxx[tmpIndex].ToString() == this.m_NowEMNumber)
                {
                    Destroy(this.m_NowEMObj.gameObject);
                    HeroForm.m_EMObj[tmpIndex].GetComponent<GFXS>().SetOpen(Vector3.zero);
                }
                else
                {
                    HeroForm.m_EMAxx.RemoveAt(tmpIndex);
                    HeroForm.m_EMAxX.RemoveAt(tmpIndex);
                    HeroForm.m_EMAxY.RemoveAt(tmpIndex);
                    Destroy(HeroForm.m_EMObj[tmpIndex].gameObject);

                    for (int i = tmpIndex; i < HeroForm.m_EMObj.Length - 1; i++)
                    {
                        HeroForm.m_EMObj[i] = HeroForm.m_EMObj[i + 1];
                    }
                    HeroForm.m_EMCount--;

                    HeroForm.m_EMObj[HeroForm.m_EMCount] = this.m_NowEMObj;
                    HeroForm.m_EMAxx.Add(int.Parse(this.m_NowEMNumber));
                    HeroForm.m_EMAxX.Add(this.m_NowEMObj.transform.position.x);
                    HeroForm.m_EMAxY.Add(this.m_NowEMObj.transform.position.y);
                    HeroForm.m_EMCount++;
                }
            }
            else
            {
                HeroForm.m_EMObj[HeroForm.m_EMCount] = this.m_NowEMObj;
                HeroForm.m_EMAxx.Add(int.Parse(this.m_NowEMNumber));
                HeroForm.m_EMAxX.Add(this.m_NowEMObj.transform.position.x);
                HeroForm.m_EMAxY.Add(this.m_NowEMObj.transform.position.y);
                HeroForm.m_EMCount++;
            }
        }
        else
        {
            HeroForm.m_EMObj[HeroForm.m_EMCount] = this.m_NowEMObj;
            HeroForm.m_EMAxx.Add(int.Parse(this.m_NowEMNumber));
            HeroForm.m_EMAxX.Add(this.m_NowEMObj.transform.position.x);
            HeroForm.m_EMAxY.Add(this.m_NowEMObj.transform.position.y);
            HeroForm.m_EMCount++;
        }
        // Updates each stored coordinate to its object's current position. RemoveAt followed by
        // Insert replaces the element in place, so the list order stays aligned with m_EMObj.
        for (int i = 0; i < HeroForm.m_EMCount; i++)
        {
            if ((float)HeroForm.m_EMAxX[i] != HeroForm.m_EMObj[i].transform.position.x)
            {
                HeroForm.m_EMAxX.RemoveAt(i);
                HeroForm.m_EMAxX.Insert(i, HeroForm.m_EMObj[i].transform.position.x);
            }
            if ((float)HeroForm.m_EMAxY[i] != HeroForm.m_EMObj[i].transform.position.y)
            {
                HeroForm.m_EMAxY.RemoveAt(i);
                HeroForm.m_EMAxY.Insert(i, HeroForm.m_EMObj[i].transform.position.y);
            }
        }
        // Rebuilds the cells so the in-use marks and the page total reflect the commit.
        this.ResetEMitems(this.m_nowPage);

        PxTapGameControl.instance.m_isEditEM = false;
        PxTapGameControl.instance.m_TouchPanel.SetActive(true);
        PxTapGameControl.instance.m_Clontrol.m_MapEditPanel.SetActive(false);
        PxTapGameControl.instance.m_Clontrol.m_TopUI.gameObject.SetActive(true);
        PxTapGameControl.instance.m_Clontrol.m_BotUI.gameObject.SetActive(true);
        foreach (HeroSkill skill in PxTapGameControl.instance.m_Clontrol.m_HeroSkill)
        {
            skill.SkillOrBuffStop(true);
        }
        PxTapGameControl.instance.m_Clontrol.m_FriendSkill.SkillOrBuffStop(true);
        PxTapGameControl.instance.m_Clontrol.m_GuildSkill.SkillOrBuffStop(true);
        // The notice fills [EM] with the item's localized name under the key "WP" plus the id, and
        // fills [QT] with count/max, for example "3/5".
        TextEffect.Notice(TextLocalization.Language.text("EMtxt058").Replace("[EM]", TextLocalization.Language.text("WP" + m_NowEMNumber))
                                                                    .Replace("[QT]", HeroForm.m_EMCount + "/" + HeroForm.m_EMMaxCount));
    }
    /// <summary>
    /// Public wrapper that selects the template cell, which is the page's first item.
    /// </summary>
    public void TeachEmClick()
    {
        this.OnEmClick(this.m_EqItem.gameObject);
    }
    /// <summary>
    /// Selects a cell. It clears the cell's "new" badge and removes its key from m_NewEMItem, then
    /// fills the detail panel. The editor button is always shown, but Delete is shown only when the
    /// id is in m_EMAxx.
    /// </summary>
    private void OnEmClick(UnityEngine.GameObject i_go)
    {
        MasterAudio.PlaySoundAndForget("Click");
        if (i_go.GetComponent<EquipmentItem>().m_NewMask.activeInHierarchy)
        {
            i_go.GetComponent<EquipmentItem>().m_NewMask.SetActive(false);
            EquipmentForm.instance.m_NewEMItem.Remove(EquipmentForm.GetEMHave((int)this.m_nowPage, (int)i_go.GetComponent<EquipmentItem>().m_EMNumber, 1));
        }
        int tmpInt = (int)i_go.GetComponent<EquipmentItem>().m_EMNumber;
        this.m_NowEMNumber = EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 0);
        this.m_EmInfo.Icon.spriteName = this.m_NowEMNumber;
        this.m_EmInfo.NameTxt.text = TextLocalization.Language.text(EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 1));
        this.m_EmInfo.AbyTxt.text = i_go.GetComponent<EquipmentItem>().SetAby((int)this.m_nowPage);
        this.m_EmInfo.EditorBtn.SetActive(true);
        // The id is parsed to int, so this requires numeric ids. For 3xx and 4xx it tests m_EMAxx
        // like any other page.
        this.m_EmInfo.DeleteBtn.SetActive(HeroForm.m_EMAxx.Contains(int.Parse(EquipmentForm.GetEMHave((int)this.m_nowPage, (int)i_go.GetComponent<EquipmentItem>().m_EMNumber, 0))));

        // The level text is the base level from GetEMHave(..., 4), plus bonus points from
        // m_EMPoints at a page offset plus the cell index. For example, Em2xx item 3 reads
        // m_EMPoints[29] and shows "Lv.X(+P)" when that value is above 0, otherwise "Lv.X".
        switch (m_nowPage)
        {
            case NowEmPage.Em1xx:
                this.m_EmInfo.LvTxt.text = (int)EquipmentForm.instance.m_EMPoints[tmpInt] > 0 ? "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4) + "(+" + EquipmentForm.instance.m_EMPoints[tmpInt] + ")" : "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4);
                break;
            case NowEmPage.Em2xx:
                this.m_EmInfo.LvTxt.text = (int)EquipmentForm.instance.m_EMPoints[tmpInt + 26] > 0 ? "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4) + "(+" + EquipmentForm.instance.m_EMPoints[tmpInt + 26] + ")" : "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4);
                break;
            case NowEmPage.Em3xx:
                this.m_EmInfo.LvTxt.text = (int)EquipmentForm.instance.m_EMPoints[tmpInt + 34] > 0 ? "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4) + "(+" + EquipmentForm.instance.m_EMPoints[tmpInt + 34] + ")" : "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4);
                break;
            case NowEmPage.Em4xx:
                this.m_EmInfo.LvTxt.text = (int)EquipmentForm.instance.m_EMPoints[tmpInt + 43] > 0 ? "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4) + "(+" + EquipmentForm.instance.m_EMPoints[tmpInt + 43] + ")" : "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4);
                break;
            case NowEmPage.Em5xx:
                this.m_EmInfo.LvTxt.text = (int)EquipmentForm.instance.m_EMPoints[tmpInt + 50] > 0 ? "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4) + "(+" + EquipmentForm.instance.m_EMPoints[tmpInt + 50] + ")" : "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4);
                break;
            case NowEmPage.Em6xx:
                this.m_EmInfo.LvTxt.text = (int)EquipmentForm.instance.m_EMPoints[tmpInt + 54] > 0 ? "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4) + "(+" + EquipmentForm.instance.m_EMPoints[tmpInt + 54] + ")" : "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4);
                break;
            case NowEmPage.Em7xx:
                this.m_EmInfo.LvTxt.text = (int)EquipmentForm.instance.m_EMPoints[tmpInt + 63] > 0 ? "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4) + "(+" + EquipmentForm.instance.m_EMPoints[tmpInt + 63] + ")" : "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4);
                break;
            case NowEmPage.Em8xx:
                this.m_EmInfo.LvTxt.text = (int)EquipmentForm.instance.m_EMPoints[tmpInt + 66] > 0 ? "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4) + "(+" + EquipmentForm.instance.m_EMPoints[tmpInt + 66] + ")" : "Lv." + EquipmentForm.GetEMHave((int)this.m_nowPage, tmpInt, 4);
                break;
        }
        // Refills every cell so that the selection and badge changes show.
        this.SetEMItem();
    }
    /// <summary>
    /// Opens the first category whose badge is showing. If no badge shows, nothing happens.
    /// </summary>
    public void TeachListBtnClick()
    {
        for (int i = 0; i < this.m_EqBtn.Length; i++)
        {
            if (this.m_EqBtn[i].NewMask.gameObject.activeInHierarchy)
            {
                OnEqClick(this.m_EqBtn[i].Btn);
                break;
            }
        }
    }
    /// <summary>
    /// Handles a category button. It always starts ListUIMove, so the list slides away even when
    /// the page does not change. The page is found by comparing names in order, and any name that
    /// does not match the first seven buttons selects Em8xx.
    /// </summary>
    private void OnEqClick(UnityEngine.GameObject i_go)
    {
        MasterAudio.PlaySoundAndForget("Click");

        Loading.WaitShow();
        StartCoroutine(ListUIMove());
        if (i_go.name == this.m_EqBtn[0].Btn.name)
        {
            // The same page is picked again, so the loading indicator opened above is hidden and
            // nothing is rebuilt.
            if (this.m_nowPage == NowEmPage.Em1xx)
            {
                Loading.Hide();
                return;
            }
            this.m_nowPage = NowEmPage.Em1xx;
            this.m_ListTxt.text = TextLocalization.Language.text("EMtxt034");
        }
        else if (i_go.name == this.m_EqBtn[1].Btn.name)
        {
            if (this.m_nowPage == NowEmPage.Em2xx)
            {
                Loading.Hide();
                return;
            }
            this.m_nowPage = NowEmPage.Em2xx;
            this.m_ListTxt.text = TextLocalization.Language.text("EMtxt035");
        }
        else if (i_go.name == this.m_EqBtn[2].Btn.name)
        {
            if (this.m_nowPage == NowEmPage.Em3xx)
            {
                Loading.Hide();
                return;
            }
            this.m_nowPage = NowEmPage.Em3xx;
            this.m_ListTxt.text = TextLocalization.Language.text("EMtxt036");
        }
        else if (i_go.name == this.m_EqBtn[3].Btn.name)
        {
            if (this.m_nowPage == NowEmPage.Em4xx)
            {
                Loading.Hide();
                return;
            }
            this.m_nowPage = NowEmPage.Em4xx;
            this.m_ListTxt.text = TextLocalization.Language.text("EMtxt037");
        }
        else if (i_go.name == this.m_EqBtn[4].Btn.name)
        {
            if (this.m_nowPage == NowEmPage.Em5xx)
            {
                Loading.Hide();
                return;
            }
            this.m_nowPage = NowEmPage.Em5xx;
            this.m_ListTxt.text = TextLocalization.Language.text("EMtxt038");
        }
        else if (i_go.name == this.m_EqBtn[5].Btn.name)
        {
            if (this.m_nowPage == NowEmPage.Em6xx)
            {
                Loading.Hide();
                return;
            }
            this.m_nowPage = NowEmPage.Em6xx;
            this.m_ListTxt.text = TextLocalization.Language.text("EMtxt039");
        }
        else if (i_go.name == this.m_EqBtn[6].Btn.name)
        {
            if (this.m_nowPage == NowEmPage.Em7xx)
            {
                Loading.Hide();
                return;
            }
            this.m_nowPage = NowEmPage.Em7xx;
            this.m_ListTxt.text = TextLocalization.Language.text("EMtxt062");
        }
        else
        {
            if (this.m_nowPage == NowEmPage.Em8xx)
            {
                Loading.Hide();
                return;
            }
            this.m_nowPage = NowEmPage.Em8xx;
            this.m_ListTxt.text = TextLocalization.Language.text("EMtxt063");
        }
        // Scrolls back to the top before the new page's cells are filled.
        this.m_ScrollView.ResetPosition();
        this.ResetEMitems(this.m_nowPage);
    }
    /// <summary>
    /// Hides every cell, then fills the first GetEMQuantity cells for the current page. This needs
    /// m_EqItems to be at least that long, which ResetEMitems ensures. The third SetEMList argument
    /// marks an item as in use. On 3xx and 4xx it means the item equals the single stored choice,
    /// and on other pages that its id is in m_EMAxx. It ends with Loading.Hide, which pairs with
    /// the WaitShow calls in OpenUI, OnEqClick and OnDeleteClick.
    /// </summary>
    public void SetEMItem()
    {
        if (this.m_EqItems != null)
        {
            for (int i = 0; i < this.m_EqItems.Length; i++)
            {
                this.m_EqItems[i].CloseUI();
            }
        }

        if (this.m_nowPage == NowEmPage.Em1xx)
        {
            if (this.m_EqItems != null)
            {
                for (int i = 0; i < EquipmentForm.GetEMQuantity((int)this.m_nowPage); i++)
                {
                    this.m_EqItems[i].SetEMList((int)this.m_nowPage, i, HeroForm.m_EMAxx.Contains(int.Parse(EquipmentForm.GetEMHave((int)this.m_nowPage, i, 0))));
                }
            }
            // The first page shows the all-damage total with a plus sign.
            this.m_AllAby.text = TextLocalization.Language.text("cohtap032") + "+" + EquipmentForm.GetAllDamage() + "%";
        }
        else if (this.m_nowPage == NowEmPage.Em2xx)
        {
            if (this.m_EqItems != null)
            {
                for (int i = 0; i < EquipmentForm.GetEMQuantity((int)this.m_nowPage); i++)
                {
                    this.m_EqItems[i].SetEMList((int)this.m_nowPage, i, HeroForm.m_EMAxx.Contains(int.Parse(EquipmentForm.GetEMHave((int)this.m_nowPage, i, 0))));
                }
            }
            this.m_AllAby.text = TextLocalization.Language.text("cohtap127") + EquipmentForm.GetCrityDamage() + "%";
        }
        else if (this.m_nowPage == NowEmPage.Em3xx)
        {
            if (this.m_EqItems != null)
            {
                for (int i = 0; i < EquipmentForm.GetEMQuantity((int)this.m_nowPage); i++)
                {
                    // 3xx compares ids as strings against HeroForm.m_EM3xx, with no int parse.
                    this.m_EqItems[i].SetEMList((int)this.m_nowPage, i, EquipmentForm.GetEMHave((int)this.m_nowPage, i, 0) == HeroForm.m_EM3xx);
                }
            }
            this.m_AllAby.text = TextLocalization.Language.text("cohtap126") + EquipmentForm.GetAddCoin() + "%";
        }
        else if (this.m_nowPage == NowEmPage.Em4xx)
        {
            if (this.m_EqItems != null)
            {
                for (int i = 0; i < EquipmentForm.GetEMQuantity((int)this.m_nowPage); i++)
                {
                    // 4xx does the same against HeroForm.m_EM4xx.
                    this.m_EqItems[i].SetEMList((int)this.m_nowPage, i, EquipmentForm.GetEMHave((int)this.m_nowPage, i, 0) == HeroForm.m_EM4xx);
                }
            }
            this.m_AllAby.text = TextLocalization.Language.text("cohtap118") + EquipmentForm.GetMoneyCoin() + "%";
        }
        else if (this.m_nowPage == NowEmPage.Em5xx)
        {
            if (this.m_EqItems != null)
            {
                for (int i = 0; i < EquipmentForm.GetEMQuantity((int)this.m_nowPage); i++)
                {
                    this.m_EqItems[i].SetEMList((int)this.m_nowPage, i, HeroForm.m_EMAxx.Contains(int.Parse(EquipmentForm.GetEMHave((int)this.m_nowPage, i, 0))));
                }
            }
            this.m_AllAby.text = TextLocalization.Language.text("cohtap123") + EquipmentForm.GetCrity() + "%";
        }
        else if (this.m_nowPage == NowEmPage.Em6xx)
        {
            if (this.m_EqItems != null)
            {
                for (int i = 0; i < EquipmentForm.GetEMQuantity((int)this.m_nowPage); i++)
                {

                    this.m_EqItems[i].SetEMList((int)this.m_nowPage, i, HeroForm.m_EMAxx.Contains(int.Parse(EquipmentForm.GetEMHave((int)this.m_nowPage, i, 0))));
                }
            }
            this.m_AllAby.text = TextLocalization.Language.text("cohtap125") + EquipmentForm.GetTouchDamage() + "%";
        }
        else if (this.m_nowPage == NowEmPage.Em7xx)
        {
            if (this.m_EqItems != null)
            {
                for (int i = 0; i < EquipmentForm.GetEMQuantity((int)this.m_nowPage); i++)
                {
                    this.m_EqItems[i].SetEMList((int)this.m_nowPage, i, HeroForm.m_EMAxx.Contains(int.Parse(EquipmentForm.GetEMHave((int)this.m_nowPage, i, 0))));
                }
            }
            // Em7xx shows the same total as Em1xx.
            this.m_AllAby.text = TextLocalization.Language.text("cohtap032") + "+" + EquipmentForm.GetAllDamage() + "%";
        }
        else if (this.m_nowPage == NowEmPage.Em8xx)
        {
            if (this.m_EqItems != null)
            {
                for (int i = 0; i < EquipmentForm.GetEMQuantity((int)this.m_nowPage); i++)
                {
                    this.m_EqItems[i].SetEMList((int)this.m_nowPage, i, HeroForm.m_EMAxx.Contains(int.Parse(EquipmentForm.GetEMHave((int)this.m_nowPage, i, 0))));
                }
            }
            // Em8xx shows the same total as Em2xx.
            this.m_AllAby.text = TextLocalization.Language.text("cohtap127") + EquipmentForm.GetCrityDamage() + "%";
        }
        Loading.Hide();
    }
    /// <summary>
    /// Builds a comma-separated summary of three counts from playerStats, each with a localized
    /// label. It passes the summary as the description of the share call, with a localized title
    /// and caption.
    /// </summary>
    private void OnFBShare(UnityEngine.GameObject i_go)
    {
        MasterAudio.PlaySoundAndForget("Click");

        StringBuilder sbulider = new StringBuilder();
        sbulider.Append(TextLocalization.Language.text("EMtxt002") + ":" + GameServer.playerStats["NormalWP"].AsInt);
        sbulider.Append(",");
        sbulider.Append(TextLocalization.Language.text("EMtxt003") + ":" + GameServer.playerStats["RareWP"].AsInt);
        sbulider.Append(",");
        sbulider.Append(TextLocalization.Language.text("EMtxt004") + ":" + GameServer.playerStats["LegendWP"].AsInt);
        GameServer.shareToFB("http://www.studio.example/Qrcode/ShepherdSaga3.php",
            TextLocalization.Language.text("shareTitle"),
            TextLocalization.Language.text("shareCaption"),
            sbulider.ToString(),
            "http://www.studio.example/ShepherdSaga3/LOLGA5_128x128.png");
    }

    /// <summary>
    /// Maps a level to a sprite name. Levels 0 and 1 give the first name and 2 gives the second.
    /// Any other value, negative ones included, gives the third.
    /// </summary>
    public string SetFrom(int i_EMlevel)
    {
        if (i_EMlevel == 0 || i_EMlevel == 1)
        {
            return "PICCmn53";
        }
        else if (i_EMlevel == 2)
        {
            return "PICCmn52";
        }
        else
        {
            return "PICCmn51";
        }
    }
}
