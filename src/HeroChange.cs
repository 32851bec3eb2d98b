/*
 * Drives a hero-switch panel. Each button is named C0 to C3, and any other name stands for the
 * fifth hero. A short click switches to that hero, and holding the button for 0.6 seconds opens an
 * info card describing the hero's timed skill. A switch stores the new hero index and a six-value
 * multiplier array, writes a cooldown end time 60 seconds ahead, and starts three coroutines side
 * by side: ChangeSkillCoolDown drains the button masks, ChangeSkillBuff applies and later reverts
 * the hero's buff, and BuffShow plays the effects and background fade.
 * HeroSkillForm.m_ChangeHeroState is the shared gate: 1 blocks further switches until the cooldown
 * coroutine sets it back to 0, and SkillOrBuffStop lets outside code hide the panel and undo an
 * active buff.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using DarkTonic.MasterAudio;
using UnityEngine;

public class HeroChange : MonoBehaviour
{
    public UISprite m_BG;
    public GameObject[] m_ChangeHeroBtn;
    /// <summary>
    /// Cooldown overlays, one per button; ChangeSkillCoolDown lowers their fillAmount from 1 to 0
    /// across the 60-second cooldown.
    /// </summary>
    public UISprite[] m_ChangeCoolDownMask;
    public UISprite[] m_ChangeLock;

    public GameObject m_BuffObj;
    public UISprite m_BuffIcon;
    public UILabel m_BuffTimeTxt;
    public UIGrid m_BuffGrid;
    /// <summary>
    /// Buff icon sprite names, indexed directly by PxTapGameControl.instance.m_Character, so the
    /// hero index must stay within 0 to 4.
    /// </summary>
    private string[] m_HeadIcon = { "00", "01", "02", "03", "04" };
    private string[] m_HeadBtnIcon = { "B00", "B01", "B02", "B03", "B04" };

    public UIGrid m_Grid;
    /// <summary>
    /// Background tint chosen by ChangeSkillBuff with alpha 0; BuffShow reuses its RGB while fading
    /// the alpha in and out, so it must be set before BuffShow starts.
    /// </summary>
    private Color m_color;

    public UILabel m_HeroName;
    public UILabel m_GetCondition;
    public UILabel m_GetSkill;
    public UISprite[] m_HeroTexture;
    public GameObject m_HeroInfo;
    /// <summary>
    /// Press-and-hold state shared by OnPressHeroInfo, ShowInfo and OnClickChangeHero: seconds held
    /// so far, whether the button is still down, and whether this hold opened the info card.
    /// </summary>
    float m_Infotime = 0;
    bool m_isBtn = false;
    bool m_isInfo = false;
    /// <summary>
    /// Readies the panel each time it is opened. The panel is activated in both branches, and when
    /// there is at most one hero and the saved NowHeros is 1 or less, NowHeros is reset to 0. Hold
    /// state is cleared and any open info card is hidden, so a stale card cannot keep blocking
    /// clicks through m_isInfo.
    /// </summary>
    public void Init()
    {
        if (ElbeTix.GameServer.playerStats["HeroCount"].AsInt > 1)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            if ((int)PXSave.instance.NowHeros <= 1)
            {
                int NowHero = 0;
                PXSave.instance.NowHeros = NowHero;
            }
            this.gameObject.SetActive(true);
        }
        m_ChangeHeroBtn[0].SetActive(true);
        m_Grid.enabled = true;
        m_Infotime = 0;
        m_isBtn = false;
        m_isInfo = false;
        if (m_HeroInfo.activeInHierarchy)
        {
            m_HeroInfo.SetActive(false);
        }
        // State 0 means no cooldown, so the masks are hidden; otherwise the countdown coroutine is
        // restarted, because deactivating the GameObject stops the coroutines it was running.
        if (HeroSkillForm.instance.m_ChangeHeroState == 0)
        {
            for (int i = 0; i < m_ChangeCoolDownMask.Length; i++)
            {
                m_ChangeCoolDownMask[i].SetActive(false);
            }
        }
        else
        {
            StartCoroutine(ChangeSkillCoolDown());
        }
        // Every button gets both handlers; a press starts the hold timer, and the click that
        // follows the release is ignored if that hold opened the info card.
        for (int i = 0; i < m_ChangeHeroBtn.Length; i++)
        {
            UIEventListener.Get(m_ChangeHeroBtn[i]).onClick = OnClickChangeHero;
        }
        for (int i = 0; i < m_ChangeHeroBtn.Length; i++)
        {
            UIEventListener.Get(m_ChangeHeroBtn[i]).onPress = OnPressHeroInfo;
        }
    }

    /// <summary>
    /// Same activation and NowHeros reset as Init, but leaves handlers, hold state and cooldown
    /// masks untouched.
    /// </summary>
    public void SetUI()
    {
        if (ElbeTix.GameServer.playerStats["HeroCount"].AsInt > 1)
        {
            this.gameObject.SetActive(true);

        }
        else
        {
            if ((int)PXSave.instance.NowHeros <= 1)
            {
                int NowHero = 0;
                PXSave.instance.NowHeros = NowHero;
            }
            this.gameObject.SetActive(true);
        }
        m_Grid.enabled = true;
    }
    /// <summary>
    /// On press down the hold counters are reset and a new ShowInfo starts for this button's name;
    /// on release, clearing m_isBtn ends ShowInfo's first loop on its next pass.
    /// </summary>
    void OnPressHeroInfo(GameObject go, bool state)
    {
        if (state == true)
        {
            m_isInfo = false;
            m_isBtn = true;
            m_Infotime = 0;
            StartCoroutine(ShowInfo(go.name));
        }
        else
        {
            m_isBtn = false;
        }
    }

    /// <summary>
    /// Counts held time frame by frame, and once 0.6 seconds have passed it fills and shows the
    /// info card, rebuilding it each frame while the button stays down. After release it polls
    /// every half second until the card is hidden elsewhere, then clears m_isInfo so clicks work
    /// again. A release before 0.6 seconds finds the card hidden and exits at once.
    /// </summary>
    IEnumerator ShowInfo(string _btnName)
    {
        while (m_isBtn == true)
        {
            if (m_Infotime >= 0.6f)
            {
                for (int i = 0; i < m_HeroTexture.Length; i++)
                {
                    m_HeroTexture[i].SetActive(false);
                }

                // Each text fills the placeholders [skillname], [oz], [timeUD] and [timeCD]; the
                // [oz] values use the same formulas ChangeSkillBuff applies, and [timeCD] is the
                // 60-second cooldown set in OnClickChangeHero.
                switch (_btnName)
                {

                    case "C0":
                        m_HeroName.text = TextLocalization.Language.text("cohtap703");
                        m_HeroTexture[0].SetActive(true);
                        m_GetCondition.text = TextLocalization.Language.text("cohtap700");
                        // The first hero's card shows a fixed 5 for [timeUD] instead of
                        // m_ChangeHeroDurationTime.
                        m_GetSkill.text = TextLocalization.Language.text("cohtap750").Replace("[skillname]", TextLocalization.Language.text("cohtap701")) + "\n" +
                            TextLocalization.Language.text("cohtap702") + "\n" +
                            TextLocalization.Language.text("cohtap751").Replace("[timeUD]", 5 + "").Replace("[timeCD]", 60 + "");
                        break;

                    case "C1":
                        m_HeroName.text = TextLocalization.Language.text("cohtap713");
                        m_HeroTexture[1].SetActive(true);
                        m_GetCondition.text = TextLocalization.Language.text("cohtap710");
                        m_GetSkill.text = TextLocalization.Language.text("cohtap750").Replace("[skillname]", TextLocalization.Language.text("cohtap711")) + "\n" +
                            TextLocalization.Language.text("cohtap712").Replace("[oz]", ACValue.instance.SetString(PetForm.GetMaxPetDPS())) + "\n" +
                            TextLocalization.Language.text("cohtap751").Replace("[timeUD]", HeroSkillForm.instance.m_ChangeHeroDurationTime + "").Replace("[timeCD]", 60 + "");
                        break;

                    case "C2":
                        m_HeroName.text = TextLocalization.Language.text("cohtap723");
                        m_HeroTexture[2].SetActive(true);
                        m_GetCondition.text = TextLocalization.Language.text("cohtap720");
                        // [oz] is the highest artifact level divided by 100, floored, but at least
                        // 1: a level of 250 gives 2, and a level of 60 gives 1.
                        m_GetSkill.text = TextLocalization.Language.text("cohtap750").Replace("[skillname]", TextLocalization.Language.text("cohtap721")) + "\n" +
                         TextLocalization.Language.text("cohtap722").Replace("[oz]" , Mathf.Max(1, Mathf.FloorToInt(ArtifactForm.instance.GetMaxAFLevel()/100)).ToString()) + "\n" +
                         TextLocalization.Language.text("cohtap751").Replace("[timeUD]", HeroSkillForm.instance.m_ChangeHeroDurationTime + "").Replace("[timeCD]", 60 + "");
                        break;

                    case "C3":
                        m_HeroName.text = TextLocalization.Language.text("cohtap733");
                        m_HeroTexture[3].SetActive(true);
                        m_GetCondition.text = TextLocalization.Language.text("cohtap730");
                        // The summed equipment level over 50, floored, but at least 1: 120 gives
                        // 2, and 30 gives 1.
                        m_GetSkill.text = TextLocalization.Language.text("cohtap750").Replace("[skillname]", TextLocalization.Language.text("cohtap731")) + "\n" +
                           TextLocalization.Language.text("cohtap732").Replace("[oz]", Mathf.Max(1, Mathf.FloorToInt((int)EquipmentForm.GetAllLv() / 50)).ToString()) + "\n" +
                           TextLocalization.Language.text("cohtap751").Replace("[timeUD]", HeroSkillForm.instance.m_ChangeHeroDurationTime + "").Replace("[timeCD]", 60 + "");
                        break;

                    default:
                        m_HeroName.text = TextLocalization.Language.text("cohtap743");
                        m_HeroTexture[4].SetActive(true);
                        m_GetCondition.text = TextLocalization.Language.text("cohtap740");
                        // Reincarnation count over 20, floored, but at least 1: 45 gives 2.
                        m_GetSkill.text = TextLocalization.Language.text("cohtap750").Replace("[skillname]", TextLocalization.Language.text("cohtap741")) + "\n" +
                          TextLocalization.Language.text("cohtap742").Replace("[oz]" , System.Math.Max(1, System.Math.Floor((double)PXSave.instance.ReincarnCount / 20)).ToString()) + "\n" +
                          TextLocalization.Language.text("cohtap751").Replace("[timeUD]", HeroSkillForm.instance.m_ChangeHeroDurationTime + "").Replace("[timeCD]", 60+ "");
                        break;

                }
                // Setting m_isInfo makes the click fired on release return early, so holding for
                // info never switches heroes. The card's visibility follows m_isBtn, which is
                // still true inside this loop.
                m_isInfo = true;
                m_HeroInfo.SetActive(m_isBtn);
            }
            else
            {
                m_Infotime += Time.deltaTime;
            }
            yield return new WaitForEndOfFrame();
        }
        while (m_isBtn == false)
        {
            if (!m_HeroInfo.activeInHierarchy)
            {
                m_isInfo = false;
                break;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Switches to the clicked hero unless a hold opened the info card or the 60-second cooldown is
    /// active (state 1). Choosing the hero already active plays a sound and shows a notice, but
    /// starts no cooldown.
    /// </summary>
    void OnClickChangeHero(GameObject go)
    {
        if (m_isInfo == true || HeroSkillForm.instance.m_ChangeHeroState == 1)
        {
            return;
        }
        for (int i = 0; i < m_HeroTexture.Length; i++)
        {
            m_HeroTexture[i].SetActive(false);
        }

        switch (go.name)
        {
            // Each case stores the hero index that the buff coroutines read, plus a six-value
            // multiplier array. The first hero keeps all values at 1, while the others lower most
            // slots to 0.95 and raise either one slot to 1.25 or two slots to 1.1.
            case "C0":
                if (PxTapGameControl.instance.m_Character == 0)
                {
                    MasterAudio.PlaySoundAndForget("ShowPetDeathUI");
                    TextEffect.Notice(TextLocalization.Language.text("cohtap601"));
                    return;
                }
                PxTapGameControl.instance.m_Character = 0;
                HeroSkillForm.instance.m_HeroAddition = new float[] { 1f, 1f, 1f, 1f, 1f, 1f };
                break;
            case "C1":
                if (PxTapGameControl.instance.m_Character == 1)
                {
                    MasterAudio.PlaySoundAndForget("ShowPetDeathUI");
                    TextEffect.Notice(TextLocalization.Language.text("cohtap601"));
                    return;
                }
                PxTapGameControl.instance.m_Character = 1;
                HeroSkillForm.instance.m_HeroAddition = new float[] { 0.95f, 0.95f, 0.95f, 1.25f, 0.95f, 0.95f };
                break;
            case "C2":
                if (PxTapGameControl.instance.m_Character == 2)
                {
                    MasterAudio.PlaySoundAndForget("ShowPetDeathUI");
                    TextEffect.Notice(TextLocalization.Language.text("cohtap601"));
                    return;
                }
                PxTapGameControl.instance.m_Character = 2;
                HeroSkillForm.instance.m_HeroAddition = new float[] { 0.95f, 0.95f, 0.95f, 0.95f, 0.95f, 1.25f };
                break;
            case "C3":
                if (PxTapGameControl.instance.m_Character == 3)
                {
                    MasterAudio.PlaySoundAndForget("ShowPetDeathUI");
                    TextEffect.Notice(TextLocalization.Language.text("cohtap601"));
                    return;
                }
                PxTapGameControl.instance.m_Character = 3;
                HeroSkillForm.instance.m_HeroAddition = new float[] { 0.95f, 0.95f, 1.1f, 0.95f, 1.1f, 0.95f };
                break;
            default:
                if (PxTapGameControl.instance.m_Character == 4)
                {
                    MasterAudio.PlaySoundAndForget("ShowPetDeathUI");
                    TextEffect.Notice(TextLocalization.Language.text("cohtap601"));
                    return;
                }
                PxTapGameControl.instance.m_Character = 4;
                HeroSkillForm.instance.m_HeroAddition = new float[] { 1.1f, 1.1f, 0.95f, 0.95f, 0.95f, 0.95f };
                break;

        
        }
        // The cooldown end is stored as a string 60 seconds past server time; ChangeSkillCoolDown
        // parses it back and scales its masks by the same 60000 ms.
        HeroSkillForm.instance.m_ChangeHeroUsageTime = ElbeTix.GameServer.ServerTime.AddSeconds(60).ToString();
        // State 1 must be set before the cooldown coroutine starts, because its loop runs only
        // while the state is 1.
        HeroSkillForm.instance.m_ChangeHeroState = 1;
        StartCoroutine(ChangeSkillCoolDown());
        StartCoroutine(ChangeSkillBuff());
        HeroCharacter.ChangeHero();
    }


    /// <summary>
    /// Applies the new hero's timed buff, shows a mm:ss countdown, then reverts the buff. The
    /// duration is 7.7 seconds for hero 0 and m_ChangeHeroDurationTime for the others, measured
    /// against server time, so the end point is fixed when the coroutine starts.
    /// </summary>
    IEnumerator ChangeSkillBuff()
    {
        m_BuffObj.SetActive(true);
        m_BuffGrid.enabled = true;
        m_BuffIcon.spriteName = m_HeadIcon[PxTapGameControl.instance.m_Character];
        float _time = PxTapGameControl.instance.m_Character == 0 ? 7.7f : HeroSkillForm.instance.m_ChangeHeroDurationTime;
        DateTime _St = ElbeTix.GameServer.ServerTime.AddSeconds(_time);
        TimeSpan _Et = _St.Subtract(ElbeTix.GameServer.ServerTime);

        // Each hero writes its bonus into a HeroForm field and refreshes the affected UI; hero 2
        // re-runs SetLevelUP on each owned artifact item after setting the bonus, and again at the
        // end after clearing it.
        switch (PxTapGameControl.instance.m_Character)
        {
            case 0:
                m_color = new Color(0.44f, 0, 0.27f, 0);
                break;
            case 1:
                HeroForm.instance.m_ChangeBuffPetDPS = PetForm.GetMaxPetDPS();
                PxTapGameControl.instance.UIUpdateNOW();
                m_color = new Color(0.68f, 0.26f, 0.26f, 0);
                break;
            case 2:
                HeroForm.instance.m_ChangeBuffAFLeveUp = Mathf.Max(1, Mathf.FloorToInt(ArtifactForm.instance.GetMaxAFLevel()/100));
                for (int i = 0; i < ArtifactForm.instance.GetAFHaveCount(); i++)
                {
                    PxTapGameControl.instance.m_Clontrol.m_ArtifactField.m_AFItem[i].SetLevelUP();
                }
                PXHUD.instance.m_AFAllDPS.text = ArtifactForm.instance.GetAllAFDPS() + "%";
                m_color = new Color(0f, 0f, 0f, 0);
                break;
            case 3:
                HeroForm.instance.m_ChangeBuffEMAby = (float)Mathf.Max(1, Mathf.FloorToInt((int)EquipmentForm.GetAllLv() / 50));
                EquipmentForm.SetEMAby();
                PxTapGameControl.instance.UIUpdateNOW();
                PXHUD.instance.AllUpdateHUD();
                m_color = new Color(0.49f, 0.78f, 0.99f, 0);
                break;
            default:
                HeroForm.instance.m_ChangeBuffSkillLevel = (int)System.Math.Max(1, System.Math.Floor((double)PXSave.instance.ReincarnCount / 20));
                PxTapGameControl.instance.UIUpdateNOW();
                m_color = new Color(0.07f, 0.6f, 0.33f, 0);
                break;
        }

        NguiUtil.SetColor(m_BG, m_color);
        m_BG.SetActive(true);
        // BuffShow computes its own end time, 7 seconds for hero 0, so hero 0's background starts
        // fading out about 0.7 seconds before its hit lands below.
        StartCoroutine(BuffShow());
        yield return new WaitForSeconds(1f);
        // Polls every fixed update; for hero 1 the pet DPS bonus is re-read whenever the maximum
        // pet DPS changes during the buff.
        while (_Et.TotalMilliseconds > 0)
        {
            if(PxTapGameControl.instance.m_Character == 1 && HeroForm.instance.m_ChangeBuffPetDPS != PetForm.GetMaxPetDPS())
            {
                HeroForm.instance.m_ChangeBuffPetDPS = PetForm.GetMaxPetDPS();
                PxTapGameControl.instance.UIUpdateNOW();
            }
            _Et = _St.Subtract(ElbeTix.GameServer.ServerTime);
            // Remaining time as minutes and seconds: 125 seconds shows 02:05.
            m_BuffTimeTxt.text = ((int)_Et.TotalSeconds / 60).ToString("00") + ":" + ((int)_Et.TotalSeconds % 60).ToString("00");
            yield return new WaitForFixedUpdate();
        }
        switch (PxTapGameControl.instance.m_Character)
        {
            case 0:
                // Hero 0's buff ends with a hit worth half the current monster's HP, but only
                // while the touch panel is active; otherwise nothing happens.
                double _Damage = PxTapGameControl.instance.m_NowBakemono.m_HP * 0.5;
                if (PxTapGameControl.instance.m_TouchPanel.activeSelf)
                {
                    MasterAudio.PlaySoundAndForget("Buff0Hit");
                    PxTapGameControl.instance.m_NowBakemono.IsDamage(2, _Damage, 1f, false, false, false, false);
                    PxTapGameControl.instance.BakemonoisDeath(PxTapGameControl.instance.m_NowBakemono.m_HP);
                    FloatTextPanel.FloatShow(ACValue.instance.SetString(_Damage), 75, 4,
                          new Vector3(0, 500, 0), 1.2f, 0.7f, new Vector3(0, 200, 0));
                    double _Money = PxTapGameControl.instance.m_BossMoney * 0.5;
                    // Coin count: below 15 money it is the money truncated, so 10.6 gives 10;
                    // otherwise it depends only on m_isType, for example 9 + 3 * 2 = 15 when
                    // m_isType is 1.
                    int _Qt = _Money < 15 ? (int)_Money : 9 + 3 * (PxTapGameControl.instance.m_isType + 1);
                    SprayCGValue.instance.SetCoin((_Qt), _Money, RectTransformUtility.WorldToScreenPoint(Camera.main, PxTapGameControl.instance.m_NowBakemono.transform.position));
                    MasterAudio.PlaySoundAndForget("Buff0Show");
                }
                break;
            // The other heroes put their buff field back to its neutral value (0, or 1 for the
            // equipment multiplier) and refresh the UI, as SkillOrBuffStop(false) also does.
            case 1:
                HeroForm.instance.m_ChangeBuffPetDPS = 0d;
                PxTapGameControl.instance.UIUpdateNOW();
                break;
            case 2:
                HeroForm.instance.m_ChangeBuffAFLeveUp = 0;
                for (int i = 0; i < ArtifactForm.instance.m_AFHaveCount; i++)
                {
                    PxTapGameControl.instance.m_Clontrol.m_ArtifactField.m_AFItem[i].SetLevelUP();
                }
                PXHUD.instance.m_AFAllDPS.text = ArtifactForm.instance.GetAllAFDPS() + "%";
                break;
            case 3:
                HeroForm.instance.m_ChangeBuffEMAby = 1f;
                EquipmentForm.SetEMAby();
                PxTapGameControl.instance.UIUpdateNOW();
                PXHUD.instance.AllUpdateHUD();
                break;
            default:
                HeroForm.instance.m_ChangeBuffSkillLevel = 0;
                PxTapGameControl.instance.UIUpdateNOW();
                break;
        }

        m_BuffObj.SetActive(false);
        m_BuffGrid.enabled = true;
    }

    /// <summary>
    /// Plays the visual side of the buff. After one second it opens the hero's secondary effect and
    /// cast sound, fades the tinted background in, and opens the main effect. It then waits out the
    /// duration, closes both effects, and fades the background out before hiding it.
    /// </summary>
    IEnumerator BuffShow()
    {
        float _time = PxTapGameControl.instance.m_Character == 0 ? 7f : HeroSkillForm.instance.m_ChangeHeroDurationTime;
        DateTime _St = ElbeTix.GameServer.ServerTime.AddSeconds(_time);
        TimeSpan _Et = _St.Subtract(ElbeTix.GameServer.ServerTime);

        yield return new WaitForSeconds(1f);
        // All four secondary effects are fetched from the pool, but only the current hero's is
        // opened; hero 0 has none.
        GFXS _Buff1s = ObjectPool.instance.GetObj<GFXS>("Buff1s");
        GFXS _Buff2s = ObjectPool.instance.GetObj<GFXS>("Buff2s");
        GFXS _Buff3s = ObjectPool.instance.GetObj<GFXS>("Buff3s");
        GFXS _Buff4s = ObjectPool.instance.GetObj<GFXS>("Buff4s");

        if (PxTapGameControl.instance.m_Character == 1)
        {
            _Buff1s.SetOpen(Vector3.zero);
        }
        else if (PxTapGameControl.instance.m_Character == 2)
        {
            _Buff2s.SetOpen(Vector3.zero);
        }
        else if (PxTapGameControl.instance.m_Character == 3)
        {
            _Buff3s.SetOpen(Vector3.zero);
        }
        else if (PxTapGameControl.instance.m_Character == 4)
        {
            _Buff4s.SetOpen(Vector3.zero);
        }
        
        if (PxTapGameControl.instance.m_Character != 0)
        {
            MasterAudio.PlaySoundAndForget("Buff" + PxTapGameControl.instance.m_Character + "Cast");
        }
        
        // Alpha climbs by 0.047 every 0.1 seconds until it passes 0.45, about ten steps, so the
        // fade-in takes roughly one second and peaks near 0.42.
        for (float i = 0; i <= 0.45f; i += 0.047f)
        {
            NguiUtil.SetColor(m_BG, new Color(m_color.r, m_color.g, m_color.b, i));
            yield return new WaitForSeconds(0.1f);
        }
        GFX _Buff0 = ObjectPool.instance.GetObj<GFX>("Buff0");
        GFXS _Buff1 = ObjectPool.instance.GetObj<GFXS>("Buff1");
        GFXS _Buff2 = ObjectPool.instance.GetObj<GFXS>("Buff2");
        GFXS _Buff3 = ObjectPool.instance.GetObj<GFXS>("Buff3");
        GFXS _Buff4 = ObjectPool.instance.GetObj<GFXS>("Buff4");
        switch (PxTapGameControl.instance.m_Character)
        {
            // Hero 0 plays its cast sound here with its main effect, while the other heroes played
            // theirs with the secondary effect above.
            case 0:
                _Buff0.Setup(Vector3.zero);
                MasterAudio.PlaySoundAndForget("Buff" + PxTapGameControl.instance.m_Character + "Cast");
                break;
            case 1:
                _Buff1.SetOpen(Vector3.zero);
                break;
            case 2:
                _Buff2.SetOpen(Vector3.zero);
                break;
            case 3:
                _Buff3.SetOpen(Vector3.zero);
                break;
            default:
                _Buff4.SetOpen(Vector3.zero);
                break;
        }
        yield return new WaitForSeconds(0.5f);
        while (_Et.TotalMilliseconds > 0)
        {
            _Et = _St.Subtract(ElbeTix.GameServer.ServerTime);
            yield return new WaitForFixedUpdate();
        }
        // Hero 0's effect is started through GFX.Setup and is not closed here.
        switch (PxTapGameControl.instance.m_Character)
        {
            case 0:

                break;
            case 1:
                _Buff1.SetClose();
                _Buff1s.SetClose();
                break;
            case 2:
                _Buff2.SetClose();
                _Buff2s.SetClose();
                break;
            case 3:
                _Buff3.SetClose();
                _Buff3s.SetClose();
                break;
            default:
                _Buff4.SetClose();
                _Buff4s.SetClose();
                break;
        }

        // Reverse fade from 0.45 down to near 0 in the same 0.047 steps.
        for (float i = 0.45f; i >= 0; i -= 0.047f)
        {
            NguiUtil.SetColor(m_BG, new Color(m_color.r, m_color.g, m_color.b, i));
            yield return new WaitForSeconds(0.1f);
        }

        m_BG.SetActive(false);
    }

    /// <summary>
    /// Drains the cooldown masks until the stored end time passes, then hides them and sets the
    /// state to 0, which re-enables switching. It also ends at once with state 0 if no end time is
    /// stored. Each copy started by Init, OnClickChangeHero or SkillOrBuffStop exits once the state
    /// leaves 1.
    /// </summary>
    IEnumerator ChangeSkillCoolDown()
    {
        for (int i = 0; i < m_ChangeCoolDownMask.Length; i++)
        {
            m_ChangeCoolDownMask[i].fillAmount = 1;
            m_ChangeCoolDownMask[i].SetActive(true);
        }
        while (HeroSkillForm.instance.m_ChangeHeroState == 1)
        {
            
            if (HeroSkillForm.instance.m_ChangeHeroUsageTime == string.Empty || HeroSkillForm.instance.m_ChangeHeroUsageTime == null)
            {
                for (int i = 0; i < m_ChangeCoolDownMask.Length; i++)
                {
                    m_ChangeCoolDownMask[i].fillAmount = 0;
                    m_ChangeCoolDownMask[i].SetActive(false);
                }
                HeroSkillForm.instance.m_ChangeHeroState = 0;
                break;
            }
            
            DateTime _cdtime = System.Convert.ToDateTime(HeroSkillForm.instance.m_ChangeHeroUsageTime);
            TimeSpan _all = _cdtime.Subtract(ElbeTix.GameServer.ServerTime);
            for (int i = 0; i < m_ChangeCoolDownMask.Length; i++)
            {
                // Fill is the remaining milliseconds over 60000: 30 seconds left gives 0.5.
                m_ChangeCoolDownMask[i].fillAmount = (float)_all.TotalMilliseconds / 60000f;
            }
            if (_all.TotalMilliseconds <= 0)
            {
                for (int i = 0; i < m_ChangeCoolDownMask.Length; i++)
                {
                    m_ChangeCoolDownMask[i].fillAmount = 0;
                    m_ChangeCoolDownMask[i].SetActive(false);
                }
                HeroSkillForm.instance.m_ChangeHeroState = 0;
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// With true, shows the panel, hides the buff strip and resumes the cooldown display if it is
    /// still active. With false, it undoes the current hero's buff values like the end of
    /// ChangeSkillBuff, though hero 0 gets no hit. It then closes the pooled effects named for that
    /// hero, stops the cast sound, and hides the background and the panel. Deactivating the
    /// GameObject also stops this component's running coroutines, so their own end-of-buff revert
    /// does not run.
    /// </summary>
    public void SkillOrBuffStop(bool i_Value)
    {
        if (i_Value)
        {
            gameObject.SetActive(true);

            m_BuffObj.SetActive(false);
            if (HeroSkillForm.instance.m_ChangeHeroState == 1)
            {
                StartCoroutine(ChangeSkillCoolDown());
            }
        }
        else
        {
            // Both stay null for hero 0, so the null checks below skip closing anything.
            GFXS _Buff = null;
            GFXS _Buff2 = null;
            switch (PxTapGameControl.instance.m_Character)
            {
                case 0:
                    break;
                case 1:
                    HeroForm.instance.m_ChangeBuffPetDPS = 0;
                    _Buff = ObjectPool.instance.GetObj<GFXS>("Buff1");
                    _Buff2 = ObjectPool.instance.GetObj<GFXS>("Buff1s");
                    break;
                case 2:
                    HeroForm.instance.m_ChangeBuffAFLeveUp = 0;
                    for (int i = 0; i < ArtifactForm.instance.m_AFHaveCount; i++)
                    {
                        PxTapGameControl.instance.m_Clontrol.m_ArtifactField.m_AFItem[i].SetLevelUP();
                    }
                    PXHUD.instance.m_AFAllDPS.text = ArtifactForm.instance.GetAllAFDPS() + "%";
                    _Buff = ObjectPool.instance.GetObj<GFXS>("Buff2");
                    _Buff2 = ObjectPool.instance.GetObj<GFXS>("Buff2s");
                    break;
                case 3:
                    HeroForm.instance.m_ChangeBuffEMAby = 1f;
                    EquipmentForm.SetEMAby();
                    PXHUD.instance.AllUpdateHUD();
                    _Buff = ObjectPool.instance.GetObj<GFXS>("Buff3");
                    _Buff2 = ObjectPool.instance.GetObj<GFXS>("Buff3s");
                    break;
                default:
                    HeroForm.instance.m_ChangeBuffSkillLevel = 0;
                    _Buff = ObjectPool.instance.GetObj<GFXS>("Buff4");
                    _Buff2 = ObjectPool.instance.GetObj<GFXS>("Buff4s");
                    break;
            }
            PxTapGameControl.instance.UIUpdateNOW();

            if (PxTapGameControl.instance.m_Character != 0)
            {
                MasterAudio.StopAllOfSound("Buff" + PxTapGameControl.instance.m_Character + "Cast");
            }

            if (_Buff != null)
            {
                _Buff.SetClose();
            }
            if (_Buff2 != null)
            {
                _Buff2.SetClose();
            }
            m_BG.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
