/*
 * Drives one row of an artifact list in an NGUI screen. It shows an artifact's name, icon, level
 * and two effect texts, prices the next level, enables or greys the upgrade button, and writes the
 * artifact's effect value into shared fields on ArtifactForm. Two indexes select the data:
 * m_ItemNumber picks a row of the owned list read through GetAFHave, and m_AFNumber picks a row of
 * the artifact table read through GetAFData. SetInfor fills and shows the row. A click runs
 * OnLevelUP, which sends a server buy request; its reply goes to ItemAFLvUp, which pays, stores
 * the new level and calls SetLevelUP to redraw.
 */
using UnityEngine;

/// <summary>
/// Every value shown is re-read from the ArtifactForm, EquipmentForm and HeroForm singletons on
/// each refresh, so the row caches nothing beyond its two indexes and the UI references.
/// </summary>
public class AFItem : MonoBehaviour
{
    /// <summary>
    /// Labels and sprite of the row. m_AFResult1 receives the sentence built by SetResult1, and
    /// m_AFResult2 receives the percentage derived from table columns 5 and 7.
    /// </summary>
    public UILabel m_AFName;
    public UILabel m_AFLv;
    public UISprite m_AFIcon;
    public UILabel m_AFResult1;
    public UILabel m_AFResult2;

    /// <summary>
    /// Row of the artifact table passed to GetAFData. SetInfor sets it, and SetLevelUP,
    /// SetBtnState, SetLang and OnLevelUP all reuse it, so SetInfor has to run before any of them.
    /// </summary>
    public int m_AFNumber;

    /// <summary>
    /// Upgrade button. Its BoxCollider is what lets clicks through or blocks them, and its UISprite
    /// is tinted white or gray to match that state.
    /// </summary>
    public GameObject m_Btn;
    /// <summary>
    /// Shows the rounded price of the next level, or the localized max-level text once the level
    /// limit is reached.
    /// </summary>
    public UILabel m_SpendLabel;
    /// <summary>
    /// Row of the owned list passed to GetAFHave, and also the index into EquipmentForm.m_AFPoints.
    /// Nothing in this class assigns it, so whoever creates the row must set it before calling
    /// SetInfor.
    /// </summary>
    public int m_ItemNumber;

    void Start()
    {
        // Assigning onClick with = replaces any handler already set on these objects instead of
        // adding another one.
        UIEventListener.Get(m_Btn).onClick = OnLevelUP;
        UIEventListener.Get(m_InfoBtn).onClick = OnInfo;
    }
    /// <summary>
    /// Only deactivates the GameObject and resets no fields, so a later SetInfor can show the row
    /// again with fresh values.
    /// </summary>
    public void CloseUI()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Panel opened by OnInfo. It is given both the table row and the owned row.
    /// </summary>
    public AFInfo m_AFInfo;
    public GameObject m_InfoBtn;

