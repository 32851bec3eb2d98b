/*
 * Runs one pooled sheep enemy: Init sizes it, sets its sprite sorting layer and hides it, then
 * SetData picks the boss, money or normal form with its HP and money, and Open shows it and takes
 * a TonTon effect from the pool. Tap damage through IsDamage lowers m_HP, starts a random
 * expression coroutine and spawns tap effects and floating damage text. Kanryou puts the sheep in
 * a random resting pose and sets a flag; while that flag holds, Update keeps the TonTon effect
 * open or closed against the server time. Nigero and Death clear the shared flags, and Death also
 * spawns a death effect and a coloured NakeSheep from the pool. SetAnim and SetPhiz remember the
 * last state and skip repeated requests.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class Bakemono : Actor
{
    /// <summary>
    /// Death uses each value to choose the pool key of the NakeSheep it spawns.
    /// </summary>
    public enum SheepBodyColor
    {
        Black,
        While,
        Kaki,
        Red,
        Yellow,
    }

    public Color m_HairColor = Color.white;
    public SheepBodyColor m_BodyColor = SheepBodyColor.Yellow;
    /// <summary>
    /// Set by SetData: true for type 1, false for type 2; any other type leaves the earlier value
    /// unchanged.
    /// </summary>
    public bool m_isMoneybakemono = false;
    /// <summary>
    /// Local scale used by Init and SetData when the sheep is not a boss.
    /// </summary>
    public Vector3 m_NormalSize;

    public bool m_isBoss = false;
    public Vector3 m_BossSize;
    public float m_BossAttackProbability = 0;
    /// <summary>
    /// Only reduced, by IsDamage; nothing here clamps it or checks it against zero.
    /// </summary>
    public double m_HP = 0;
    public double m_Money = 0;

    /// <summary>
    /// Copied into m_Effect by Init, so the death effect spawns here and not at the sheep's current
    /// position.
    /// </summary>
    public Vector3 m_FixedPos;
    /// <summary>
    /// Its world position anchors the TonTon effect in Update and the Touch_Ton hit effect.
    /// </summary>
    public GameObject m_TonTonObj;
    /// <summary>
    /// Driven only through the bools that SetAnim writes.
    /// </summary>
    public Animator m_SA;
    public GameObject m_SheepObj;
    public SpriteRenderer m_PhizObj;
    public string m_layerName;
    /// <summary>
    /// Both default keys have zero tangents, so the curve eases in and out; it gives 0.5 at time
    /// 0.5 and runs from 0 to 1.
    /// </summary>
    public AnimationCurve m_AlphaCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0), new Keyframe(1, 1) });

    public enum SheepState
    {
        Run,
        Walk,
        Feed,
        Idel,
        Idel2,
        Sleep,
        Shock
    }

    /// <summary>
    /// Starts at Idel, so the Close call made by Init writes nothing to the animator, because
    /// SetAnim skips a repeated state.
    /// </summary>
    private SheepState m_State = SheepState.Idel;


    public enum SheepPhiz
    {
        Close,
        Sleep,
        Heart,
        Sad,
        Phiz01,
        Phiz02,
        Phiz03,
        Phiz04,
        Phiz05,
        Phiz06,
        Phiz07,
        Phiz08,
        Phiz09,
        Phiz10,
        Phiz11,
        Phiz12
    }

    /// <summary>
    /// Starts at Sleep rather than Close, so Init's Close does hide the expression sprite; a first
    /// SetPhiz(Sleep) would be skipped.
    /// </summary>
    private SheepPhiz m_Phiz = SheepPhiz.Sleep;

    /// <summary>
    /// Set on every hit and cleared only by Nigero and Death; read through GetSheepIsDamge.
    /// </summary>
    private bool m_isDamage = false;
    /// <summary>
    /// The coroutine sets this but never clears it, so after the first expression PlayPhiz restarts
    /// only while m_isKanryou is true, until Nigero or Death resets it.
    /// </summary>
    private bool m_isPlayPhiz = false;
    /// <summary>
    /// Set by Kanryou and cleared by a tap hit, Nigero and Death; Update drives the TonTon effect
    /// only while it is true.
    /// </summary>
    private bool m_isKanryou = false;

    private Vector3 m_Effect;

    /// <summary>
    /// Replaced with a fresh pooled object on every Open; Close keeps the reference after closing
    /// it.
    /// </summary>
    private GFXS m_TonEffect;

    /// <summary>
    /// Filled by Init; SetSheepAlphaCurve needs Init to have run first.
    /// </summary>
    private SpriteRenderer[] m_Renderers;

    void Update()
    {
        if(m_TonEffect != null && m_isKanryou)
        {
            // Both branches below call SetOpen, so the effect is opened and moved to the anchor on
            // every frame until the server time reaches the cash skill's end.
            if (ElbeTix.GameServer.ServerTime < PxTapGameControl.instance.m_CashSkillBakemonoTonTonOverTime)
            {
                if (m_TonEffect != null && m_TonEffect.gameObject.activeSelf)
                {
                    m_TonEffect.SetOpen(GetTonTonPostion());
                }
                else if (m_TonEffect != null && !m_TonEffect.gameObject.activeSelf)
                {
                    m_TonEffect.SetOpen(GetTonTonPostion());
                }
            }
            else
            {
                if (m_TonEffect != null && m_TonEffect.gameObject.activeSelf)
                {
                    m_TonEffect.SetClose();
                }
            }
        }
    }

    /// <summary>
    /// Must run before SetSheepAlphaCurve, because it fills m_Renderers; it ends with Close, so the
    /// sheep stays hidden until Open.
    /// </summary>
    public void Init()
    {
        if (m_isBoss)
        {
            this.transform.localScale = m_BossSize;
        }
        else
        {
            this.transform.localScale = m_NormalSize;
        }

        // The death effect position is fixed here, once, from the inspector value.
        m_Effect = m_FixedPos;

        m_Renderers = m_SheepObj.GetComponentsInChildren<SpriteRenderer>();

        for (int i = 0; i < m_Renderers.Length; i++)
        {
            m_Renderers[i].sortingLayerName = m_layerName;
        }

        Close();
    }

    /// <summary>
    /// Type 2 makes a boss, type 1 a money sheep, and any other value a normal-sized sheep. For
    /// example, SetData(1, 500, 20) gives normal scale, money true, boss false and HP 500.
    /// </summary>
    public void SetData(int i_Type, double i_hp, double i_money)
    {
        if (i_Type == 2)
        {
            this.transform.localScale = m_BossSize;
            m_isBoss = true;
            m_isMoneybakemono = false;
        }
        else
        {
            this.transform.localScale = m_NormalSize;
            if (i_Type == 1)
            {
                m_isMoneybakemono = true;
            }
            m_isBoss = false;
        }

        m_HP = i_hp;
        m_Money = i_money;
    }

    /// <summary>
    /// Resets the pose to idle, hides the expression and the TonTon effect, then deactivates the
    /// object, which also stops any running expression coroutine.
    /// </summary>
    public void Close()
    {
        SetAnim(SheepState.Idel);
        SetPhiz(SheepPhiz.Close);
        if (m_TonEffect != null)
        {
            m_TonEffect.SetClose();
        }
        gameObject.SetActive(false);
    }

    public void Open()
    {
        // Takes a new effect on each call, even if the sheep was opened before.
        m_TonEffect = ObjectPool.instance.GetObj<GFXS>("TonTon");
        // While the cash skill is still running and an anchor exists, the new effect starts
        // closed; Update reopens it at the anchor once Kanryou sets the resting flag.
        if (ElbeTix.GameServer.ServerTime < PxTapGameControl.instance.m_CashSkillBakemonoTonTonOverTime && m_TonTonObj != null)
        {
            m_TonEffect.SetClose();
        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Switches to the run pose and clears all three flags, so Update stops driving the TonTon
    /// effect and PlayPhiz can start again.
    /// </summary>
    public void Nigero()
    {
        if(m_TonEffect != null && m_TonEffect.gameObject.activeSelf)
        {
            m_TonEffect.SetClose();
        }
        
        SetAnim(SheepState.Run);
        SetPhiz(SheepPhiz.Close);
        m_isDamage = false;
        m_isPlayPhiz = false;
        m_isKanryou = false;
    }

    public void Kanryou()
    {
        // The integer overload excludes the maximum, giving 0, 1 or 2: one chance in three of
        // sleeping, and otherwise Idel2 or Feed.
        int _state = UnityEngine.Random.Range(0, 3);

        if (_state == 0)
        {
            SetAnim(SheepState.Sleep);
            SetPhiz(SheepPhiz.Sleep);
        }
        else
        {
            if (_state == 1)
            {
                SetAnim(SheepState.Idel2);
            }
            else
            {
                SetAnim(SheepState.Feed);
            }

            // Gives 0 to 6, so each of Phiz01 to Phiz07 has one chance in seven.
            _state = UnityEngine.Random.Range(0, 7);

            if (_state == 0)
            {
                SetPhiz(SheepPhiz.Phiz01);
            }
            else if (_state == 1)
            {
                SetPhiz(SheepPhiz.Phiz02);
            }
            else if (_state == 2)
            {
                SetPhiz(SheepPhiz.Phiz03);
            }
            else if (_state == 3)
            {
                SetPhiz(SheepPhiz.Phiz04);
            }
            else if (_state == 4)
            {
                SetPhiz(SheepPhiz.Phiz05);
            }
            else if (_state == 5)
            {
                SetPhiz(SheepPhiz.Phiz06);
            }
            else if (_state == 6)
            {
                SetPhiz(SheepPhiz.Phiz07);
            }
        }

        // Setting this last hands the TonTon effect over to Update on the next frame.
        m_isKanryou = true;
    }

    public void Death()
    {
        // The integer range gives 0 to 99, so the coin sound plays on 65 of 100 deaths.
        if (UnityEngine.Random.Range(0, 100) < 65f)
        {
            DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Touchmoney");
        }
        m_isDamage = false;
        m_isPlayPhiz = false;
        m_isKanryou = false;
        // Close runs before the spawns, but the transform is still readable, so the NakeSheep
        // takes the current position and scale; a boss leaves a boss-sized one.
        Close();

        GFX _GFX = ObjectPool.instance.GetObj<GFX>("BakemonoDeath");

        if (_GFX != null)
        {
            _GFX.Setup(m_Effect);
        }

        NakeSheep _NS = null;

        switch (m_BodyColor)
        {
            case Bakemono.SheepBodyColor.Black:
                _NS = ObjectPool.instance.GetObj<NakeSheep>("NakeSheepB");
                break;
            case Bakemono.SheepBodyColor.While:
                _NS = ObjectPool.instance.GetObj<NakeSheep>("NakeSheepW");
                break;
            case Bakemono.SheepBodyColor.Kaki:
                _NS = ObjectPool.instance.GetObj<NakeSheep>("NakeSheepK");
                break;
            case Bakemono.SheepBodyColor.Red:
                _NS = ObjectPool.instance.GetObj<NakeSheep>("NakeSheepR");
                break;
            case Bakemono.SheepBodyColor.Yellow:
                _NS = ObjectPool.instance.GetObj<NakeSheep>("NakeSheepY");
                break;
        }
        if (_NS != null)
        {
            _NS.Open(transform.position, transform.localScale);
        }
    }

    /// <summary>
    /// Every source lowers HP and marks damage, but only source 0 (tap) gets visual feedback. For a
    /// normal sheep, a damage of 100 with multiple 2 removes 200 HP.
    /// </summary>
    public void IsDamage(int i_SourceofDamage, double i_Damage, float i_CriticalStrikeMultiple, bool i_isCriticalStrike, bool i_isTonTon, bool i_isNewAttackTouct, bool i_isNewAttackSlide)
    {

        if (m_isBoss)
        {
            // For bosses the product is also scaled by 1 plus the pet bonus divided by 100.
            m_HP -= i_Damage * i_CriticalStrikeMultiple * (1 + PetForm.GetPetSkillBossDamage() / 100);
        }
        else
        {
            m_HP -= i_Damage * i_CriticalStrikeMultiple; 
        }
        

        m_isDamage = true;

        //0.tap
        if (i_SourceofDamage == 0)
        {
            
            // Runs before m_isKanryou is cleared, so a hit on a resting sheep restarts the
            // expression even if one is already playing.
            PlayPhiz();
            m_isKanryou = false;

            GFX _GFX = null;
            if (i_isTonTon)
            {
                DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("TouchTonTon");
                _GFX = ObjectPool.instance.GetObj<GFX>("Touch_Ton");

                if (_GFX != null)
                {
                    _GFX.Setup(GetTonTonPostion());
                }
            }

            TouchTap _TP = null;
            // While the touch cash skill lasts, the long tap effect is used instead of the plain
            // one.
            if (ElbeTix.GameServer.ServerTime < PxTapGameControl.instance.m_CashSkillTouchOverTime)
            {
                _TP = ObjectPool.instance.GetObj<TouchTap>("Touch_TapLong");

                if (_TP != null)
                {
                    // When hero skill 2 is in state 2 or 4, the tap effect is drawn at 1.5 times
                    // its size.
                    if(HeroSkillForm.GetSkillState(2) == 2 || HeroSkillForm.GetSkillState(2) == 4)
                    {
                        _TP.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    }
                    else
                    {
                        _TP.transform.localScale = Vector3.one;
                    }

                    // If the pool gives back an object that is already active, it is retriggered
                    // in place through OnEnable instead of being moved to a new hitbox point.
                    if (_TP.gameObject.activeInHierarchy)
                    {
                        _TP.OnEnable();
                    }
                    else
                    {
                        _TP.SetOpen(GetRangePostion());
                    }
                }
            }
            else
            {
                _TP = ObjectPool.instance.GetObj<TouchTap>("Touch_Tap");

                if (_TP != null)
                {
                    if (HeroSkillForm.GetSkillState(2) == 2 || HeroSkillForm.GetSkillState(2) == 4)
                    {
                        _TP.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    }
                    else
                    {
                        _TP.transform.localScale = Vector3.one;
                    }

                    _TP.SetOpen(GetRangePostion());
                }
            }
            // Scales the world position by the orthographic size and lifts it 300 units; position
            // (2, 1, 0) with size 5 gives (0.4, 300.2, 0).
            Vector3 pos = transform.position / PxTapGameControl.instance.m_SheepCamera.orthographicSize + new Vector3(0, 300, 0);
            // The first matching branch wins: a critical hit with exactly one of TonTon, touch or
            // slide uses style 4, 5 or 6. The shown number is damage times the multiple without
            // the boss bonus, so on a boss it can be lower than the HP removed.
            if (i_isTonTon && i_isCriticalStrike && !i_isNewAttackTouct && !i_isNewAttackSlide)
            {
                FloatTextPanel.FloatShow(ACValue.instance.SetString(i_Damage * (i_CriticalStrikeMultiple)), 40, 4, pos, 0.9f, 1.0f, new Vector3(0f, 200f, 0f));
            }
            else if (!i_isTonTon && i_isCriticalStrike && i_isNewAttackTouct && !i_isNewAttackSlide)
            {
                FloatTextPanel.FloatShow(ACValue.instance.SetString(i_Damage * (i_CriticalStrikeMultiple)), 40, 5, pos, 0.9f, 1.0f, new Vector3(0f, 200f, 0f));
            }
            else if (!i_isTonTon && i_isCriticalStrike && !i_isNewAttackTouct && i_isNewAttackSlide)
            {
                FloatTextPanel.FloatShow(ACValue.instance.SetString(i_Damage * (i_CriticalStrikeMultiple)), 40, 6, pos, 0.9f, 1.0f, new Vector3(0f, 200f, 0f));
            }
            else if (i_isTonTon && !i_isCriticalStrike && !i_isNewAttackTouct && !i_isNewAttackSlide)
            {
                FloatTextPanel.FloatShow(ACValue.instance.SetString(i_Damage * (i_CriticalStrikeMultiple)), 25, 4, pos, 1.1f, 1.5f, new Vector3(0f, 200f, 0f));
            }
            else if (!i_isTonTon && i_isCriticalStrike && !i_isNewAttackTouct && !i_isNewAttackSlide)
            {
                // A critical hit with no flags uses style 7 when hero skill 4 is in state 2 or 4,
                // and style 0 otherwise; the fallback below covers every other mix of flags.
                FloatTextPanel.FloatShow(ACValue.instance.SetString(i_Damage * (i_CriticalStrikeMultiple)), 30, (HeroSkillForm.GetSkillState(4) == 2 || HeroSkillForm.GetSkillState(4) == 4)? 7 : 0, pos, 1.0f, 1.0f, new Vector3(0f, 200f, 0f));
            }
            else
            {
                FloatTextPanel.FloatShow(ACValue.instance.SetString(i_Damage * (i_CriticalStrikeMultiple)), 20, (HeroSkillForm.GetSkillState(4) == 2 || HeroSkillForm.GetSkillState(4) == 4)? 7 : 0, pos, 1.2f, 2.0f, new Vector3(0f, 200f, 0f));
            }
        
        }
    }

    /// <summary>
    /// Returns early only while an expression is marked as playing and the sheep is not resting.
    /// </summary>
    public void PlayPhiz()
    {
        if (m_isPlayPhiz && !m_isKanryou)
        {
            return;
        }
        StartCoroutine(PlayPhizC());
    }

    private IEnumerator PlayPhizC()
    {
        m_isPlayPhiz = true;

        // Each value from 0 to 6 selects one pose and expression pair, each with one chance in
        // seven.
        int _state = UnityEngine.Random.Range(0, 7);

        if (_state == 0)
        {
            SetAnim(SheepState.Idel2);
            SetPhiz(SheepPhiz.Phiz08);
        }
        else if (_state == 1)
        {
            SetAnim(SheepState.Feed);
            SetPhiz(SheepPhiz.Phiz09);
        }
        else if (_state == 2)
        {
            SetAnim(SheepState.Idel);
            SetPhiz(SheepPhiz.Phiz10);
        }
        else if (_state == 3)
        {
            SetAnim(SheepState.Feed);
            SetPhiz(SheepPhiz.Phiz11);
        }
        else if (_state == 4)
        {
            SetAnim(SheepState.Run);
            SetPhiz(SheepPhiz.Phiz12);
        }
        else if (_state == 5)
        {
            SetAnim(SheepState.Idel);
            SetPhiz(SheepPhiz.Sad);
        }
        else if (_state == 6)
        {
            SetAnim(SheepState.Feed);
            SetPhiz(SheepPhiz.Heart);
        }
        yield return new WaitForSeconds(3.5f);

        // If Kanryou ran during the wait, its resting pose and expression are left in place.
        if (!m_isKanryou)
        {
            SetPhiz(SheepPhiz.Close);
            SetAnim(SheepState.Idel);
            yield return new WaitForSeconds(1.5f);
        }
    }

    /// <summary>
    /// Divides only x and y by the orthographic size and keeps z; position (5, -10, 3) with size 5
    /// gives (1, -2, 3).
    /// </summary>
    public Vector3 SheepCameraToScreenCamera()
    {
        Vector3 pos = this.transform.position;
        pos.x = pos.x / PxTapGameControl.instance.m_SheepCamera.orthographicSize;
        pos.y = pos.y / PxTapGameControl.instance.m_SheepCamera.orthographicSize;

        return pos;
    }

    private Vector3 GetTonTonPostion()
    {
        // Throws if m_TonTonObj is unset; Update and the TonTon tap path both call this.
        return m_TonTonObj.transform.position;
    }

    /// <summary>
    /// Picks a random point inside the hitbox inherited from Actor, with z left at 0. With size (2,
    /// 4), center (0, 1) and position (3, 0), x falls in 2 to 4 and y in -1 to 3.
    /// </summary>
    public Vector3 GetRangePostion()
    {
        float x = UnityEngine.Random.Range(-(hitbox.Size.x / 2), hitbox.Size.x / 2);
        float y = UnityEngine.Random.Range(-(hitbox.Size.y / 2), hitbox.Size.y / 2);
        return new Vector3(this.transform.position.x+hitbox.Center.x+x, this.transform.position.y+hitbox.Center.y+y);
    }

	#region Get
	public bool GetSheepIsPhiz { get { return this.m_isPlayPhiz; } }

    public bool GetSheepIsDamge { get { return this.m_isDamage; } }

	#endregion

	#region setting

	/// <summary>
	/// Keeps each renderer's RGB and sets its alpha to the curve value at _Timer.
	/// </summary>
	public void SetSheepAlphaCurve(float _Timer)
    {
        for (int i = 0; i < m_Renderers.Length; i++)
        {
            Color c = m_Renderers[i].color;
            m_Renderers[i].color = new Color(c.r, c.g, c.b, m_AlphaCurve.Evaluate(_Timer));
        }
    }

    /// <summary>
    /// Each state sets exactly one animator bool to true, except Idel and the default, which clear
    /// all six. Because of the cached state, bools changed elsewhere are not rewritten by a
    /// repeated request.
    /// </summary>
    public void SetAnim(SheepState i_State)
    {
        if(m_State == i_State)
        {
            return;
        }

        switch (i_State)
        {
            case SheepState.Run:
                m_SA.SetBool("run", true);
                m_SA.SetBool("walk", false);
                m_SA.SetBool("feed", false);
                m_SA.SetBool("static2", false);
                m_SA.SetBool("couch", false);
                m_SA.SetBool("shock", false);
                break;
            case SheepState.Walk:
                m_SA.SetBool("run", false);
                m_SA.SetBool("walk", true);
                m_SA.SetBool("feed", false);
                m_SA.SetBool("static2", false);
                m_SA.SetBool("couch", false);
                m_SA.SetBool("shock", false);
                break;
            case SheepState.Feed:
                m_SA.SetBool("run", false);
                m_SA.SetBool("walk", false);
                m_SA.SetBool("feed", true);
                m_SA.SetBool("static2", false);
                m_SA.SetBool("couch", false);
                m_SA.SetBool("shock", false);
                break;
            case SheepState.Idel:
                m_SA.SetBool("run", false);
                m_SA.SetBool("walk", false);
                m_SA.SetBool("feed", false);
                m_SA.SetBool("static2", false);
                m_SA.SetBool("couch", false);
                m_SA.SetBool("shock", false);
                break;
            case SheepState.Idel2:
                m_SA.SetBool("run", false);
                m_SA.SetBool("walk", false);
                m_SA.SetBool("feed", false);
                m_SA.SetBool("static2", true);
                m_SA.SetBool("couch", false);
                m_SA.SetBool("shock", false);
                break;
            case SheepState.Sleep:
                m_SA.SetBool("run", false);
                m_SA.SetBool("walk", false);
                m_SA.SetBool("feed", false);
                m_SA.SetBool("static2", false);
                m_SA.SetBool("couch", true);
                m_SA.SetBool("shock", false);
                break;
            case SheepState.Shock:
                m_SA.SetBool("run", false);
                m_SA.SetBool("walk", false);
                m_SA.SetBool("feed", false);
                m_SA.SetBool("static2", false);
                m_SA.SetBool("couch", false);
                m_SA.SetBool("shock", true);
                break;

            default:
                m_SA.SetBool("run", false);
                m_SA.SetBool("walk", false);
                m_SA.SetBool("feed", false);
                m_SA.SetBool("static2", false);
                m_SA.SetBool("couch", false);
                m_SA.SetBool("shock", false);
                break;
        }

        m_State = i_State;
    }
    /// <summary>
    /// Each visible expression loads its sprite from Resources on every change and then activates
    /// the object; only Close leaves it hidden. The cache means a repeated value neither reloads
    /// nor reactivates it.
    /// </summary>
    public void SetPhiz(SheepPhiz i_Phiz)
    {
        if (m_Phiz == i_Phiz)
        {
            return;
        }

        switch (i_Phiz)
        {
            case SheepPhiz.Close:
                m_PhizObj.gameObject.SetActive(false);
                break;
            case SheepPhiz.Sleep:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx04");
                break;
            case SheepPhiz.Heart:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx_heart");
                break;
            case SheepPhiz.Sad:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx_sad");
                break;
            case SheepPhiz.Phiz01:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx05");
                break;
            case SheepPhiz.Phiz02:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx06");
                break;
            case SheepPhiz.Phiz03:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx07");
                break;
            case SheepPhiz.Phiz04:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx08");
                break;
            case SheepPhiz.Phiz05:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx10");
                break;
            case SheepPhiz.Phiz06:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx11");
                break;
            case SheepPhiz.Phiz07:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx12");
                break;
            case SheepPhiz.Phiz08:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx13");
                break;
            case SheepPhiz.Phiz09:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx14");
                break;
            case SheepPhiz.Phiz10:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx15");
                break;
            case SheepPhiz.Phiz11:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx16");
                break;
            case SheepPhiz.Phiz12:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx17");
                break;
            default:
                m_PhizObj.gameObject.SetActive(false);
                break;
        }

        if (i_Phiz != SheepPhiz.Close)
        {
            m_PhizObj.gameObject.SetActive(true);
        }

        m_Phiz = i_Phiz;
    }
	#endregion
}
