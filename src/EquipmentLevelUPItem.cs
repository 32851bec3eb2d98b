/*
 * Shows one row of an equipment level-up list for an AF entry, a skill or an EM entry, and lets
 * the player add or remove pending points on it. SetItem stores the type and index, shows the
 * matching icon, fills the name and level text from ArtifactForm, HeroSkillForm or EquipmentForm,
 * then activates the row. The add and sub buttons, wired in Start, change
 * EquipmentForm.instance.m_NewValue at m_Idx when released and rewrite the level label to include
 * that pending amount. All three types share the one m_NewValue array, indexed by the row's own
 * index. The add handler subtracts every pending entry from the remaining pool before it
 * increments.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class EquipmentLevelUPItem : MonoBehaviour
{

    /// <summary>
    /// Frame sprite behind the icon, visible only for types 0 and 2; SetAFIcon sets it for AF and
    /// SetEMFrom supplies it for EM.
    /// </summary>
    public UISprite m_From;
    public UISprite m_AFIcon;
    public UISprite m_EMIcon;
    public UISprite m_SkillIcon;
    public UILabel m_ItemNameTxt;
    public UILabel m_LvTxt;
    public GameObject m_AddBtn;
    public GameObject m_SubBtn;

    /// <summary>
    /// Row kind set in SetItem: 0 reads AF data, 1 reads skill data, and any other value takes the
    /// EM path in every method.
    /// </summary>
    public int m_Type;
    /// <summary>
    /// Index into the source lists and into EquipmentForm's m_AFPoints, m_SkillPoints, m_EMPoints
    /// and m_NewValue; for EM it is one flat index that SetItem splits into groups.
    /// </summary>
    public int m_Idx;

    void Start()
    {
        // Assigning onPress replaces any earlier handler on these buttons; each handler gets true
        // on press and false on release.
        UIEventListener.Get(m_AddBtn).onPress = OnAddLv;
        UIEventListener.Get(m_SubBtn).onPress = OnSubLv;
    }

    //0 - AF, 1 - skill, 2 - EM
    //recieve AF, SkillArray, EM idx
    public void SetItem(int i_Type, int i_idx)
    {
        // Stored because the button handlers receive only the pressed GameObject and need these
        // values to know which data and index to update.
        m_Type = i_Type;
        m_Idx = i_idx;

        // Only the icon for the current type stays enabled, so a row reused for another type hides
        // the old icon.
        m_From.enabled = i_Type == 0 || i_Type == 2;
        m_AFIcon.enabled = i_Type == 0;
        m_SkillIcon.enabled = i_Type == 1;
        m_EMIcon.enabled = i_Type == 2;

        if(i_Type == 0) //AF
        {
            // GetAFHave field 1 is used as a localization key, field 2 as the level and field 0 is
            // parsed as the icon number; int.Parse throws FormatException if that field is not
            // numeric.
            m_ItemNameTxt.text = TextLocalization.Language.text(ArtifactForm.instance.GetAFHave(i_idx, 1));
            m_ItemNameTxt.effectColor = new Color(0.92f, 0.56f, 1f);
            // Example: level 5, m_AFPoints[i_idx] = 2 and m_AllAFPoints = 1 give "Lv.5(+3)";
            // pending m_NewValue is left out here and added only by the button handlers.
            m_LvTxt.text = "Lv." + ArtifactForm.instance.GetAFHave(i_idx, 2) + "(+" + (EquipmentForm.instance.m_AFPoints[i_idx] + EquipmentForm.instance.m_AllAFPoints) + ")";
            SetAFIcon(int.Parse(ArtifactForm.instance.GetAFHave(i_idx, 0)));
        }
        else if(i_Type == 1) //skill
        {
            // Name and icon depend on the current m_Character as well as the index, while the
            // level lookup uses the index alone.
            m_ItemNameTxt.text = HeroSkillForm.GetSkillName(PxTapGameControl.instance.m_Character, i_idx);
            m_ItemNameTxt.effectColor = new Color(1f, 0.56f, 0.69f);
            // Same "Lv.x(+y)" format as AF, with the per-skill points plus the shared
            // m_AllSkillPoints.
            m_LvTxt.text = "Lv." + HeroSkillForm.GetSkillLv(i_idx) + "(+" + (EquipmentForm.instance.m_SkillPoints[i_idx] + EquipmentForm.instance.m_AllSkillPoints) + ")";
            m_SkillIcon.spriteName = HeroSkillForm.GetSkillIconName(PxTapGameControl.instance.m_Character, i_idx);
        }
        else //EM
        {
            // Set before the range checks, so it applies even when the index matches no group
            // below.
            m_ItemNameTxt.effectColor = new Color(0.56f, 0.84f, 1f);
            // EM indices form one flat range split into eight groups, 0–25, 26–33, 34–42, 43–49,
            // 50–53, 54–62, 63–65 and 66–68, and each branch passes the group number and the index
            // minus the group's first index. Example: i_idx 40 falls in 34–42, so it reads group
            // 2, entry 6. Above 68 no branch runs and the name, icon, frame and level keep their
            // earlier values.
            if (i_idx <= 25)
            {
                // GetEMHave field 1 is a localization key, field 0 the icon sprite name, field 3 a
                // number turned into a frame by SetEMFrom, and field 4 the level.
                m_ItemNameTxt.text = TextLocalization.Language.text(EquipmentForm.GetEMHave(0, i_idx, 1));
                m_EMIcon.spriteName = EquipmentForm.GetEMHave(0, i_idx, 0);
                m_From.spriteName = SetEMFrom(int.Parse(EquipmentForm.GetEMHave(0, i_idx, 3)));
                // The EM bonus is m_EMPoints alone; there is no shared term like m_AllAFPoints or
                // m_AllSkillPoints.
                m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(0, i_idx, 4) + "(+" + EquipmentForm.instance.m_EMPoints[i_idx] + ")";
            }
            else if(i_idx > 25 && i_idx <= 33)
            {
                m_ItemNameTxt.text = TextLocalization.Language.text(EquipmentForm.GetEMHave(1, i_idx - 26, 1));
                m_EMIcon.spriteName = EquipmentForm.GetEMHave(1, i_idx - 26, 0);
                m_From.spriteName = SetEMFrom(int.Parse(EquipmentForm.GetEMHave(1, i_idx - 26, 3)));
                m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(1, i_idx - 26, 4) + "(+" + EquipmentForm.instance.m_EMPoints[i_idx] + ")";
            }
            else if(i_idx > 33 && i_idx <= 42)
            {
                m_ItemNameTxt.text = TextLocalization.Language.text(EquipmentForm.GetEMHave(2, i_idx - 34, 1));
                m_EMIcon.spriteName = EquipmentForm.GetEMHave(2, i_idx - 34, 0);
                m_From.spriteName = SetEMFrom(int.Parse(EquipmentForm.GetEMHave(2, i_idx - 34, 3)));
                m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(2, i_idx - 34, 4) + "(+" + EquipmentForm.instance.m_EMPoints[i_idx] + ")";
            }
            else if(i_idx > 42 && i_idx <= 49)
            {
                m_ItemNameTxt.text = TextLocalization.Language.text(EquipmentForm.GetEMHave(3, i_idx - 43, 1));
                m_EMIcon.spriteName = EquipmentForm.GetEMHave(3, i_idx - 43, 0);
                m_From.spriteName = SetEMFrom(int.Parse(EquipmentForm.GetEMHave(3, i_idx - 43, 3)));
                m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(3, i_idx - 43, 4) + "(+" + EquipmentForm.instance.m_EMPoints[i_idx] + ")";
            }
            else if(i_idx > 49 && i_idx <= 53)
            {
                m_ItemNameTxt.text = TextLocalization.Language.text(EquipmentForm.GetEMHave(4, i_idx - 50, 1));
                m_EMIcon.spriteName = EquipmentForm.GetEMHave(4, i_idx - 50, 0);
                m_From.spriteName = SetEMFrom(int.Parse(EquipmentForm.GetEMHave(4, i_idx - 50, 3)));
                m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(4, i_idx - 50, 4) + "(+" + EquipmentForm.instance.m_EMPoints[i_idx] + ")";
            }
            else if(i_idx > 53 && i_idx <= 62)
            {
                m_ItemNameTxt.text = TextLocalization.Language.text(EquipmentForm.GetEMHave(5, i_idx - 54, 1));
                m_EMIcon.spriteName = EquipmentForm.GetEMHave(5, i_idx - 54, 0);
                m_From.spriteName = SetEMFrom(int.Parse(EquipmentForm.GetEMHave(5, i_idx - 54, 3)));
                m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(5, i_idx - 54, 4) + "(+" + EquipmentForm.instance.m_EMPoints[i_idx] + ")";
            }
            else if(i_idx > 62 && i_idx <= 65)
            {
                m_ItemNameTxt.text = TextLocalization.Language.text(EquipmentForm.GetEMHave(6, i_idx - 63, 1));
                m_EMIcon.spriteName = EquipmentForm.GetEMHave(6, i_idx - 63, 0);
                m_From.spriteName = SetEMFrom(int.Parse(EquipmentForm.GetEMHave(6, i_idx - 63, 3)));
                m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(6, i_idx - 63, 4) + "(+" + EquipmentForm.instance.m_EMPoints[i_idx] + ")";
            }
            else if(i_idx > 65 && i_idx <= 68)
            {
                m_ItemNameTxt.text = TextLocalization.Language.text(EquipmentForm.GetEMHave(7, i_idx - 66, 1));
                m_EMIcon.spriteName = EquipmentForm.GetEMHave(7, i_idx - 66, 0);
                m_From.spriteName = SetEMFrom(int.Parse(EquipmentForm.GetEMHave(7, i_idx - 66, 3)));
                m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(7, i_idx - 66, 4) + "(+" + EquipmentForm.instance.m_EMPoints[i_idx] + ")";
            }
        }

        // Activated at the end, so a row that was inactive appears only after its content is set.
        gameObject.SetActive(true);
    }

    void OnSubLv (GameObject go, bool state)
    {
        // Grays the button on press and on release; the release path below sets it back to white,
        // so it stays gray only while held.
        go.GetComponent<UISprite>().color = Color.gray;
        if (state)
        {
            // A press does nothing more; the action runs on release.
            return;
        }
        else
        {
            go.GetComponent<UISprite>().color = Color.white;

            MasterAudio.PlaySoundAndForget("Click");

            if (m_Type == 0) //AF
            {
                // When GetRemainAFPoints returns zero or less, the notice shows and m_NewValue is
                // left unchanged.
                if(EquipmentForm.GetRemainAFPoints() <= 0)
                {
                    TextEffect.Notice(TextLocalization.Language.text("EMtxt030"));
                }
                else
                {
                    // Pending points stop at zero; a press at zero only plays the click.
                    if(EquipmentForm.instance.m_NewValue[m_Idx] <= 0)
                    {
                        return;
                    }

                    EquipmentForm.instance.m_NewValue[m_Idx]--;
                    // The label now includes the pending amount: level 5, m_AFPoints 2,
                    // m_AllAFPoints 1 and m_NewValue lowered from 2 to 1 read "Lv.5(+4)".
                    m_LvTxt.text = "Lv." + ArtifactForm.instance.GetAFHave(m_Idx, 2) + "(+" + (EquipmentForm.instance.m_AFPoints[m_Idx] + EquipmentForm.instance.m_AllAFPoints + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    
                }
            }
            else if (m_Type == 1) //skill
            {
                if (EquipmentForm.GetRemainSkillPoints() <= 0)
                {
                    TextEffect.Notice(TextLocalization.Language.text("EMtxt030"));
                }
                else
                {
                    if(EquipmentForm.instance.m_NewValue[m_Idx] <= 0)
                    {
                        return;
                    }

                    EquipmentForm.instance.m_NewValue[m_Idx]--;
                    // Same rebuild as for AF, using the skill level and the skill point arrays.
                    m_LvTxt.text = "Lv." + HeroSkillForm.GetSkillLv(m_Idx) + "(+" + (EquipmentForm.instance.m_SkillPoints[m_Idx] + EquipmentForm.instance.m_AllSkillPoints + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                }
            }
            else //EM
            {
                if (EquipmentForm.GetRemainEMPoints() <= 0)
                {
                    TextEffect.Notice(TextLocalization.Language.text("EMtxt030"));
                }
                else
                {
                    if(EquipmentForm.instance.m_NewValue[m_Idx] <= 0)
                    {
                        return;
                    }

                    // After the decrement, the EM group is found with the same ranges and offsets
                    // as in SetItem, and only the level label is rewritten.
                    EquipmentForm.instance.m_NewValue[m_Idx]--;
                    if (m_Idx <= 25)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(0, m_Idx, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                    else if(m_Idx > 25 && m_Idx <= 33)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(1, m_Idx - 26, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                    else if(m_Idx > 33 && m_Idx <= 42)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(2, m_Idx - 34, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                    else if(m_Idx > 42 && m_Idx <= 49)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(3, m_Idx - 43, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                    else if(m_Idx > 49 && m_Idx <= 53)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(4, m_Idx - 50, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                    else if(m_Idx > 53 && m_Idx <= 62)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(5, m_Idx - 54, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                    else if(m_Idx > 62 && m_Idx <= 65)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(6, m_Idx - 63, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                    else if(m_Idx > 65 && m_Idx <= 68)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(7, m_Idx - 66, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                }
            }
        }
    }

    void OnAddLv (GameObject go, bool state)
    {
        go.GetComponent<UISprite>().color = Color.gray;
        if (state)
        {
            return;
        }
        else
        {
            go.GetComponent<UISprite>().color = Color.white;

            MasterAudio.PlaySoundAndForget("Click");

            if(m_Type == 0) //AF
            {
                // Rejects an empty pool before the pending values are summed.
                if(EquipmentForm.GetRemainAFPoints() <= 0)
                {
                    TextEffect.Notice(TextLocalization.Language.text("EMtxt030"));
                }
                else
                {
                    // The points still free are the remaining pool minus every entry of
                    // m_NewValue, not only this row's. Example: pool 5 with pending {2, 1, 0}
                    // leaves 2, so the increment goes ahead; if the pending values sum to 5 the
                    // result is 0 and the notice shows instead.
                    int remainPoint = EquipmentForm.GetRemainAFPoints();

                    for(int i=0; i<EquipmentForm.instance.m_NewValue.Length; i++)
                    {
                        remainPoint -= EquipmentForm.instance.m_NewValue[i];
                    }

                    if(remainPoint <= 0)
                    {
                        TextEffect.Notice(TextLocalization.Language.text("EMtxt030"));
                        return;
                    }

                    // Runs only when at least one point is free, so after this increment the
                    // pending total is at most the pool read above.
                    EquipmentForm.instance.m_NewValue[m_Idx]++;
                    m_LvTxt.text = "Lv." + ArtifactForm.instance.GetAFHave(m_Idx, 2) + "(+" + (EquipmentForm.instance.m_AFPoints[m_Idx] + EquipmentForm.instance.m_AllAFPoints + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    
                }
            }
            else if(m_Type == 1) //skill
            {
                if (EquipmentForm.GetRemainSkillPoints() <= 0)
                {
                    TextEffect.Notice(TextLocalization.Language.text("EMtxt030"));
                }
                else
                {
                    // Uses the skill pool but sums the same shared m_NewValue array as the AF
                    // branch.
                    int remainPoint = EquipmentForm.GetRemainSkillPoints();

                    for(int i=0; i<EquipmentForm.instance.m_NewValue.Length; i++)
                    {
                        remainPoint -= EquipmentForm.instance.m_NewValue[i];
                    }

                    if(remainPoint <= 0)
                    {
                        TextEffect.Notice(TextLocalization.Language.text("EMtxt030"));
                        return;
                    }

                    EquipmentForm.instance.m_NewValue[m_Idx]++;
                    m_LvTxt.text = "Lv." + HeroSkillForm.GetSkillLv(m_Idx) + "(+" + (EquipmentForm.instance.m_SkillPoints[m_Idx] + EquipmentForm.instance.m_AllSkillPoints + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                }
            }
            else //EM
            {
                if (EquipmentForm.GetRemainEMPoints() <= 0)
                {
                    TextEffect.Notice(TextLocalization.Language.text("EMtxt030"));
                }
                else
                {
                    // Same free-point check as above, against the EM pool.
                    int remainPoint = EquipmentForm.GetRemainEMPoints();

                    for(int i=0; i<EquipmentForm.instance.m_NewValue.Length; i++)
                    {
                        remainPoint -= EquipmentForm.instance.m_NewValue[i];
                    }

                    if(remainPoint <= 0)
                    {
                        TextEffect.Notice(TextLocalization.Language.text("EMtxt030"));
                        return;
                    }

                    // The label is rebuilt per EM group with the same index ranges and offsets as
                    // in SetItem.
                    EquipmentForm.instance.m_NewValue[m_Idx]++;
                    if (m_Idx <= 25)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(0, m_Idx, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                    else if(m_Idx > 25 && m_Idx <= 33)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(1, m_Idx - 26, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                    else if(m_Idx > 33 && m_Idx <= 42)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(2, m_Idx - 34, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                    else if(m_Idx > 42 && m_Idx <= 49)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(3, m_Idx - 43, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                    else if(m_Idx > 49 && m_Idx <= 53)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(4, m_Idx - 50, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                    else if(m_Idx > 53 && m_Idx <= 62)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(5, m_Idx - 54, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                    else if(m_Idx > 62 && m_Idx <= 65)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(6, m_Idx - 63, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                    else if(m_Idx > 65 && m_Idx <= 68)
                    {
                        m_LvTxt.text = "Lv." + EquipmentForm.GetEMHave(7, m_Idx - 66, 4) + "(+" + (EquipmentForm.instance.m_EMPoints[m_Idx] + EquipmentForm.instance.m_NewValue[m_Idx]) + ")";
                    }
                }
            }
        }
    }

    /// <summary>
    /// This method takes no arguments, so the call inside resolves to UnityEngine.Object.Destroy,
    /// which removes the row's GameObject at the end of the frame.
    /// </summary>
    public void Destroy()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Turns field 3 of GetEMHave into a frame sprite name: 0 and 1 give "Level1", 2 gives
    /// "Level2", and any other value, negatives included, gives "Level3".
    /// </summary>
    public string SetEMFrom(int i_EMlevel)
    {
        if(i_EMlevel == 0 || i_EMlevel == 1)
        {
            return "Level1";
        }
        else if(i_EMlevel == 2)
        {
            return "Level2";
        }
        else
        {
            return "Level3";
        }
    }

    /// <summary>
    /// Takes the number parsed from GetAFHave field 0 and picks the AF icon sprite for it.
    /// </summary>
    private void SetAFIcon(int i_AFNumber)
    {
        // Every AF row uses this one frame sprite, whatever its number.
        m_From.spriteName = "ca1d";

        // Numbers 0 to 29 each choose one icon sprite; any other number leaves m_AFIcon showing
        // its previous sprite.
        if(i_AFNumber == 0)
        { 
            m_AFIcon.spriteName = "IT3027";
        }
        else if (i_AFNumber == 1)
        {
            m_AFIcon.spriteName = "IT3028";
        }
        else if (i_AFNumber == 2)
        {
            m_AFIcon.spriteName = "IT3057";
        }
        else if (i_AFNumber == 3)
        {
            m_AFIcon.spriteName = "IT3029";
        }
        else if (i_AFNumber == 4)
        {
            m_AFIcon.spriteName = "IT3058";
        }
        else if (i_AFNumber == 5)
        {
            m_AFIcon.spriteName = "IT3026";
        }
        else if (i_AFNumber == 6)
        {
            m_AFIcon.spriteName = "IT3069";
        }
        else if (i_AFNumber == 7)
        {
            m_AFIcon.spriteName = "IT3031";
        }
        else if (i_AFNumber == 8)
        {
            m_AFIcon.spriteName = "IT3056";
        }
        else if (i_AFNumber == 9)
        {
            m_AFIcon.spriteName = "IT3030";
        }
        else if (i_AFNumber == 10)
        {
            m_AFIcon.spriteName = "IT3060";
        }
        else if (i_AFNumber == 11)
        {
            m_AFIcon.spriteName = "IT1004";
        }
        else if (i_AFNumber == 12)
        {
            m_AFIcon.spriteName = "IT3020";
        }
        else if (i_AFNumber == 13)
        {
            m_AFIcon.spriteName = "IT3070";
        }
        else if (i_AFNumber == 14)
        {
            m_AFIcon.spriteName = "IT3066";
        }
        else if (i_AFNumber == 15)
        {
            m_AFIcon.spriteName = "IT2015";
        }
        else if (i_AFNumber == 16)
        {
            m_AFIcon.spriteName = "IT2016";
        }
        else if (i_AFNumber == 17)
        {
            m_AFIcon.spriteName = "IT3038";
        }
        else if (i_AFNumber == 18)
        {
            m_AFIcon.spriteName = "IT0001";
        }
        else if (i_AFNumber == 19)
        {
            m_AFIcon.spriteName = "IT3049";
        }
        else if (i_AFNumber == 20)
        {
            m_AFIcon.spriteName = "IT2014";
        }
        else if (i_AFNumber == 21)
        {
            m_AFIcon.spriteName = "IT0002";
        }
        else if (i_AFNumber == 22)
        {
            m_AFIcon.spriteName = "IT3032";
        }
        else if (i_AFNumber == 23)
        {
            m_AFIcon.spriteName = "IT2011";
        }
        else if (i_AFNumber == 24)
        {
            m_AFIcon.spriteName = "IT3012";
        }
        else if (i_AFNumber == 25)
        {
            m_AFIcon.spriteName = "IT3071";
        }
        else if (i_AFNumber == 26)
        {
            m_AFIcon.spriteName = "IT0003";
        }
        else if (i_AFNumber == 27)
        {
            m_AFIcon.spriteName = "IT3001";
        }
        else if (i_AFNumber == 28)
        {
            // Near the end of the table: after 29, no branch matches.
            m_AFIcon.spriteName = "IT4062";
        }
        else if (i_AFNumber == 29)
        {
            m_AFIcon.spriteName = "IT3064";
        }
    }
}
