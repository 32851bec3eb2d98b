/*
 * Runs one skill button of the hero skill bar. It reads and writes the per-skill state, usage time
 * and level kept in HeroSkillForm. Clicking the button while it is ready starts a timed effect
 * coroutine, and that coroutine hands off to SkillCDTime, which counts down to a stored server
 * time. The state codes are 0 (all hidden), 1 (icon only, clickable), 2 (effect running), 3
 * (cooling down) and 4 (boosted by BuffSkill, clicks ignored). SetSkill and SkillOrBuffStop
 * rebuild the visuals from the stored state, and BuffSkill runs a half-length boost variant for
 * skills 1 to 5. Effects change shared game values such as crit, pet buff, damage buff and touch
 * coin, and undo the change when they finish.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using ElbeTix;
using System;
using System.Collections;
using System.Collections.Generic;

public class HeroSkill : MonoBehaviour
{
    public UISprite m_SkillIconUI;                  //技能的ICON
    public UILabel m_TimeTxtUI;                     //倒数时间
    public UISprite m_CDMaskUI;                     //冷却遮罩
    public UISprite m_StartMaskUI;                  //开始遮罩
    public UISprite m_BuffMaskUI;                   //增益遮罩
    /// <summary>
    /// Index 0 to 5 into the HeroSkillForm per-skill arrays. It decides which of Skill1 to Skill6 a
    /// click starts, which SkillMessage text the tooltip gets, and which buff slot BuffSkill uses
    /// (this index minus one).
    /// </summary>
    public int m_SkillNumber;
    public AnimationCurve m_MoveCurve;              //滚动曲线
    /// <summary>
    /// Slot n-1 of m_BuffSkill, m_BuffTimeTxt and m_BuffIcon belongs to skill n. Skill 0 has no
    /// slot because BuffSkill returns early for it, so each array needs five entries.
    /// </summary>
    public GameObject[] m_BuffSkill;                //双击触发
    public UILabel[] m_BuffTimeTxt;                 //双击触发
    public UISprite[] m_BuffIcon;                   //双击ICON
    /// <summary>
    /// BuffSkill and every Buff coroutine set this to enabled whenever a buff panel is shown or
    /// hidden.
    /// </summary>
    public UIGrid m_Grid;
    /// <summary>
    /// SkillCDTime sets this true when it starts and sets it false only when the countdown reaches
    /// zero. It stops a second countdown from starting. Buff endings and SkillOrBuffStop read it to
    /// decide whether to return to state 3. It also stays true when a state change or a deactivated
    /// object interrupts the countdown.
    /// </summary>
    public bool m_isCD;                             //是否在冷却中
    /// <summary>
    /// True while a Buff coroutine runs. SetSkill uses it in state 4 to tell a live boost from a
    /// stale one. Buff endings and SkillOrBuffStop clear it.
    /// </summary>
    private bool m_isBuff;                          //按钮状态
    /// <summary>
    /// True while the icon is held down. ShowInfo polls it every frame to switch between its show
    /// and hide phases.
    /// </summary>
    private bool m_isInfo;                          //按钮状态
    /// <summary>
    /// Shared timer for ShowInfo. It counts up to 0.6 s while the icon is held, then counts down to
    /// -1 s after release before the tooltip hides.
    /// </summary>
    private float m_infotime;                       //计时控制

    /// <summary>
    /// Sets the sprite for the given hero and wires the click and press handlers. Assigning the
    /// handlers with = replaces any earlier ones, so calling this again does not stack callbacks.
    /// It then shows the UI parts that match the stored state, and in some states it moves that
    /// state on.
    /// </summary>
    public void SetSkill(int i_heronumber)
    {
        m_SkillIconUI.spriteName = HeroSkillForm.GetSkillIconName(i_heronumber, m_SkillNumber);
        UIEventListener.Get(m_SkillIconUI.gameObject).onClick = OnSkill;
        UIEventListener.Get(m_SkillIconUI.gameObject).onPress = OnSkillInfo;
        // State 0 hides every part, so the button can be neither seen nor clicked.
        if (HeroSkillForm.GetSkillState(m_SkillNumber) == 0)
        {
            m_SkillIconUI.SetActive(false);
            m_CDMaskUI.SetActive(false);
            m_TimeTxtUI.SetActive(false);
            m_StartMaskUI.SetActive(false);
            m_BuffMaskUI.SetActive(false);
        }
        else if (HeroSkillForm.GetSkillState(m_SkillNumber) == 1)
        {
            m_SkillIconUI.SetActive(true);
            m_CDMaskUI.SetActive(false);
            m_TimeTxtUI.SetActive(false);
            m_StartMaskUI.SetActive(false);
            m_BuffMaskUI.SetActive(false);
        }
        else if (HeroSkillForm.GetSkillState(m_SkillNumber) == 2)
        {
            // State 2 here means an effect was running but no countdown coroutine exists on this
            // object. The rest of the effect is not resumed. Instead a full cooldown is stamped
            // from now and the state moves to 3.
            m_SkillIconUI.SetActive(true);
            NguiUtil.SetColor(m_TimeTxtUI, new Color(0.62f, 0.76f, 0.87f));
            m_TimeTxtUI.SetActive(true);
            m_CDMaskUI.SetActive(true);
            m_StartMaskUI.SetActive(false);
            m_BuffMaskUI.SetActive(false);
            if (m_isCD == false)
            {
                // Cooldown seconds are the base cooldown times the CDTime factor. Example: base
                // 600 s with a factor of 0.8 gives 480 s, stored as the current server time plus
                // 480 s.
                double _all = HeroSkillForm.GetCoolDown(m_SkillNumber) * CDTime(m_SkillNumber);
                HeroSkillForm.instance.m_UsageTime[m_SkillNumber] = GameServer.ServerTime.AddSeconds(_all).ToString();
                HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 3;
                StartCoroutine(SkillCDTime());
            }
        }
        else if (HeroSkillForm.GetSkillState(m_SkillNumber) == 3)
        {
            m_SkillIconUI.SetActive(true);
            m_CDMaskUI.SetActive(true);
            m_TimeTxtUI.SetActive(true);
            m_StartMaskUI.SetActive(false);
            m_BuffMaskUI.SetActive(false);
            // The countdown starts only when m_isCD is false, meaning no SkillCDTime has marked
            // itself running.
            if (m_isCD == false)
            {
                StartCoroutine(SkillCDTime());
            }
        }
        else if (HeroSkillForm.GetSkillState(m_SkillNumber) == 4)
        {
            // In state 4, a live boost keeps state 4 and shows the icon and buff mask only when
            // the skill level is above 0.
            if (m_isBuff == true)
            {
                HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 4;
                m_SkillIconUI.SetActive(HeroSkillForm.GetSkillLv(m_SkillNumber) > 0);
                m_BuffMaskUI.SetActive(HeroSkillForm.GetSkillLv(m_SkillNumber) > 0);
            }
            else
            {
                // A stale boost drops to state 1 or 0 by level, and the recursive call then lands
                // in one of those plain branches. The recursion is therefore never more than one
                // level deep.
                HeroSkillForm.instance.m_SkillState[m_SkillNumber] = HeroSkillForm.GetSkillLv(m_SkillNumber) > 0 ? 1 : 0;
                SetSkill(i_heronumber);
            }
        }
    }

    /// <summary>
    /// Only refreshes the sprite for the given hero. Handlers, state and masks are left as they
    /// are.
    /// </summary>
    public void SetSkillIcon(int i_heronumber)
    {
        m_SkillIconUI.spriteName = HeroSkillForm.GetSkillIconName(i_heronumber, m_SkillNumber);
    }

    /// <summary>
    /// Press callback: state is true on press and false on release. Each press resets the timer to
    /// 0 and starts a new ShowInfo coroutine.
    /// </summary>
    private void OnSkillInfo(GameObject go,bool state) // 设置技能提示显示或者不显示
    {
        if (state)
        {
            m_isInfo = true;
            m_infotime = 0.0f;
            StartCoroutine(ShowInfo());
        }
        else
        {
            m_isInfo = false;
        }
    }    

    /// <summary>
    /// Works in two phases. While the icon is held, the timer rises until 0.6 s, and from then on
    /// the tooltip is shown every frame. After release, the timer falls and the tooltip hides at -1
    /// s. Example: a 2 s hold leaves the timer near 0.6, so the tooltip hides about 1.6 s after
    /// release. A 0.2 s tap hides about 1.2 s after release, without ever showing.
    /// </summary>
    private IEnumerator ShowInfo()  //显示技能提示动画
    {
        while (m_isInfo)
        {
            // Once the 0.6 s threshold is reached the timer stops rising, so release always counts
            // down from about 0.6 or less.
            if (m_infotime >= 0.6f)
            {
                // The title is the localized skill name for the current character, wrapped in 【】
                // with the inline colour tags [CCCC00] and [-]. SkillMessage fills the second
                // line. It is rebuilt every frame, so level changes during a hold show at once.
                UITooltip.Show("【[CCCC00]" + TextLocalization.Language.text(HeroSkillForm.GetSkillName(PxTapGameControl.instance.m_Character, m_SkillNumber)) + "[-]】\n" + SkillMessage(m_SkillNumber));
            }
            else
            {
                m_infotime += Time.deltaTime;
            }
            yield return new WaitForEndOfFrame();
        }
        // If the icon is pressed again before the timer reaches -1, m_isInfo turns true and this
        // loop ends without calling Hide. The new coroutine started by that press then takes over
        // with the timer reset to 0.
        while (m_isInfo == false)
        {
            if (m_infotime <= -1f)
            {
                UITooltip.Hide();
                break;
            }
            m_infotime -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Click handler. State 4 returns at once, and any state other than 1 falls through every
    /// branch. Each branch sets state 2 before starting its coroutine, so a second click while the
    /// effect runs does nothing. Each branch fills the start mask to 1 and shows the time text in a
    /// yellowish colour.
    /// </summary>
    private void OnSkill(GameObject i_go)   // 技能按钮点击
    {
        if (HeroSkillForm.GetSkillState(m_SkillNumber) == 4)
        {
            return;
        }
        if (m_SkillNumber == 0 && HeroSkillForm.GetSkillState(m_SkillNumber) == 1)
        {
            // 旗线统计
            {
                PXSave.instance.SkillCount = PXSave.instance.SkillCount + 1;
            }
            // Skill 0 also increments the saved SkillCount before starting, which the other skills
            // do not.
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 2;
            m_StartMaskUI.SetActive(true);
            m_StartMaskUI.fillAmount = 1.0f;
            NguiUtil.SetColor(m_TimeTxtUI, new Color(0.87f, 0.87f, 0.62f));
            m_TimeTxtUI.SetActive(true);
            StartCoroutine(Skill1());
        }
        else if (m_SkillNumber == 1 && HeroSkillForm.GetSkillState(m_SkillNumber) == 1)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 2;
            m_StartMaskUI.SetActive(true);
            m_StartMaskUI.fillAmount = 1.0f;
            NguiUtil.SetColor(m_TimeTxtUI, new Color(0.87f, 0.87f, 0.62f));
            m_TimeTxtUI.SetActive(true);
            StartCoroutine(Skill2());
        }
        else if (m_SkillNumber == 2 && HeroSkillForm.GetSkillState(m_SkillNumber) == 1)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 2;
            m_StartMaskUI.SetActive(true);
            m_StartMaskUI.fillAmount = 1.0f;
            NguiUtil.SetColor(m_TimeTxtUI, new Color(0.87f, 0.87f, 0.62f));
            m_TimeTxtUI.SetActive(true);
            StartCoroutine(Skill3());
        }
        else if (m_SkillNumber == 3 && HeroSkillForm.GetSkillState(m_SkillNumber) == 1)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 2;
            m_StartMaskUI.SetActive(true);
            m_StartMaskUI.fillAmount = 1.0f;
            NguiUtil.SetColor(m_TimeTxtUI, new Color(0.87f, 0.87f, 0.62f));
            m_TimeTxtUI.SetActive(true);
            StartCoroutine(Skill4());
        }
        else if (m_SkillNumber == 4 && HeroSkillForm.GetSkillState(m_SkillNumber) == 1)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 2;
            m_StartMaskUI.SetActive(true);
            m_StartMaskUI.fillAmount = 1.0f;
            NguiUtil.SetColor(m_TimeTxtUI, new Color(0.87f, 0.87f, 0.62f));
            m_TimeTxtUI.SetActive(true);
            StartCoroutine(Skill5());
        }
        else if (m_SkillNumber == 5 && HeroSkillForm.GetSkillState(m_SkillNumber) == 1)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 2;
            m_StartMaskUI.SetActive(true);
            m_StartMaskUI.fillAmount = 1.0f;
            NguiUtil.SetColor(m_TimeTxtUI, new Color(0.87f, 0.87f, 0.62f));
            m_TimeTxtUI.SetActive(true);
            StartCoroutine(Skill6());
        }
    }
    // 旗帜
    private IEnumerator Skill1()                                        
    {
        // The cooldown end is stamped when the effect starts, so the cooldown runs alongside the
        // effect. Example: a 480 s cooldown and a 30 s effect leave about 450 s on the countdown
        // once the effect ends.
        double _all = HeroSkillForm.GetCoolDown(m_SkillNumber) * (1 - ArtifactForm.instance.m_Skill1_CD / 100);
        HeroSkillForm.instance.m_UsageTime[m_SkillNumber] = GameServer.ServerTime.AddSeconds(_all).ToString();
        // The integer Random.Range excludes its upper bound, so this picks 3, 4 or 5 hits.
        int _hit = UnityEngine.Random.Range(3, 6);
        float _Time = HeroSkillForm.GetDurationTime(m_SkillNumber);
        // Total damage is touch damage × hero addition × function × (level + skill points + all
        // skill points + changed buff level + 1), divided by the hit count. Example: damage 1000,
        // addition 1, function 2, level 4 and no bonuses give 10000 in total, or 2500 per hit with
        // 4 hits.
        double _Damage = HeroForm.instance.GetAllTouchDamage() * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber] * (HeroSkillForm.GetSkillFunction(m_SkillNumber) * (HeroSkillForm.GetSkillLv(m_SkillNumber) + (int)EquipmentForm.instance.m_SkillPoints[m_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel + 1)) / _hit;
        // The end time is fixed once, and each frame works out the remaining time from server
        // time. The duration therefore follows the server clock, not the frame count.
        DateTime _St = GameServer.ServerTime.AddSeconds(_Time);
        TimeSpan _Et = _St.Subtract(GameServer.ServerTime);
        PxTapGameControl.instance.SetCameraZoom();
        float _color = 0.0f;
        while (_Et.TotalMilliseconds > 0)
        {
            _Et = _St.Subtract(GameServer.ServerTime);
            // The background mask darkens in a straight line from alpha 0 to 0.5 as the time runs
            // out. Example: a 10 s duration with 4 s left gives (1 - 0.4) × 0.5 = 0.3.
            _color = (1f - (float)_Et.TotalMilliseconds / (_Time * 1000)) * 0.5f;
            PxTapGameControl.instance.m_LevelSceneBG.m_SkillMask.color = new Color(0f, 0f, 0f, _color);
            // The start mask drains from 1 toward 0 as a fraction of the remaining milliseconds.
            m_StartMaskUI.fillAmount = (float)_Et.TotalMilliseconds / (_Time * 1000);
            // Doubles formatted with "00" are rounded, not truncated. Example: 89.6 s left shows
            // "01:30" (1.49 rounds to 01, and 29.6 rounds to 30).
            m_TimeTxtUI.text = (_Et.TotalSeconds / 60).ToString("00") + ":" + (_Et.TotalSeconds % 60).ToString("00");
            yield return new WaitForEndOfFrame();
        }

        // 音效 【旗帜爆炸】
        MasterAudio.PlaySoundAndForget("Skill1", 1f, null, 0f, null);

        //技能1爆炸特效
        GFX _skill1 = ObjectPool.instance.GetObj<GFX>("Skill1");
        // The explosion effect is placed only when the pool returned an object and a current
        // monster exists.
        if (_skill1 != null && PxTapGameControl.instance.m_NowBakemono != null)
        {
            _skill1.Setup(PxTapGameControl.instance.m_NowBakemono.transform.position);
        }

        // The state moves to 3 and the countdown starts before any damage is dealt. The damage
        // below therefore lands while the button already shows cooldown.
        m_StartMaskUI.fillAmount = 0.0f;
        m_StartMaskUI.SetActive(false);
        HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 3;
        m_CDMaskUI.fillAmount = 1;
        m_CDMaskUI.SetActive(true);
        StartCoroutine(SkillCDTime());
        // Character 0 deals the whole total as one hit. Character 1 splits it into _hit hits
        // spaced 1/_hit seconds apart over about one second. Example: 4 hits land 0.25 s apart,
        // 2500 each.
        if (PxTapGameControl.instance.m_Character == 0)
        {
            // Damage applies only while the touch panel is active. A hit that lands while the
            // panel is hidden is dropped, not held over.
            if (PxTapGameControl.instance.m_TouchPanel.activeSelf)
            {
                PxTapGameControl.instance.m_NowBakemono.IsDamage(2, _Damage * _hit, 1f, false, false, false, false);
                PxTapGameControl.instance.BakemonoisDeath(PxTapGameControl.instance.m_NowBakemono.m_HP);
                // The floating text uses style 7 when skill 4 (the damage buff) is in state 2 or
                // 4, and style 0 otherwise. Its screen position is this button's position divided
                // by the camera's orthographic size, plus an upward offset.
                FloatTextPanel.FloatShow(ACValue.instance.SetString(_Damage * _hit), 60, HeroSkillForm.GetSkillState(4) == 2 || HeroSkillForm.GetSkillState(4) == 4 ? 7 : 0, transform.position / PxTapGameControl.instance.m_SheepCamera.orthographicSize + new Vector3(0, 300, 0), 1.2f, 0.7f, new Vector3(0, 200, 0), true);    
            }                                                                                                                                                                                                                                                                                                                                                                            
        }
        else if (PxTapGameControl.instance.m_Character == 1)
        {
            float _hittime = 1f / _hit;
            for (int i = 0; i < _hit; i++)
            {
                if (PxTapGameControl.instance.m_TouchPanel.activeSelf)
                {
                    PxTapGameControl.instance.m_NowBakemono.IsDamage(2, _Damage, 1f, false, false, false, false);
                    PxTapGameControl.instance.BakemonoisDeath(PxTapGameControl.instance.m_NowBakemono.m_HP);
                    FloatTextPanel.FloatShow(ACValue.instance.SetString(_Damage), 60, HeroSkillForm.GetSkillState(4) == 2 || HeroSkillForm.GetSkillState(4) == 4 ? 7 : 0, transform.position / PxTapGameControl.instance.m_SheepCamera.orthographicSize + new Vector3(0, 300, 0), 1.2f, 0.7f, new Vector3(0, 200, 0), true);
                }
                    yield return new WaitForSeconds(_hittime);
            }
        }
        // The fade starts from the mask's current alpha and takes off 0.45 per second until it
        // reaches 0. Example: from 0.5 it takes about 1.1 s.
        while (_color != 0.0f)
        {
            _color = Mathf.Max(PxTapGameControl.instance.m_LevelSceneBG.m_SkillMask.color.a - Time.deltaTime * 0.45f, 0.0f);
            PxTapGameControl.instance.m_LevelSceneBG.m_SkillMask.color = new Color(0.0f, 0.0f, 0.0f, _color);
            yield return new WaitForFixedUpdate();
        }
        // Forces the mask fully clear, so no leftover alpha remains after the fade loop.
        PxTapGameControl.instance.m_LevelSceneBG.m_SkillMask.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    }

    // 战吼
    private IEnumerator Skill2()                                 
    {
        // The character at start is captured, and the loop below ends early if the player switches
        // character. The cleanup after the loop still runs, so the state still reaches 3.
        int _HeroNumber = PxTapGameControl.instance.m_Character;
        double _all = HeroSkillForm.GetCoolDown(m_SkillNumber) * (1 - ArtifactForm.instance.m_Skill2_CD / 100);
        HeroSkillForm.instance.m_UsageTime[m_SkillNumber] = GameServer.ServerTime.AddSeconds(_all).ToString();
        double _Damage = HeroForm.instance.GetAllTouchDamage();
        // The duration is stretched by the artifact percentage through the factor 1 + HT / 100.
        float _Time = HeroSkillForm.GetDurationTime(m_SkillNumber) * (1 + ArtifactForm.instance.m_Skill2_HT / 100);
        // Hits per second are ((level + bonus levels) × function + 4) × addition, capped at 30.
        // Example: total level 10, function 0.5 and addition 1 give 9 hits/s, one tick about every
        // 0.111 s.
        float _hit = Mathf.Min(30, ((HeroSkillForm.GetSkillLv(m_SkillNumber) + (int)EquipmentForm.instance.m_SkillPoints[m_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(m_SkillNumber) + 4f) * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber]);
        float _HitTime = 1 / _hit;
        GFXS _skill2 = ObjectPool.instance.GetObj<GFXS>("Skill2");
        if (_skill2 != null)
        {
            _skill2.SetOpen(PxTapGameControl.instance.m_NowBakemono.transform.position);
        }

        // 音效 【战吼】
        MasterAudio.PlaySoundAndForget("Skill2", 1f, null, 0f, null);

        // Records whether the looping sound is playing, so the sound restarts only once each time
        // the touch panel comes back.
        bool _isSound = true;
        DateTime _St = GameServer.ServerTime.AddSeconds(_Time);
        TimeSpan _Et = _St.Subtract(GameServer.ServerTime);
        while (_Et.TotalMilliseconds > 0)
        {
            if (_HeroNumber != PxTapGameControl.instance.m_Character)
            {
                break;
            }
            _Et = _St.Subtract(GameServer.ServerTime);
            m_StartMaskUI.fillAmount = (float)_Et.TotalMilliseconds / (_Time * 1000);
            m_TimeTxtUI.text = ((int)(_Et.TotalSeconds / 60)).ToString("00") + ":" + ((int)(_Et.TotalSeconds % 60)).ToString("00");
            // Touch damage is read again on every tick, so upgrades made during the effect count
            // right away.
            _Damage = HeroForm.instance.GetAllTouchDamage();
            // While the touch panel is hidden, the effect is closed and the sound stopped, but the
            // timer keeps running. The ticks start again once the panel is back.
            if (PxTapGameControl.instance.m_TouchPanel.activeSelf)
            {
                if (_isSound == false)
                {
                    _isSound = true;
           
                    // 音效 【战吼】
                    MasterAudio.PlaySoundAndForget("Skill2", 1f, null, 0f, null);
                }
                _skill2.SetOpen(PxTapGameControl.instance.m_NowBakemono.transform.position);
                PxTapGameControl.instance.m_NowBakemono.IsDamage(2, _Damage, 1f, false, false, false, false);
                PxTapGameControl.instance.BakemonoisDeath(PxTapGameControl.instance.m_NowBakemono.m_HP);
                FloatTextPanel.FloatShow(ACValue.instance.SetString(_Damage), 20, HeroSkillForm.GetSkillState(4) == 2 || HeroSkillForm.GetSkillState(4) == 4 ? 7 : 0, transform.position / PxTapGameControl.instance.m_SheepCamera.orthographicSize + new Vector3(0, 250, 0), 1.2f, 2.0f, new Vector3(0, 200, 0), true);
            }
            else
            {
                _skill2.SetClose();
    
                // 音效 【战吼】
                MasterAudio.StopAllOfSound("Skill2");

                _isSound = false;
            }
            // WaitForSeconds always waits at least one frame, so the real tick rate never goes
            // above the frame rate. Example: 30 hits/s at 20 fps gives about 20 ticks per second.
            yield return new WaitForSeconds(_HitTime);
        }
        _isSound = false;

        // 音效 【战吼】
        MasterAudio.StopAllOfSound("Skill2");

        // Cleanup matches the other skills: close the effect, hide the start mask, set state 3,
        // fill the cooldown mask and start the countdown.
        _skill2.SetClose();
        m_StartMaskUI.fillAmount = 0.0f;
        m_StartMaskUI.SetActive(false);
        HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 3;
        m_CDMaskUI.fillAmount = 1;
        m_CDMaskUI.SetActive(true);
        StartCoroutine(SkillCDTime());
    }

    // 专注
    private IEnumerator Skill3()                                   
    {
        // The cooldown is stamped at the start, as in every effect coroutine.
        double _all = HeroSkillForm.GetCoolDown(m_SkillNumber) * (1 - ArtifactForm.instance.m_Skill3_CD / 100);
        HeroSkillForm.instance.m_UsageTime[m_SkillNumber] = GameServer.ServerTime.AddSeconds(_all).ToString();
        float _Time = HeroSkillForm.GetDurationTime(m_SkillNumber) * (1 + ArtifactForm.instance.m_Skill3_HT / 100);
        // The crit bonus is ((level + bonus levels) × function + 0.14) × addition. It is kept in
        // _Crit so that exactly the same amount is taken back when the effect ends, even if the
        // level changes in between.
        float _Crit = ((HeroSkillForm.GetSkillLv(m_SkillNumber) + (int)EquipmentForm.instance.m_SkillPoints[m_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(m_SkillNumber) + 0.14f) * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber];
        PxTapGameControl.instance.m_Crit += _Crit;
        DateTime _St = GameServer.ServerTime.AddSeconds(_Time);
        TimeSpan _Et = _St.Subtract(GameServer.ServerTime);
        // The fixed-update cadence only refreshes the mask and text. The end of the effect comes
        // from the server clock.
        while (_Et.TotalMilliseconds > 0)
        {
            _Et = _St.Subtract(GameServer.ServerTime);
            m_StartMaskUI.fillAmount = (float)_Et.TotalMilliseconds / (_Time * 1000);
            m_TimeTxtUI.text = ((int)(_Et.TotalSeconds / 60)).ToString("00") + ":" + ((int)(_Et.TotalSeconds % 60)).ToString("00");
            yield return new WaitForFixedUpdate();
        }
        m_StartMaskUI.fillAmount = 0.0f;
        m_StartMaskUI.SetActive(false);

        // Takes back exactly the amount added at the start.
        PxTapGameControl.instance.m_Crit -= _Crit;
        HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 3;
        m_CDMaskUI.fillAmount = 1;
        m_CDMaskUI.SetActive(true);
        StartCoroutine(SkillCDTime());
    }

    // 神圣保护
    private IEnumerator Skill4()                                   
    {
        double _all = HeroSkillForm.GetCoolDown(m_SkillNumber) * (1 - ArtifactForm.instance.m_Skill4_CD / 100);
        HeroSkillForm.instance.m_UsageTime[m_SkillNumber] = GameServer.ServerTime.AddSeconds(_all).ToString();
        float _Time = HeroSkillForm.GetDurationTime(m_SkillNumber) * (1 + ArtifactForm.instance.m_Skill4_HT / 100);
        // The pet buff is ((level + bonus levels) × function × addition), truncated to an int,
        // with no base term. Example: total level 3, function 10 and addition 1.5 give 45. A total
        // level of 0 gives 0.
        int _PetBuff = (int)((HeroSkillForm.GetSkillLv(m_SkillNumber) + (int)EquipmentForm.instance.m_SkillPoints[m_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(m_SkillNumber) * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber]);
        // The loop runs to the length of the pet array but indexes PetForm.m_AsBuff, so m_AsBuff
        // must have at least that many entries.
        for (int i = 0; i < PxTapGameControl.instance.m_Pet.Length; i++)
        {
            PetForm.instance.m_AsBuff[i] += _PetBuff;
        }

        DateTime _St = GameServer.ServerTime.AddSeconds(_Time);
        TimeSpan _Et = _St.Subtract(GameServer.ServerTime);
        while (_Et.TotalMilliseconds > 0)
        {
            _Et = _St.Subtract(GameServer.ServerTime);
            m_StartMaskUI.fillAmount = (float)_Et.TotalMilliseconds / (_Time * 1000);
            m_TimeTxtUI.text = ((int)(_Et.TotalSeconds / 60)).ToString("00") + ":" + ((int)(_Et.TotalSeconds % 60)).ToString("00");
            yield return new WaitForFixedUpdate();
        }
        m_StartMaskUI.fillAmount = 0.0f;
        m_StartMaskUI.SetActive(false);
        // Subtracts the same captured value from each slot, so pet buffs return to their earlier
        // values.
        for (int i = 0; i < PxTapGameControl.instance.m_Pet.Length; i++)
        {
            PetForm.instance.m_AsBuff[i] -= _PetBuff;
        }

        HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 3;
        m_CDMaskUI.fillAmount = 1;
        m_CDMaskUI.SetActive(true);
        StartCoroutine(SkillCDTime());
    }

    // 降临
    private IEnumerator Skill5()                                  
    {
        double _all = HeroSkillForm.GetCoolDown(m_SkillNumber) * (1 - ArtifactForm.instance.m_Skill5_CD / 100);
        HeroSkillForm.instance.m_UsageTime[m_SkillNumber] = GameServer.ServerTime.AddSeconds(_all).ToString();
        float _Time = HeroSkillForm.GetDurationTime(m_SkillNumber) * (1 + ArtifactForm.instance.m_Skill5_HT / 100);
        // The damage buff is ((level + bonus levels) × function + 40) × addition. It is added to
        // the shared value and taken back by the same captured amount at the end.
        double _Damage = ((HeroSkillForm.GetSkillLv(m_SkillNumber) + (int)EquipmentForm.instance.m_SkillPoints[m_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(m_SkillNumber) + 40f) * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber];
        HeroForm.instance.m_DamageBuff += _Damage;

        DateTime _St = GameServer.ServerTime.AddSeconds(_Time);
        TimeSpan _Et = _St.Subtract(GameServer.ServerTime);
        while (_Et.TotalMilliseconds > 0)
        {
            _Et = _St.Subtract(GameServer.ServerTime);
            m_StartMaskUI.fillAmount = (float)_Et.TotalMilliseconds / (_Time * 1000);
            m_TimeTxtUI.text = ((int)(_Et.TotalSeconds / 60)).ToString("00") + ":" + ((int)(_Et.TotalSeconds % 60)).ToString("00");
            yield return new WaitForFixedUpdate();
        }
        m_StartMaskUI.fillAmount = 0.0f;
        m_StartMaskUI.SetActive(false);
        HeroForm.instance.m_DamageBuff -= _Damage;
        HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 3;
        m_CDMaskUI.fillAmount = 1;
        m_CDMaskUI.SetActive(true);
        StartCoroutine(SkillCDTime());
    }

    // 财运亨通
    private IEnumerator Skill6()                                   
    {
        double _all = HeroSkillForm.GetCoolDown(m_SkillNumber) * (1 - ArtifactForm.instance.m_Skill6_CD / 100);
        HeroSkillForm.instance.m_UsageTime[m_SkillNumber] = GameServer.ServerTime.AddSeconds(_all).ToString();
        float _Time = HeroSkillForm.GetDurationTime(m_SkillNumber) * (1 + ArtifactForm.instance.m_Skill6_HT / 100);
        // Touch coin is assigned, not added, so the end resets it to 0 rather than subtracting.
        // The value is ((level + bonus levels) × function + 15) × addition.
        PxTapGameControl.instance.m_TouchCoin = ((HeroSkillForm.GetSkillLv(m_SkillNumber) + (int)EquipmentForm.instance.m_SkillPoints[m_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(m_SkillNumber) + 15f) * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber];

        DateTime _St = GameServer.ServerTime.AddSeconds(_Time);
        TimeSpan _Et = _St.Subtract(GameServer.ServerTime);
        while (_Et.TotalMilliseconds > 0)
        {
            _Et = _St.Subtract(GameServer.ServerTime);
            m_StartMaskUI.fillAmount = (float)_Et.TotalMilliseconds / (_Time * 1000);
            m_TimeTxtUI.text = ((int)(_Et.TotalSeconds / 60)).ToString("00") + ":" + ((int)(_Et.TotalSeconds % 60)).ToString("00");
            yield return new WaitForFixedUpdate();
        }
        m_StartMaskUI.fillAmount = 0.0f;
        m_StartMaskUI.SetActive(false);
        // Resetting to 0 also clears any touch coin value set by Buff6 while this effect ran.
        PxTapGameControl.instance.m_TouchCoin = 0;
        HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 3;
        m_CDMaskUI.fillAmount = 1;
        m_CDMaskUI.SetActive(true);
        StartCoroutine(SkillCDTime());
    }

    // 技能CD时间走向
    private IEnumerator SkillCDTime()                                    
    {
        // Marks a countdown as running and switches the time text to the blue cooldown colour.
        m_isCD = true;
        NguiUtil.SetColor(m_TimeTxtUI, new Color(0.62f, 0.76f, 0.87f));
        while (true)
        {
            // The loop keeps going only while the state stays 3. Any other state ends it and
            // leaves m_isCD true, for example when BuffSkill switches to state 4. Buff endings use
            // that flag to restart the countdown from the same stored end time.
            if (HeroSkillForm.GetSkillState(m_SkillNumber) == 3)
            {
                // The end time was written with DateTime.ToString() and is read back with
                // Convert.ToDateTime. Both use the current culture's default format, which keeps
                // only whole seconds.
                DateTime _cdtime = Convert.ToDateTime(HeroSkillForm.GetUsageTime(m_SkillNumber));
                TimeSpan _all = _cdtime.Subtract(GameServer.ServerTime);
                // These are the Minutes and Seconds parts, not totals. Example: 1 h 5 min 3 s
                // remaining shows "05:03".
                int _mm = _all.Minutes;
                int _ss = _all.Seconds;
                m_TimeTxtUI.text = _mm.ToString("00") + ':' + _ss.ToString("00");
                // Fill is the remaining time divided by the full cooldown. Example: 240 s left of
                // 480 s gives 0.5. The first pass runs inside StartCoroutine, so it at once
                // overwrites the fill of 1 set by the effect ending, for example with 450/480.
                m_CDMaskUI.fillAmount = (float)(_all.TotalMilliseconds / (HeroSkillForm.GetCoolDown(m_SkillNumber) * CDTime(m_SkillNumber) * 1000));
                // At expiry the skill returns to ready state 1, the cooldown parts are hidden, and
                // m_isCD is cleared so a later countdown can start.
                if (_all.TotalMilliseconds <= 0)
                {
                    HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 1;
                    m_TimeTxtUI.SetActive(false);
                    m_CDMaskUI.SetActive(false);
                    m_isCD = false;
                    break;
                }
            }
            else
            {
                break;
            }
            // Refreshes ten times a second, which is fine enough for a mm:ss display.
            yield return new WaitForSeconds(0.1f);
        }
    }

    // 设置技能增幅
    public void BuffSkill()
    {
        // Skill 0 gets no boost, and no boosts run in the week or activity boss scenes.
        if (m_SkillNumber == 0 || PxTapGameControl.instance.m_WeekOrActivityBossScene)
        {
            return;
        }
        if (m_SkillNumber == 1)
        {
            // The masks are switched only for skills above state 0. State 4 is still set for a
            // state 0 skill, and its Buff coroutine then uses the level-0 formula.
            if (HeroSkillForm.GetSkillState(m_SkillNumber) > 0)
            {
                m_StartMaskUI.SetActive(false);
                m_CDMaskUI.SetActive(false);
                m_TimeTxtUI.SetActive(false);
                m_BuffMaskUI.SetActive(true);
            }
            // Setting state 4 makes any running SkillCDTime quit on its next check, with m_isCD
            // left true. It also makes OnSkill ignore clicks until the boost ends.
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 4;
            m_isBuff = true;
            m_BuffSkill[0].SetActive(true);
            m_BuffIcon[0].spriteName = HeroSkillForm.GetSkillIconName(PxTapGameControl.instance.m_Character, m_SkillNumber);
            StartCoroutine(Buff2());
        }
        else if (m_SkillNumber == 2)
        {
            if (HeroSkillForm.GetSkillState(m_SkillNumber) > 0)
            {
                m_StartMaskUI.SetActive(false);
                m_CDMaskUI.SetActive(false);
                m_TimeTxtUI.SetActive(false);
                m_BuffMaskUI.SetActive(true);
            }
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 4;
            m_isBuff = true;
            m_BuffSkill[1].SetActive(true);
            m_BuffIcon[1].spriteName = HeroSkillForm.GetSkillIconName(PxTapGameControl.instance.m_Character, m_SkillNumber);
            StartCoroutine(Buff3());
        }
        else if (m_SkillNumber == 3)
        {
            if (HeroSkillForm.GetSkillState(m_SkillNumber) > 0)
            {
                m_StartMaskUI.SetActive(false);
                m_CDMaskUI.SetActive(false);
                m_TimeTxtUI.SetActive(false);
                m_BuffMaskUI.SetActive(true);
            }
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 4;
            m_isBuff = true;
            m_BuffSkill[2].SetActive(true);
            m_BuffIcon[2].spriteName = HeroSkillForm.GetSkillIconName(PxTapGameControl.instance.m_Character, m_SkillNumber);
            StartCoroutine(Buff4());
        }
        else if (m_SkillNumber == 4)
        {
            if (HeroSkillForm.GetSkillState(m_SkillNumber) > 0)
            {
                m_StartMaskUI.SetActive(false);
                m_CDMaskUI.SetActive(false);
                m_TimeTxtUI.SetActive(false);
                m_BuffMaskUI.SetActive(true);
            }
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 4;
            m_isBuff = true;
            m_BuffSkill[3].SetActive(true);
            m_BuffIcon[3].spriteName = HeroSkillForm.GetSkillIconName(PxTapGameControl.instance.m_Character, m_SkillNumber);
            StartCoroutine(Buff5());
        }
        else if (m_SkillNumber == 5)
        {
            if (HeroSkillForm.GetSkillState(m_SkillNumber) > 0)
            {
                m_StartMaskUI.SetActive(false);
                m_CDMaskUI.SetActive(false);
                m_TimeTxtUI.SetActive(false);
                m_BuffMaskUI.SetActive(true);
            }
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 4;
            m_isBuff = true;
            m_BuffSkill[4].SetActive(true);
            m_BuffIcon[4].spriteName = HeroSkillForm.GetSkillIconName(PxTapGameControl.instance.m_Character, m_SkillNumber);
            StartCoroutine(Buff6());
        }
        // Enabled after the buff panel is shown, as at every point where a panel is shown or
        // hidden.
        m_Grid.enabled = true;
    }    
    
    // 战吼 增幅
    private IEnumerator Buff2()                                 
    {
        int _HeroNumber = PxTapGameControl.instance.m_Character;
        double _Damage = HeroForm.instance.GetAllTouchDamage();
        // The boost lasts half the artifact-stretched duration. Example: 30 s with no extension
        // gives 15 s.
        float _Time = HeroSkillForm.GetDurationTime(m_SkillNumber) * (1 + ArtifactForm.instance.m_Skill2_HT / 100) / 2;
        // At skill level 0 the rate is (function + 4) × addition, ignoring the equipment bonuses.
        // Example: function 0.5 and addition 1 give 4.5 hits/s. This rate has no 30 cap.
        float _hit = HeroSkillForm.GetSkillLv(m_SkillNumber) != 0 ? ((HeroSkillForm.GetSkillLv(m_SkillNumber) + (int)EquipmentForm.instance.m_SkillPoints[m_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(m_SkillNumber) + 4f) * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber] : (HeroSkillForm.GetSkillFunction(m_SkillNumber) + 4f) * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber];
        float _HitTime = 1 / _hit;
        GFXS _skill2 = ObjectPool.instance.GetObj<GFXS>("Skill2");
        if (_skill2 != null)
        {
            _skill2.SetOpen(PxTapGameControl.instance.m_NowBakemono.transform.position);
        }

        // 音效 【战吼】
        MasterAudio.PlaySoundAndForget("Skill2", 1f, null, 0f, null);

        bool _isSound = true;
        DateTime _St = GameServer.ServerTime.AddSeconds(_Time);
        TimeSpan _Et = _St.Subtract(GameServer.ServerTime);
        while (_Et.TotalMilliseconds > 0)
        {
            if (_HeroNumber != PxTapGameControl.instance.m_Character)
            {
                break;
            }
            _Et = _St.Subtract(GameServer.ServerTime);

            // Shows the time left in this skill's buff slot (index 0), not in the main time text.
            m_BuffTimeTxt[0].text = ((int)(_Et.TotalSeconds / 60)).ToString("00") + ":" + ((int)(_Et.TotalSeconds % 60)).ToString("00");
            _Damage = HeroForm.instance.GetAllTouchDamage();
            if (PxTapGameControl.instance.m_TouchPanel.activeSelf)
            {
                if (_isSound == false)
                {
                    _isSound = true;

                    // 音效 【战吼】
                    MasterAudio.PlaySoundAndForget("Skill2", 1f, null, 0f, null);
                }
                _skill2.SetOpen(PxTapGameControl.instance.m_NowBakemono.transform.position);
                PxTapGameControl.instance.m_NowBakemono.IsDamage(2, _Damage, 1f, false, false, false, false);
                PxTapGameControl.instance.BakemonoisDeath(PxTapGameControl.instance.m_NowBakemono.m_HP);
                FloatTextPanel.FloatShow(ACValue.instance.SetString(_Damage), 20, HeroSkillForm.GetSkillState(4) == 2 || HeroSkillForm.GetSkillState(4) == 4 ? 7 : 0, transform.position / PxTapGameControl.instance.m_SheepCamera.orthographicSize + new Vector3(0, 250, 0), 1.2f, 2.0f, new Vector3(0, 200, 0), true);
            }
            else
            {
                _skill2.SetClose();

                // 音效 【战吼】
                MasterAudio.StopAllOfSound("Skill2");

                _isSound = false;
            }
            yield return new WaitForSeconds(_HitTime);
        }
        _isSound = false;


        // 音效 【战吼】
        MasterAudio.StopAllOfSound("Skill2");

        _skill2.SetClose();
        m_BuffSkill[0].SetActive(false);
        m_Grid.enabled = true;
        m_isBuff = false;
        m_BuffMaskUI.SetActive(false);
        // If a cooldown was cut off (m_isCD still true), the state goes back to 3 and the
        // countdown resumes from the stored end time, so time spent boosted still counted.
        // Otherwise the level decides between state 1 and 0.
        if (m_isCD)
        {
            m_CDMaskUI.SetActive(true);
            m_TimeTxtUI.SetActive(true);
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 3;
            StartCoroutine(SkillCDTime());
        }
        else if (HeroSkillForm.GetSkillLv(m_SkillNumber) > 0)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 1;
        }
        else if (HeroSkillForm.GetSkillLv(m_SkillNumber) <= 0)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 0;
        }
    }

    // 专注 增幅
    private IEnumerator Buff3()                               
    {
        float _Time = HeroSkillForm.GetDurationTime(m_SkillNumber) * (1 + ArtifactForm.instance.m_Skill3_HT / 100) / 2;
        // At skill level 0 the crit bonus is (function + 0.14) × addition, ignoring equipment
        // bonuses. Otherwise it is the same formula as Skill3.
        float _Crit = HeroSkillForm.GetSkillLv(m_SkillNumber) != 0 ? ((HeroSkillForm.GetSkillLv(m_SkillNumber) + (int)EquipmentForm.instance.m_SkillPoints[m_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(m_SkillNumber) + 0.14f) * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber] : (HeroSkillForm.GetSkillFunction(m_SkillNumber) + 0.14f) * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber];
        PxTapGameControl.instance.m_Crit += _Crit;

        DateTime _St = GameServer.ServerTime.AddSeconds(_Time);
        TimeSpan _Et = _St.Subtract(GameServer.ServerTime);
        while (_Et.TotalMilliseconds > 0)
        {
            _Et = _St.Subtract(GameServer.ServerTime);
            m_BuffTimeTxt[1].text = ((int)(_Et.TotalSeconds / 60)).ToString("00") + ":" + ((int)(_Et.TotalSeconds % 60)).ToString("00");
            yield return new WaitForFixedUpdate();
        }
        // Takes back exactly the captured crit amount before the button state is restored.
        PxTapGameControl.instance.m_Crit -= _Crit;
        m_BuffSkill[1].SetActive(false);
        m_Grid.enabled = true;
        m_isBuff = false;
        m_BuffMaskUI.SetActive(false);
        if (m_isCD)
        {
            m_CDMaskUI.SetActive(true);
            m_TimeTxtUI.SetActive(true);
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 3;
            StartCoroutine(SkillCDTime());
        }
        else if (HeroSkillForm.GetSkillLv(m_SkillNumber) > 0)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 1;
        }
        else if (HeroSkillForm.GetSkillLv(m_SkillNumber) <= 0)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 0;
        }
    }

    // 神圣保护 增幅
    private IEnumerator Buff4()                                   
    {
        float _Time = HeroSkillForm.GetDurationTime(m_SkillNumber) * (1 + ArtifactForm.instance.m_Skill4_HT / 100) / 2;
        // At skill level 0 the pet buff is function × addition truncated to an int. Otherwise it
        // is the Skill4 formula. Example: function 10 and addition 1.5 give 15 at level 0.
        int _as = HeroSkillForm.GetSkillLv(m_SkillNumber) != 0 ? (int)((HeroSkillForm.GetSkillLv(m_SkillNumber) + (int)EquipmentForm.instance.m_SkillPoints[m_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(m_SkillNumber) * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber]) : (int)(HeroSkillForm.GetSkillFunction(m_SkillNumber) * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber]);
        for (int i = 0; i < PxTapGameControl.instance.m_Pet.Length; i++)
        {
            PetForm.instance.m_AsBuff[i] += _as;
        }

        DateTime _St = GameServer.ServerTime.AddSeconds(_Time);
        TimeSpan _Et = _St.Subtract(GameServer.ServerTime);
        while (_Et.TotalMilliseconds > 0)
        {
            _Et = _St.Subtract(GameServer.ServerTime);
            m_BuffTimeTxt[2].text = ((int)(_Et.TotalSeconds / 60)).ToString("00") + ":" + ((int)(_Et.TotalSeconds % 60)).ToString("00");
            yield return new WaitForFixedUpdate();
        }
        // Subtracts the same captured amount from each pet slot.
        for (int i = 0; i < PxTapGameControl.instance.m_Pet.Length; i++)
        {
            PetForm.instance.m_AsBuff[i] -= _as;
        }

        m_BuffSkill[2].SetActive(false);
        m_Grid.enabled = true;
        m_isBuff = false;
        m_BuffMaskUI.SetActive(false);
        if (m_isCD)
        {
            m_CDMaskUI.SetActive(true);
            m_TimeTxtUI.SetActive(true);
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 3;
            StartCoroutine(SkillCDTime());
        }
        else if (HeroSkillForm.GetSkillLv(m_SkillNumber) > 0)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 1;
        }
        else if (HeroSkillForm.GetSkillLv(m_SkillNumber) <= 0)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 0;
        }
    }

    // 降临 增幅
    private IEnumerator Buff5()                                   
    {
        float _Time = HeroSkillForm.GetDurationTime(m_SkillNumber) * (1 + ArtifactForm.instance.m_Skill5_HT / 100) / 2;
        // At skill level 0 the damage buff is (function + 40) × addition. Otherwise it is the
        // Skill5 formula.
        double _Damage = HeroSkillForm.GetSkillLv(m_SkillNumber) != 0 ? ((HeroSkillForm.GetSkillLv(m_SkillNumber) + (int)EquipmentForm.instance.m_SkillPoints[m_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(m_SkillNumber) + 40f) * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber] : (HeroSkillForm.GetSkillFunction(m_SkillNumber) + 40f) * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber];
        HeroForm.instance.m_DamageBuff += _Damage;

        DateTime _St = GameServer.ServerTime.AddSeconds(_Time);
        TimeSpan _Et = _St.Subtract(GameServer.ServerTime);
        while (_Et.TotalMilliseconds > 0)
        {
            _Et = _St.Subtract(GameServer.ServerTime);
            m_BuffTimeTxt[3].text = ((int)(_Et.TotalSeconds / 60)).ToString("00") + ":" + ((int)(_Et.TotalSeconds % 60)).ToString("00");
            yield return new WaitForFixedUpdate();
        }
        // Takes back exactly the captured damage buff.
        HeroForm.instance.m_DamageBuff -= _Damage;
        m_BuffSkill[3].SetActive(false);
        m_Grid.enabled = true;
        m_isBuff = false;
        m_BuffMaskUI.SetActive(false);
        if (m_isCD)
        {
            m_CDMaskUI.SetActive(true);
            m_TimeTxtUI.SetActive(true);
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 3;
            StartCoroutine(SkillCDTime());
        }
        else if (HeroSkillForm.GetSkillLv(m_SkillNumber) > 0)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 1;
        }
        else if (HeroSkillForm.GetSkillLv(m_SkillNumber) <= 0)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 0;
        }
    }

    // 财运亨通 增幅
    private IEnumerator Buff6()                                     
    {
        float _Time = HeroSkillForm.GetDurationTime(m_SkillNumber) * (1 + ArtifactForm.instance.m_Skill6_HT / 100) / 2;
        // The boost's touch coin is a fixed 200 × addition, whatever the skill level.
        PxTapGameControl.instance.m_TouchCoin = 200 * HeroSkillForm.instance.m_HeroAddition[m_SkillNumber];

        DateTime _St = GameServer.ServerTime.AddSeconds(_Time);
        TimeSpan _Et = _St.Subtract(GameServer.ServerTime);
        while (_Et.TotalMilliseconds > 0)
        {
            _Et = _St.Subtract(GameServer.ServerTime);
            m_BuffTimeTxt[4].text = ((int)(_Et.TotalSeconds / 60)).ToString("00") + ":" + ((int)(_Et.TotalSeconds % 60)).ToString("00");
            yield return new WaitForFixedUpdate();
        }
        // Reset to 0 instead of subtracting, matching how the value was assigned.
        PxTapGameControl.instance.m_TouchCoin = 0;
        m_isBuff = false;
        m_BuffSkill[4].SetActive(false);
        m_Grid.enabled = true;
        m_BuffMaskUI.SetActive(false);
        if (m_isCD)
        {
            m_CDMaskUI.SetActive(true);
            m_TimeTxtUI.SetActive(true);
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 3;
            StartCoroutine(SkillCDTime());
        }
        else if (HeroSkillForm.GetSkillLv(m_SkillNumber) > 0)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 1;
        }
        else if (HeroSkillForm.GetSkillLv(m_SkillNumber) <= 0)
        {
            HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 0;
        }
    }

    // 计算增幅时间
    private float UDTime(int i_SkillNumber)                             
    {
        // Returns the duration multiplier for a skill: 1 for skill 0, and 1 + HT / 100 for skills
        // 1 to 5. Any other index returns 0.
        float _Float = 0;
        switch (i_SkillNumber)
        {
            case 0:
                _Float = 1f;
                break;
            case 1:
                _Float = 1f + ArtifactForm.instance.m_Skill2_HT / 100;
                break;
            case 2:
                _Float = 1f + ArtifactForm.instance.m_Skill3_HT / 100;
                break;
            case 3:
                _Float = 1f + ArtifactForm.instance.m_Skill4_HT / 100;
                break;
            case 4:
                _Float = 1f + ArtifactForm.instance.m_Skill5_HT / 100;
                break;
            case 5:
                _Float = 1f + ArtifactForm.instance.m_Skill6_HT / 100;
                break;
        }
        return _Float;
    }

    // 计算技能CD时间
    private float CDTime(int i_SkillNumber)                              
    {
        // Returns the cooldown multiplier 1 - CD / 100 for skills 0 to 5. An index outside that
        // range returns 0, which would make the stamped cooldown zero and the fill ratio in
        // SkillCDTime divide by zero.
        float _Float = 0;
        switch (i_SkillNumber)
        {
            case 0:
                _Float = 1f - ArtifactForm.instance.m_Skill1_CD / 100;
                break;
            case 1:
                _Float = 1f - ArtifactForm.instance.m_Skill2_CD / 100;
                break;
            case 2:
                _Float = 1f - ArtifactForm.instance.m_Skill3_CD / 100;
                break;
            case 3:
                _Float = 1f - ArtifactForm.instance.m_Skill4_CD / 100;
                break;
            case 4:
                _Float = 1f - ArtifactForm.instance.m_Skill5_CD / 100;
                break;
            case 5:
                _Float = 1f - ArtifactForm.instance.m_Skill6_CD / 100;
                break;
        }
        return _Float;
    }

    // 技能信息
    private string SkillMessage(int i_SkillNumber)                             
    {
        // Builds the tooltip body for the given skill. The base part depends on the skill level
        // alone. The bonus part is (skill points + all skill points + changed buff level) ×
        // function × addition, and both parts are floored.
        string _Msg = string.Empty;
          
        switch (i_SkillNumber)
        {
            
            // Each case picks one of three forms. A changed buff level above 0 shows the bonus in
            // [0044FF] colour tags. Equipment points alone show the bonus plain in parentheses.
            // Otherwise only the base is shown.
            case 0:
                if ((int)HeroForm.instance.m_ChangeBuffSkillLevel > 0)
                {
                    // Skill 0 shows a multiplier of function × (level + 1) × addition. Example:
                    // function 2, level 4 and addition 1 give ×10.
                    _Msg = TextLocalization.Language.text("cohtap003") + "×" + Mathf.Floor(HeroSkillForm.GetSkillFunction(i_SkillNumber) * (HeroSkillForm.GetSkillLv(i_SkillNumber) + 1) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "([0044FF]+" + Mathf.Floor(((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "[-])";
                }
                else if ((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] > 0 || (int)EquipmentForm.instance.m_AllSkillPoints > 0)
                {
                    _Msg = TextLocalization.Language.text("cohtap003") + "×" + Mathf.Floor(HeroSkillForm.GetSkillFunction(i_SkillNumber) * (HeroSkillForm.GetSkillLv(i_SkillNumber) + 1) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "(+" + Mathf.Floor(((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + ")";
                }
                else
                {
                    _Msg = TextLocalization.Language.text("cohtap003") + "×" + Mathf.Floor(HeroSkillForm.GetSkillFunction(i_SkillNumber) * (HeroSkillForm.GetSkillLv(i_SkillNumber) + 1) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]);
                }
                break;
            case 1:
                if ((int)HeroForm.instance.m_ChangeBuffSkillLevel > 0)
                {
                    // Skill 1 shows hits as (level × function + 4) × addition, between the two
                    // localized text pieces.
                    _Msg = TextLocalization.Language.text("cohtap005") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) + 4f) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "([0044FF]+" + Mathf.Floor(((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "[-])" + TextLocalization.Language.text("cohtap006");
                }
                else if ((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] > 0 || (int)EquipmentForm.instance.m_AllSkillPoints > 0)
                {
                    _Msg = TextLocalization.Language.text("cohtap005") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) + 4f) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "(+" + Mathf.Floor(((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + ")" + TextLocalization.Language.text("cohtap006");
                }
                else
                {
                    _Msg = TextLocalization.Language.text("cohtap005") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) + 4f) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + TextLocalization.Language.text("cohtap006");
                }
                break;
            case 2:
                if ((int)HeroForm.instance.m_ChangeBuffSkillLevel > 0)
                {
                    // Skill 2 multiplies by 100 to show a percentage, so its 0.14 base appears as
                    // 14 and the bonus part is also scaled by 100.
                    _Msg = TextLocalization.Language.text("cohtap008") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * 100 + 14f) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "([0044FF]+" + Mathf.Floor(((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * 100 * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "[-])%";
                }
                else if ((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] > 0 || (int)EquipmentForm.instance.m_AllSkillPoints > 0)
                {
                    _Msg = TextLocalization.Language.text("cohtap008") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * 100 + 14f) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "(+" + Mathf.Floor(((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * 100 * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + ")%";
                }
                else
                {
                    _Msg = TextLocalization.Language.text("cohtap008") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * 100 + 14f) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "%";
                }
                break;
            case 3:
                if ((int)HeroForm.instance.m_ChangeBuffSkillLevel > 0)
                {
                    // Skill 3 shows level × function plus a base of 100, times addition.
                    _Msg = TextLocalization.Language.text("cohtap010") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) + 100f) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "([0044FF]+" + Mathf.Floor(((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "[-])" + TextLocalization.Language.text("cohtap011");
                }
                else if ((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] > 0 || (int)EquipmentForm.instance.m_AllSkillPoints > 0)
                {
                    _Msg = TextLocalization.Language.text("cohtap010") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) + 100f) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "(+" + Mathf.Floor(((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + ")" + TextLocalization.Language.text("cohtap011");
                }
                else
                {
                    _Msg = TextLocalization.Language.text("cohtap010") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) + 100f) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + TextLocalization.Language.text("cohtap011");
                }
                break;
            case 4:
                if ((int)HeroForm.instance.m_ChangeBuffSkillLevel > 0)
                {
                    // Skill 4 shows (level × function + 40) × addition as a percentage. Example:
                    // level 3, function 5 and addition 1 give "55%".
                    _Msg = TextLocalization.Language.text("cohtap013") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) + 40) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "([0044FF]+" + Mathf.Floor(((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "[-])%";
                }
                else if ((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] > 0 || (int)EquipmentForm.instance.m_AllSkillPoints > 0)
                {
                    _Msg = TextLocalization.Language.text("cohtap013") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) + 40) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "(+" + Mathf.Floor(((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + ")%";
                }
                else
                {
                    _Msg = TextLocalization.Language.text("cohtap013") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) + 40) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "%";
                }
                break;
            case 5:
                if ((int)HeroForm.instance.m_ChangeBuffSkillLevel > 0)
                {
                    // Skill 5 shows (level × function + 15) × addition between two localized text
                    // pieces.
                    _Msg = TextLocalization.Language.text("cohtap015") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) + 15) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "([0044FF]+" + Mathf.Floor(((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "[-])" + TextLocalization.Language.text("cohtap016");
                }
                else if ((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] > 0 || (int)EquipmentForm.instance.m_AllSkillPoints > 0)
                {
                    _Msg = TextLocalization.Language.text("cohtap015") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) + 15) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "(+" + Mathf.Floor(((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + ")" + TextLocalization.Language.text("cohtap016");
                }
                else
                {
                    _Msg = TextLocalization.Language.text("cohtap015") + Mathf.Floor((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) + 15) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + TextLocalization.Language.text("cohtap016");
                }
                break;
        }
        return _Msg;
    }

    /// <summary>
    /// Passing true reactivates the button and rebuilds its visuals from the stored state. Passing
    /// false undoes live effects and deactivates it. Deactivating a GameObject stops all of its
    /// coroutines, so the undo steps at the end of each effect never run. That is why the shared
    /// values are reset here instead.
    /// </summary>
    public void SkillOrBuffStop(bool i_Value)                               
    {
        if (i_Value)
        {
            gameObject.SetActive(true);
            if (HeroSkillForm.GetSkillState(m_SkillNumber) == 0)
            {
                m_SkillIconUI.SetActive(false);
                m_CDMaskUI.SetActive(false);
                m_TimeTxtUI.SetActive(false);
                m_StartMaskUI.SetActive(false);
                m_BuffMaskUI.SetActive(false);
            }
            else if (HeroSkillForm.GetSkillState(m_SkillNumber) == 1)
            {
                m_SkillIconUI.SetActive(true);
                m_CDMaskUI.SetActive(false);
                m_TimeTxtUI.SetActive(false);
                m_StartMaskUI.SetActive(false);
                m_BuffMaskUI.SetActive(false);
            }
            else if (HeroSkillForm.GetSkillState(m_SkillNumber) == 2)
            {
                // As in SetSkill, an interrupted effect in state 2 is not resumed. A full cooldown
                // is stamped from now and the state moves to 3.
                m_SkillIconUI.SetActive(true);
                NguiUtil.SetColor(m_TimeTxtUI, new Color(0.62f, 0.76f, 0.87f));
                m_TimeTxtUI.SetActive(true);
                m_CDMaskUI.SetActive(true);
                m_StartMaskUI.SetActive(false);
                m_BuffMaskUI.SetActive(false);
                if (m_isCD == false)
                {
                    double _all = HeroSkillForm.GetCoolDown(m_SkillNumber) * CDTime(m_SkillNumber);
                    HeroSkillForm.instance.m_UsageTime[m_SkillNumber] = GameServer.ServerTime.AddSeconds(_all).ToString();
                    HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 3;
                    StartCoroutine(SkillCDTime());
                }
            }
            else if (HeroSkillForm.GetSkillState(m_SkillNumber) == 3)
            {
                m_SkillIconUI.SetActive(true);
                m_CDMaskUI.SetActive(true);
                m_TimeTxtUI.SetActive(true);
                m_StartMaskUI.SetActive(false);
                m_BuffMaskUI.SetActive(false);
                // Unlike SetSkill, the countdown restarts only when m_isCD is true. That flag
                // means a countdown was cut off by deactivation and never reached zero.
                if (m_isCD == true)
                {
                    StartCoroutine(SkillCDTime());
                }
            }
            else if (HeroSkillForm.GetSkillState(m_SkillNumber) == 4)
            {
                // After reactivation the boost is treated as over, since its coroutine was
                // stopped. A pending cooldown returns to 3 and resumes, and otherwise the level
                // decides between state 1 and 0.
                m_isBuff = false;
                if (m_isCD)
                {
                    HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 3;
                    m_SkillIconUI.SetActive(true);
                    m_CDMaskUI.SetActive(true);
                    m_TimeTxtUI.SetActive(true);
                    m_StartMaskUI.SetActive(false);
                    m_BuffMaskUI.SetActive(false);
                    StartCoroutine(SkillCDTime());
                }
                else if (HeroSkillForm.GetSkillLv(m_SkillNumber) > 0)
                {
                    HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 1;
                    m_SkillIconUI.SetActive(true);
                    m_CDMaskUI.SetActive(false);
                    m_TimeTxtUI.SetActive(false);
                    m_StartMaskUI.SetActive(false);
                    m_BuffMaskUI.SetActive(false);
                }
                else
                {
                    HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 0;
                    m_SkillIconUI.SetActive(false);
                    m_CDMaskUI.SetActive(false);
                    m_TimeTxtUI.SetActive(false);
                    m_StartMaskUI.SetActive(false);
                    m_BuffMaskUI.SetActive(false);
                }
            }
        }
        else
        {
            // Only states 2 and 4 have live effects to undo. The stored state is left as it is,
            // and the true branch sorts it out on reactivation.
            if (HeroSkillForm.GetSkillState(m_SkillNumber) == 2 || HeroSkillForm.GetSkillState(m_SkillNumber) == 4)
            {
                if (m_SkillNumber == 1)
                {
                    GFXS _skill2 = ObjectPool.instance.GetObj<GFXS>("Skill2");
                    if (_skill2 != null)
                    {
                        _skill2.SetClose();
                    }

                    // 音效 【战吼】
                    MasterAudio.StopAllOfSound("Skill2");

                    if (m_BuffSkill[0].activeInHierarchy)
                    {
                        m_BuffSkill[0].SetActive(false);
                    }
                }
                else if (m_SkillNumber == 2)
                {
                    // These lines set fixed values instead of subtracting the captured amounts:
                    // crit becomes 0.02, pet buffs, damage buff and touch coin become 0. Any other
                    // contribution to these fields is cleared as well.
                    PxTapGameControl.instance.m_Crit = 0.02f;
                    if (m_BuffSkill[1].activeInHierarchy)
                    {
                        m_BuffSkill[1].SetActive(false);
                    }
                }
                else if (m_SkillNumber == 3)
                {
                    for (int i = 0; i < PxTapGameControl.instance.m_Pet.Length; i++)
                    {
                        PetForm.instance.m_AsBuff[i] = 0;
                    }
                    if (m_BuffSkill[2].activeInHierarchy)
                    {
                        m_BuffSkill[2].SetActive(false);
                    }
                }
                else if (m_SkillNumber == 4)
                {
                    HeroForm.instance.m_DamageBuff = 0;
                    if (m_BuffSkill[3].activeInHierarchy)
                    {
                        m_BuffSkill[3].SetActive(false);
                    }
                }
                else if (m_SkillNumber == 5) //财运亨通
                {
                    PxTapGameControl.instance.m_TouchCoin = 0;

                    if (m_BuffSkill[4].activeInHierarchy)
                    {
                        m_BuffSkill[4].SetActive(false);
                    }
                }
            }
            // Deactivating here stops every coroutine on this object, including any cooldown
            // countdown, while m_isCD stays as it was.
            gameObject.SetActive(false);
        }
    }
}