    /// <summary>
    /// Full refresh. It stores the table row, fills the name, icon, level and both effect texts,
    /// sets the button and price, and writes the effect through SetAbility. Only then does it
    /// activate the GameObject, so the row appears already filled.
    /// </summary>
    public void SetInfor(int i_AFNumber)
    {
        m_AFNumber = i_AFNumber;

        // Column 1 of the owned row is passed to the localizer as a key; it is not shown directly.
        m_AFName.text = TextLocalization.Language.text(ArtifactForm.instance.GetAFHave(m_ItemNumber, 1));

        SetIcon(m_AFNumber);

        // Three level formats. With a positive HeroForm buff and a column-3 value above 9000, all
        // three bonus sources are summed in a second color. With only equipment or global points,
        // the sum leaves out the buff. Otherwise the plain level is shown. Example: held level 5,
        // 2 equipment points, 1 global point, buff 3 and column 3 of 9500 give 5(+6) inside the
        // color tags.
        if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0 &&
            int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3)) > 9000)
        {
            // The bracketed hex codes are NGUI color markup, and each one is closed by [-].
            m_AFLv.text = "[00FFF4FF]" + ArtifactForm.instance.GetAFHave(m_ItemNumber, 2) +
                          "([5599FF]+" +
                          ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] +
                           (int)EquipmentForm.instance.m_AllAFPoints +
                           (int)HeroForm.instance.m_ChangeBuffAFLeveUp) + "[-])[-]";
        }
        else if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 ||
                 (int)EquipmentForm.instance.m_AllAFPoints > 0)
        {
            // Equipment and global points are shown only when column 3 exceeds 9000. Below that,
            // the level is drawn plain even though points exist.
            if (int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3)) > 9000)
                m_AFLv.text = "[00FFF4FF]" + ArtifactForm.instance.GetAFHave(m_ItemNumber, 2) + "(+" +
                              ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] +
                               (int)EquipmentForm.instance.m_AllAFPoints) + ")[-]";
            else
                m_AFLv.text = "[00FFF4FF]" + ArtifactForm.instance.GetAFHave(m_ItemNumber, 2) + "[-]";
        }
        else
            m_AFLv.text = "[00FFF4FF]" + ArtifactForm.instance.GetAFHave(m_ItemNumber, 2) + "[-]";

        // SetResult1 returns null for table rows outside 0 to 29, and that null is assigned to the
        // label as is.
        m_AFResult1.text = SetResult1(m_AFNumber);

        // nn is the base percentage at the held level: column 5 plus one column-7 step for each
        // level above 1. Example: column 5 of 10, held level 3 and column 7 of 5 give 10 + 2 * 5 =
        // 20.
        int nn = int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 5)) +
            ((int.Parse(ArtifactForm.instance.GetAFHave(m_ItemNumber, 2)) - 1)
            * int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 7)));
        // mm is the extra percentage from bonus levels, each worth one column-7 step. Example: 2
        // equipment points, 1 global point and no buff, with column 7 of 5, give 3 * 5 = 15.
        int mm = ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] +
                  (int)EquipmentForm.instance.m_AllAFPoints +
                  (int)HeroForm.instance.m_ChangeBuffAFLeveUp) *
                 int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 7));

        // Tests the same conditions in the same order as the level label above, so within this
        // method both labels show bonuses in the same cases. The buff case colors mm; the
        // equipment-only case shows it uncolored.
        if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0 &&
            int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3)) > 9000)
            m_AFResult2.text = "+" + nn + "([0077FF]+" + mm + "[-])% " + TextLocalization.Language.text("cohtap032");

        else if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 ||
                 (int)EquipmentForm.instance.m_AllAFPoints > 0)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3)) > 9000)
                m_AFResult2.text = "+" + nn + "(+" + mm + ")% " + TextLocalization.Language.text("cohtap032");
            else
                m_AFResult2.text = "+" + nn + "%" + TextLocalization.Language.text("cohtap032");
        }
        else
            m_AFResult2.text = "+" + nn + "%" + TextLocalization.Language.text("cohtap032");

        // 강화하기 버튼active 판단
        float level = float.Parse(ArtifactForm.instance.GetAFHave(m_ItemNumber, 2)) + 1f;
        // 강화 할 수 있는 최대 Level 판단
        float MaxLevel = int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3));
        // 강화 재료 
        float Basecost = float.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 8));
        // 강화 재료 증가량
        float LevelUpcost = float.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 9));

        // level holds the held level plus one, so level - 1 is the held level. When that equals
        // column 3, the button is locked and shows the max-level text. Example: held 10 with
        // column 3 of 10 gives 11 - 1 == 10.
        if (level - 1 == MaxLevel)
        {
            m_SpendLabel.text = TextLocalization.Language.text("maxlv");
            // Disabling the collider is what blocks clicks; the gray tint on the next line is only
            // visual.
            m_Btn.GetComponent<BoxCollider>().enabled = false;
            NguiUtil.SetColor(m_Btn.GetComponent<UISprite>(), Color.gray);
        }
        else
        {
            // The price of the next level is column 8 times the next level raised to the column-9
            // power, rounded to the nearest integer. Example: column 8 of 2, held level 3 and
            // column 9 of 2 give 2 * 4^2 = 32.
            int tCost = Mathf.RoundToInt(Basecost * Mathf.Pow(level, LevelUpcost));

            // The label repeats the tCost formula, so the price shown matches the price tested
            // just below.
            m_SpendLabel.text =
                Mathf.RoundToInt(Basecost * Mathf.Pow(level, LevelUpcost))
                .ToString();

            // Tests the TransCrystal balance through PXSave. The button is enabled only when the
            // whole price can be paid.
            if (PXSave.canAfford(new ItemCost(InGameCurrency.TransCrystal, tCost)))
            {
                // Enabled and untinted; OnLevelUP still checks the level and price again before
                // sending anything.
                m_Btn.GetComponent<BoxCollider>().enabled = true;
                NguiUtil.SetColor(m_Btn.GetComponent<UISprite>(), Color.white);
            }
            else
            {
                // Not affordable: blocked and gray, exactly like the max-level case except that
                // the price stays visible.
                m_Btn.GetComponent<BoxCollider>().enabled = false;
                NguiUtil.SetColor(m_Btn.GetComponent<UISprite>(), Color.gray);
            }
        }

        // Writes this artifact's effect into ArtifactForm and recomputes the DPS totals for every
        // owned row.
        SetAbility(m_AFNumber);

        // Activated last, after every label and the button state are set.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Redraw after a successful upgrade. It repeats the SetInfor label logic with the stored
    /// m_AFNumber, runs SetAbility, redraws the pet slots and the hero skill item, and ends with
    /// SetBtnState. It does not change whether the GameObject is active.
    /// </summary>
    public void SetLevelUP()
    {
        // Reads the owned row that ItemAFLvUp has just updated, so every label here reflects the
        // new level.
        m_AFName.text = TextLocalization.Language.text(ArtifactForm.instance.GetAFHave(m_ItemNumber, 1));

        SetIcon(m_AFNumber);

        if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0 &&
            int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3)) > 9000)
        {
            // Same three-way level format as SetInfor; the held level read here is already
            // incremented.
            m_AFLv.text = "[00FFF4FF]" + ArtifactForm.instance.GetAFHave(m_ItemNumber, 2) +
                          "([5599FF]+" +
                          ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] +
                           (int)EquipmentForm.instance.m_AllAFPoints +
                           (int)HeroForm.instance.m_ChangeBuffAFLeveUp) + "[-])[-]";
        }
        else if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 ||
                 (int)EquipmentForm.instance.m_AllAFPoints > 0)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3)) > 9000)
                m_AFLv.text = "[00FFF4FF]" + ArtifactForm.instance.GetAFHave(m_ItemNumber, 2) + "(+" +
                              ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] +
                               (int)EquipmentForm.instance.m_AllAFPoints) + ")[-]";
            else
                m_AFLv.text = "[00FFF4FF]" + ArtifactForm.instance.GetAFHave(m_ItemNumber, 2) + "[-]";
        }
        else
            m_AFLv.text = "[00FFF4FF]" + ArtifactForm.instance.GetAFHave(m_ItemNumber, 2) + "[-]";

        // Rebuilt so that n, which grows by one column-6 step per level, shows the new value.
        m_AFResult1.text = SetResult1(m_AFNumber);

        // Same nn and mm derivation as in SetInfor, now using the incremented held level.
        int nn = int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 5)) +
                 ((int.Parse(ArtifactForm.instance.GetAFHave(m_ItemNumber, 2)) - 1)
                  * int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 7)));
        int mm = ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] +
                  (int)EquipmentForm.instance.m_AllAFPoints +
                  (int)HeroForm.instance.m_ChangeBuffAFLeveUp) *
                 int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 7));

        // Same branch order as the level label just above, so both labels show bonuses in the same
        // cases.
        if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0 &&
            int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3)) > 9000)
            m_AFResult2.text = "+" + nn + "([0077FF]+" + mm + "[-])% " + TextLocalization.Language.text("cohtap032");

        else if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 ||
                 (int)EquipmentForm.instance.m_AllAFPoints > 0)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3)) > 9000)
                m_AFResult2.text = "+" + nn + "(+" + mm + ")% " + TextLocalization.Language.text("cohtap032");
            else
                m_AFResult2.text = "+" + nn + "%" + TextLocalization.Language.text("cohtap032");
        }
        else
            m_AFResult2.text = "+" + nn + "%" + TextLocalization.Language.text("cohtap032");

        // 강화하기 버튼active 판단
        float level = float.Parse(ArtifactForm.instance.GetAFHave(m_ItemNumber, 2)) + 1f;

        // 강화 할 수 있는 최대 Level 판단
        float MaxLevel = int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3));
        // 강화 재료 
        float Basecost = float.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 8));
        // 강화 재료 증가량
        float LevelUpcost = float.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 9));

        // Effects are written into ArtifactForm before the pet and hero items are redrawn below.
        SetAbility(m_AFNumber);

        // Redraws each pet slot from 0 up to m_PetCount, using the level, state and evolution that
        // PetForm returns for that index.
        for (int i = 0; i < PxTapGameControl.instance.m_PetCount; i++)
            PxTapGameControl.instance.m_Clontrol.m_SummonPetField.m_Item[i].SetItem(
                PetForm.GetLv(i),
                PetForm.GetPetState(i),
                PetForm.GetEvolution(i));

        // Redraws the hero skill item with the current character and the hero level cast to int.
        PxTapGameControl.instance.m_Clontrol.m_CharacterSkillField.m_HeroItem.SetItem(
            PxTapGameControl.instance.m_Character, (int)HeroForm.instance.m_CharacterLV);
        // The button comes last, so the price and affordability follow the level just stored.
        SetBtnState();
    }

    /// <summary>
    /// Recomputes only the price label and the button from the held level and the current balance.
    /// Because it is public, it can be called by itself, for example after the currency balance
    /// changes, without redrawing the rest of the row.
    /// </summary>
    public void SetBtnState()
    {
        // 강화하기 버튼active 판단
        float level = float.Parse(ArtifactForm.instance.GetAFHave(m_ItemNumber, 2)) + 1f;
        // 강화 할 수 있는 최대 Level 판단
        float MaxLevel = int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3));
        // 강화 재료 
        float Basecost = float.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 8));
        // 강화 재료 증가량
        float LevelUpcost = float.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 9));

        // With >= here, a held level at or above column 3 locks the button. Example: column 3 of
        // 25 and held level 25 give level 26, and 26 - 1 >= 25, so the max-level text shows.
        if (level - 1 >= MaxLevel)
        {
            // The max-level text replaces the price, and the button is blocked and gray no matter
            // what the balance is.
            m_SpendLabel.text = TextLocalization.Language.text("maxlv");
            m_Btn.GetComponent<BoxCollider>().enabled = false;
            NguiUtil.SetColor(m_Btn.GetComponent<UISprite>(), Color.gray);
        }
        else
        {
            // Same price formula as SetInfor: column 8 times the next level raised to the column-9
            // power, rounded to the nearest integer.
            m_SpendLabel.text =
                Mathf.RoundToInt(Basecost * Mathf.Pow(level, LevelUpcost))
                .ToString();

            // The price is computed again inline for the affordability test. The button is enabled
            // and white only when the balance covers it.
            if (PXSave.canAfford(new ItemCost(InGameCurrency.TransCrystal,Mathf.RoundToInt(Basecost * Mathf.Pow(level, LevelUpcost)))))
            {
                m_Btn.GetComponent<BoxCollider>().enabled = true;
                NguiUtil.SetColor(m_Btn.GetComponent<UISprite>(), Color.white);
            }
            else
            {
                // Not affordable: the price stays visible while the button is blocked and grayed.
                m_Btn.GetComponent<BoxCollider>().enabled = false;
                NguiUtil.SetColor(m_Btn.GetComponent<UISprite>(), Color.gray);
            }
        }

    }

    /// <summary>
    /// Refreshes the localized parts after a language change: the name, the percentage text and the
    /// SetResult1 sentence. The icon, level label and button are left as they are.
    /// </summary>
    public void SetLang()
    {
        // The name is looked up again, since column 1 of the owned row is a localization key.
        m_AFName.text = TextLocalization.Language.text(ArtifactForm.instance.GetAFHave(m_ItemNumber, 1));

        // Same nn and mm derivation as SetInfor: column 5 plus column-7 steps for the held level,
        // and column-7 steps for the bonus levels.
        int nn = int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 5)) +
                 ((int.Parse(ArtifactForm.instance.GetAFHave(m_ItemNumber, 2)) - 1)
                  * int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 7)));
        int mm = ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] +
                  (int)EquipmentForm.instance.m_AllAFPoints +
                  (int)HeroForm.instance.m_ChangeBuffAFLeveUp) *
                 int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 7));

        // The appended localized suffix is what changes with the language; the numbers themselves
        // do not.
        if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0 &&
            int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3)) > 9000)
            m_AFResult2.text = "+" + nn + "([0077FF]+" + mm + "[-])% " + TextLocalization.Language.text("cohtap032");

        else if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 ||
                 (int)EquipmentForm.instance.m_AllAFPoints > 0)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3)) > 9000)
                m_AFResult2.text = "+" + nn + "(+" + mm + ")% " + TextLocalization.Language.text("cohtap032");
            else
                m_AFResult2.text = "+" + nn + "%" + TextLocalization.Language.text("cohtap032");
        }
        else
            m_AFResult2.text = "+" + nn + "%" + TextLocalization.Language.text("cohtap032");

        // SetResult1 fetches localized strings, so it is rebuilt here to follow the language.
        m_AFResult1.text = SetResult1(m_AFNumber);

    }

    /// <summary>
    /// Click handler for the upgrade button. It plays a sound and disables the collider at once, so
    /// repeated clicks are ignored while a request is pending. It then re-checks the level and the
    /// price before sending a buy request.
    /// </summary>
    private void OnLevelUP(GameObject i_go)
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("LevelUp");
        m_Btn.GetComponent<BoxCollider>().enabled = false;


        // Hav is the held level and MaxLevel is column 3. basecost applies the label's formula to
        // the next level, Hav + 1, and keeps the rounded result as a double for the cost test.
        int Hav = int.Parse(ArtifactForm.instance.GetAFHave(m_ItemNumber, 2));
        int MaxLevel = int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3));
        double basecost = Mathf.RoundToInt(float.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 8)) * Mathf.Pow(float.Parse(ArtifactForm.instance.GetAFHave(m_ItemNumber, 2)) + 1f, float.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 9))));

        // Both checks run again here because the label may be out of date. If either fails, no
        // request is sent, and the collider stays disabled until SetInfor or SetBtnState runs
        // again.
        if (Hav < MaxLevel && PXSave.canAfford(new ItemCost(InGameCurrency.TransCrystal, basecost)))
        {
            // The loading indicator stays up until ItemAFLvUp hides it.
            Loading.WaitShow();

            // The item id is AF followed by the table row padded to three digits; for example, row
            // 7 gives AF007. ItemAFLvUp receives the reply.
            ElbeTix.GameServer.itemQuery(new ElbeTix.ItemQuery(ElbeTix.ItemAction.buy, "AF"+ m_AFNumber.ToString("000"), 1), this.ItemAFLvUp);

        }
    }

    /// <summary>
    /// Server reply to the buy request. A null error means success: the level is raised locally,
    /// the price is paid and reported, and the row is redrawn. Any other value only shows a notice.
    /// </summary>
    void ItemAFLvUp(string error, string message)
    {
        // Hidden before the branch, so both outcomes clear the loading indicator.
        Loading.Hide();

        if (error == null)
        {
            int Hav = int.Parse(ArtifactForm.instance.GetAFHave(m_ItemNumber, 2));
            // The price is derived from the held level before the increment below, so it equals
            // the price shown and checked in OnLevelUP. Computing it after the write would charge
            // for the following level.
            double basecost = Mathf.RoundToInt(float.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 8)) * Mathf.Pow(float.Parse(ArtifactForm.instance.GetAFHave(m_ItemNumber, 2)) + 1f, float.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 9))));
            // The level is raised by exactly one for each successful reply.
            Hav += 1;
            // The new level is written back as a string into the owned list that GetAFHave reads;
            // every later refresh and the SetAbility totals depend on this write.
            ArtifactForm.instance.m_AFHave[m_ItemNumber, 2] = Hav.ToString();

            // 금액 지불 및 제외
            PXSave.pay(InGameCurrency.TransCrystal, basecost);

            // Reports a spend of the same amount to the server, with
            // PxTapGameControl.instance.UpdateUI passed as the callback.
            ElbeTix.GameServer.statsQuery(new ElbeTix.StatsQuery(ElbeTix.StatsAction.spend, "TransCrystal", basecost), PxTapGameControl.instance.UpdateUI);



            // Redraws the labels, effects, pets, hero item and button. The button's collider comes
            // back only if the next level is affordable and below the limit.
            SetLevelUP();
        }
        else
        {
            // On error, this path leaves the collider that OnLevelUP disabled unchanged and only
            // shows a localized notice.
            TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
        }


    }

    void OnInfo(GameObject i_go)
    {
        // Plays a click sound before opening the panel.
        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");

        // The panel receives the table row and the owned row, in that order.
        m_AFInfo.OpenUI(m_AFNumber, m_ItemNumber);
    }

    // 유물 아이콘
    private void SetIcon(int i_AFNumber)
    {
        // Maps each table row from 0 to 29 to a fixed sprite name. Any other number leaves the
        // previous sprite in place. A new table row needs a branch here as well as in SetResult1
        // and SetAbility.
        if (i_AFNumber == 0)
            m_AFIcon.spriteName = "IT3027";

        else if (i_AFNumber == 1)
            m_AFIcon.spriteName = "IT3028";

        else if (i_AFNumber == 2)
            m_AFIcon.spriteName = "IT3057";

        else if (i_AFNumber == 3)
            m_AFIcon.spriteName = "IT3029";

        else if (i_AFNumber == 4)
            m_AFIcon.spriteName = "IT3058";

        else if (i_AFNumber == 5)
            m_AFIcon.spriteName = "IT3026";

        else if (i_AFNumber == 6)
            m_AFIcon.spriteName = "IT3069";

        else if (i_AFNumber == 7)
            m_AFIcon.spriteName = "IT3031";

        else if (i_AFNumber == 8)
            m_AFIcon.spriteName = "IT3056";

        else if (i_AFNumber == 9)
            m_AFIcon.spriteName = "IT3030";

        else if (i_AFNumber == 10)
            m_AFIcon.spriteName = "IT3060";

        else if (i_AFNumber == 11)
            m_AFIcon.spriteName = "IT1004";

        else if (i_AFNumber == 12)
            m_AFIcon.spriteName = "IT3020";

        else if (i_AFNumber == 13)
            m_AFIcon.spriteName = "IT3070";

        else if (i_AFNumber == 14)
            m_AFIcon.spriteName = "IT3066";

        else if (i_AFNumber == 15)
            m_AFIcon.spriteName = "IT2015";

        else if (i_AFNumber == 16)
            m_AFIcon.spriteName = "IT2016";

        else if (i_AFNumber == 17)
            m_AFIcon.spriteName = "IT3038";

        else if (i_AFNumber == 18)
            m_AFIcon.spriteName = "IT0001";

        else if (i_AFNumber == 19)
            m_AFIcon.spriteName = "IT3049";

        else if (i_AFNumber == 20)
            m_AFIcon.spriteName = "IT2014";

        else if (i_AFNumber == 21)
            m_AFIcon.spriteName = "IT0002";

        else if (i_AFNumber == 22)
            m_AFIcon.spriteName = "IT3032";

        else if (i_AFNumber == 23)
            m_AFIcon.spriteName = "IT2011";

        else if (i_AFNumber == 24)
            m_AFIcon.spriteName = "IT3012";

        else if (i_AFNumber == 25)
            m_AFIcon.spriteName = "IT3071";

        else if (i_AFNumber == 26)
            m_AFIcon.spriteName = "IT0003";

        else if (i_AFNumber == 27)
            m_AFIcon.spriteName = "IT3001";

        else if (i_AFNumber == 28)
            m_AFIcon.spriteName = "IT4062";

        else if (i_AFNumber == 29)
            m_AFIcon.spriteName = "IT3064";
    }

    // 유물 설명 텍스트
    private string SetResult1(int i_AFNumber)
    {
        // n is the effect value at the held level: column 4 plus one column-6 step for each level
        // above 1, kept as a float so fractional steps show. Example: column 4 of 5, held level 4
        // and column 6 of 0.5 give 5 + 3 * 0.5 = 6.5.
        float n = float.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 4)) + (float.Parse(ArtifactForm.instance.GetAFHave(m_ItemNumber, 2)) - 1) * float.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 6));
        // m is the bonus from equipment, global and buff levels, each worth one column-6 step.
        // Example: 2 + 1 + 0 levels with column 6 of 0.5 give 1.5.
        float m = ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] + (int)EquipmentForm.instance.m_AllAFPoints + (int)HeroForm.instance.m_ChangeBuffAFLeveUp) * float.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 6));

        // Each of the 30 branches picks its own localization key but follows the same four cases.
        // Only rows 0, 1, 2 and 27 place the number differently.
        if (i_AFNumber == 0)
        {
            // Column 3 below 9000 shows n alone, with no bonus. A value of exactly 9000 goes to
            // the bonus branches here, whereas the level and result labels in SetInfor need more
            // than 9000.
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                // The key's [skill] placeholder is replaced by a second localized string, whose
                // key is a prefix plus the current character; n and a percent sign are then
                // appended.
                return TextLocalization.Language.text("cohtap138").Replace("[skill]", TextLocalization.Language.text("cohtap002" + PxTapGameControl.instance.m_Character)) + n + "%";
            }
            else
            {
                // A positive buff takes precedence and shows m in a second color. In that case m
                // also includes equipment and global points.
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap138").Replace("[skill]", TextLocalization.Language.text("cohtap002" + PxTapGameControl.instance.m_Character)) + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    // Without a buff, m is shown uncolored only if equipment or global points
                    // exist; otherwise the plain form is used.
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap138").Replace("[skill]", TextLocalization.Language.text("cohtap002" + PxTapGameControl.instance.m_Character)) + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap138").Replace("[skill]", TextLocalization.Language.text("cohtap002" + PxTapGameControl.instance.m_Character)) + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 1)
        {
            // Rows 1 and 2 use the same [skill] substitution as row 0, with a different prefix for
            // the inner key.
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap133").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap133").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap133").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap133").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 2)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap131").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap131").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap131").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap131").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 3)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                // From row 3 on, the localized text is used as it is, and the number is appended
                // after it.
                return TextLocalization.Language.text("cohtap137") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap137") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap137") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap137") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 4)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap134") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap134") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap134") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap134") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 5)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap128") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap128") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap128") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap128") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 6)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap142") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap142") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap142") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap142") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 7)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap117") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap117") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap117") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap117") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 8)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap116") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap116") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap116") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap116") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 9)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap130") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap130") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap130") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap130") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 10)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap135") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap135") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap135") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap135") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 11)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap123") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap123") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap123") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap123") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 12)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap125") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap125") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap125") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap125") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 13)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap127") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap127") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap127") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap127") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 14)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap140") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap140") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap140") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap140") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 15)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap136") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap136") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap136") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap136") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 16)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap120") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap120") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap120") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap120") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 17)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap115") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap115") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap115") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap115") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 18)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap126") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap126") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap126") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap126") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 19)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap129") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap129") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap129") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap129") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 20)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap118") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap118") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap118") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap118") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 21)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap121") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap121") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap121") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap121") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 22)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap145") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap145") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap145") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap145") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 23)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap132") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap132") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap132") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap132") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 24)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap141") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap141") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap141") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap141") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 25)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap144") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap144") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap144") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap144") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 26)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap143") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap143") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap143") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap143") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 27)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                // Row 27 puts the number into the [RW] placeholder instead of appending it, so the
                // value can sit inside the sentence.
                return TextLocalization.Language.text("cohtap122").Replace("[RW]", n + "%");
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap122").Replace("[RW]", n + "([0077FF]+" + m + "[-])%");
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap122").Replace("[RW]", n + "(+" + m + ")%");
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap122").Replace("[RW]", n + "%");
                    }
                }
            }

        }
        else if (i_AFNumber == 28)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap139") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap139") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap139") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap139") + n + "%";
                    }
                }
            }

        }
        else if (i_AFNumber == 29)
        {
            if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
            {
                return TextLocalization.Language.text("cohtap119") + n + "%";
            }
            else
            {
                if ((int)HeroForm.instance.m_ChangeBuffAFLeveUp > 0)
                {
                    return TextLocalization.Language.text("cohtap119") + n + "([0077FF]+" + m + "[-])%";
                }
                else
                {
                    if ((int)EquipmentForm.instance.m_AFPoints[m_ItemNumber] > 0 || (int)EquipmentForm.instance.m_AllAFPoints > 0)
                    {
                        return TextLocalization.Language.text("cohtap119") + n + "(+" + m + ")%";
                    }
                    else
                    {
                        return TextLocalization.Language.text("cohtap119") + n + "%";
                    }
                }
            }

        }

        // Reached only for rows outside 0 to 29.
        return null;
    }

    // 실제 유물이 주는효과 적용
    public void SetAbility(int i_AFNumber)
    {
        // n is the effect at the total level: column 4 plus one column-6 step for each level above
        // 1, where the held level, equipment points, global points and buff are added together.
        // Example: column 4 of 5, held level 3, 1 equipment point, no other bonus and column 6 of
        // 2 give 5 + (3 + 1 - 1) * 2 = 11. The buff counts here whatever column 3 holds.
        float n = float.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 4)) + (float.Parse(ArtifactForm.instance.GetAFHave(m_ItemNumber, 2)) + (float)EquipmentForm.instance.m_AFPoints[m_ItemNumber] + (float)EquipmentForm.instance.m_AllAFPoints + (float)HeroForm.instance.m_ChangeBuffAFLeveUp - 1) * float.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 6));

        // Each table row from 0 to 29 writes n into exactly one ArtifactForm field. Any other row
        // writes none of them, but the DPS totals below are still recomputed.
        if (i_AFNumber == 0)
            ArtifactForm.instance.m_Skill1_CD = n;

        else if (i_AFNumber == 1)
            ArtifactForm.instance.m_Skill2_CD = n;

        else if (i_AFNumber == 2)
            ArtifactForm.instance.m_Skill2_HT = n;

        else if (i_AFNumber == 3)
            ArtifactForm.instance.m_Skill3_CD = n;

        else if (i_AFNumber == 4)
            ArtifactForm.instance.m_Skill3_HT = n;

        else if (i_AFNumber == 5)
            ArtifactForm.instance.m_Skill4_CD = n;

        else if (i_AFNumber == 6)
            ArtifactForm.instance.m_Skill4_HT = n;

        else if (i_AFNumber == 7)
            ArtifactForm.instance.m_Skill5_CD = n;

        else if (i_AFNumber == 8)
            ArtifactForm.instance.m_Skill5_HT = n;

        else if (i_AFNumber == 9)
            ArtifactForm.instance.m_Skill6_CD = n;

        else if (i_AFNumber == 10)
            ArtifactForm.instance.m_Skill6_HT = n;

        else if (i_AFNumber == 11)
            ArtifactForm.instance.m_Crit = n;

        else if (i_AFNumber == 12)
            ArtifactForm.instance.m_TouchDamage = n;

        else if (i_AFNumber == 13)
            ArtifactForm.instance.m_CritDamage = n;

        else if (i_AFNumber == 14)
            ArtifactForm.instance.m_AFAddDPS_On = n;

        else if (i_AFNumber == 15)
            ArtifactForm.instance.m_Upgrade_SD = n;

        else if (i_AFNumber == 16)
            ArtifactForm.instance.m_AFAddCoin_Off = n;

        else if (i_AFNumber == 17)
            ArtifactForm.instance.m_AFAddCoin_Ordinary = n;

        else if (i_AFNumber == 18)
            ArtifactForm.instance.m_AFAddCoin_On = n;

        else if (i_AFNumber == 19)
            ArtifactForm.instance.m_AFAddCoin_Boss = n;

        else if (i_AFNumber == 20)
            ArtifactForm.instance.m_AFAddCoin_Money = n;

        else if (i_AFNumber == 21)
            ArtifactForm.instance.m_MoneyShow = n;

        else if (i_AFNumber == 22)
            ArtifactForm.instance.m_AF10Coin_Ordinary = n;

        else if (i_AFNumber == 23)
            ArtifactForm.instance.m_PetDeathPossibility = n;

        else if (i_AFNumber == 24)
            ArtifactForm.instance.m_Holy_AD = n;

        else if (i_AFNumber == 25)
            ArtifactForm.instance.m_Level_SD = n;

        else if (i_AFNumber == 26)
            ArtifactForm.instance.m_PetDeathTime = n;

        else if (i_AFNumber == 27)
            ArtifactForm.instance.m_BossHP_SD = n;

        else if (i_AFNumber == 28)
            ArtifactForm.instance.m_BossTime_AD = n;

        else if (i_AFNumber == 29)
            ArtifactForm.instance.m_AFAddDPS_Off = n;

        // Reset before summing, so repeated calls do not accumulate. The loop uses m_AFAddDPS_Off
        // and m_AFAddDPS_On as last written by rows 29 and 14. The totals reflect a change to
        // those rows only once their own SetAbility has run.
        ArtifactForm.instance.m_AFDPS = 0;
        // Walks every owned row. i indexes both the owned list and EquipmentForm.m_AFPoints, and
        // column 0 of each owned row gives the table row passed to GetAFData.
        for (int i = 0; i < ArtifactForm.instance.GetAFHaveCount(); i++)
        {
            // mm is the percentage for this owned row at its total level, derived from columns 5
            // and 7.
            int mm = 0;

            // When column 3 is below 9000, the buff level is left out; at 9000 or above, it is
            // added. Example: column 5 of 10, held level 4, 1 equipment point and column 7 of 3
            // give 10 + (4 + 1 - 1) * 3 = 22 without the buff.
            if (int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 3)) < 9000)
            {

                mm = int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 5)) +
                     ((int.Parse(ArtifactForm.instance.GetAFHave(i, 2)) + (int)EquipmentForm.instance.m_AFPoints[i] +
                       (int)EquipmentForm.instance.m_AllAFPoints - 1)
                      *
                      int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 7)));
            }
            else
            {

                // Same formula, with the HeroForm buff added to the level sum.
                mm = int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 5)) +
                     ((int.Parse(ArtifactForm.instance.GetAFHave(i, 2)) + (int)EquipmentForm.instance.m_AFPoints[i] +
                       (int)EquipmentForm.instance.m_AllAFPoints +
                       (int)HeroForm.instance.m_ChangeBuffAFLeveUp - 1)
                      *
                      int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 7)));
            }

            // Scales mm by the two DPS fields read as percentages, then casts to int, which drops
            // any fraction. Example: mm of 22 with Off + On equal to 50 gives 22 * 1.5 = 33.
            ArtifactForm.instance.m_DPS[i] = (int)(mm *
                                                (1f + (ArtifactForm.instance.m_AFAddDPS_Off +
                                                       ArtifactForm.instance.m_AFAddDPS_On) / 100f));
            // The total adds the stored int values, so it equals the sum of the m_DPS entries
            // written in this loop.
            ArtifactForm.instance.m_AFDPS += ArtifactForm.instance.m_DPS[i];
        }

    }
}
