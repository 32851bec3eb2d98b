// Wiring the scene made for the hero: its panel, level-up bar, skills, hero switch and reincarnation.
using System;
using UnityEngine;

public static partial class Scene
{
    static partial void SetupHero()
    {
        UI_Control ui = (UI_Control)One(typeof(UI_Control));
        // The hero panel is one page of the bottom menu's features panel.
        CharacterSkillField field = ui.m_CharacterSkillField;
        field.transform.SetParent(ui.m_FeaturesPanelUI.transform, false);
        // The ×1/×10/×100/max bar; BuyLevelxN tells its buttons apart by name.
        GameObject bar = new GameObject("BuyLevelxN");
        bar.transform.SetParent(field.transform, false);
        BuyLevelxN xn = bar.AddComponent<BuyLevelxN>();
        string[] steps = { "levelx1Btn", "levelx10Btn", "levelx100Btn", "levelxMaxBtn" };
        xn.m_Btn = new BuyLevelBtn[steps.Length];
        for (int i = 0; i < steps.Length; i++) { xn.m_Btn[i] = (BuyLevelBtn)Part(xn, steps[i], typeof(BuyLevelBtn)); }

        // A skill's boosted-buff timer sits on its buff badge.
        foreach (HeroSkill skill in ui.m_HeroSkill)
        {
            for (int i = 0; i < skill.m_BuffSkill.Length; i++)
            {
                skill.m_BuffTimeTxt[i].transform.SetParent(skill.m_BuffSkill[i].transform, false);
                skill.m_BuffIcon[i].transform.SetParent(skill.m_BuffSkill[i].transform, false);
                skill.m_BuffSkill[i].SetActive(false);
            }
        }

        // The friend and guild skill buttons sit on the skill bar beside the hero's six.
        foreach (Type t in new[] { typeof(FriendSkill), typeof(GuildSkill) })
        {
            One(t).transform.SetParent(ui.transform, false);
            One(t).gameObject.SetActive(true);
        }

        // The hero heads C0..C4, the buff badge, and the button that opens the strip.
        HeroChange change = (HeroChange)One(typeof(HeroChange));
        for (int i = 0; i < change.m_ChangeHeroBtn.Length; i++) { change.m_ChangeHeroBtn[i].name = "C" + i; }
        change.m_BuffIcon.transform.SetParent(change.m_BuffObj.transform, false);
        change.m_BuffTimeTxt.transform.SetParent(change.m_BuffObj.transform, false);
        change.m_BuffObj.SetActive(false);
        foreach (Component part in new Component[] { change.m_HeroName, change.m_GetCondition, change.m_GetSkill })
        {
            part.transform.SetParent(change.m_HeroInfo.transform, false);
        }
        change.m_HeroInfo.SetActive(false);
        // Releasing a held hero hides its info: a second listener beside the one Init sets.
        foreach (GameObject head in change.m_ChangeHeroBtn)
        {
            UIEventListener.Get(head);
            head.AddComponent<UIEventListener>().onPress = (go, down) => { if (!down) { change.m_HeroInfo.SetActive(false); } };
        }
        GameObject open = Button(Child(ui.gameObject, "HeroChangeBtn"));
        open.AddComponent<UIButton>().onClick.Add(new EventDelegate(change, "Init"));

        // The peel tick re-counts the crystals.
        HeroReincarn reincarn = (HeroReincarn)One(typeof(HeroReincarn));
        Tick(reincarn.m_IsToggle, reincarn.CheckIsPeel);

        // The switch's effects, pooled as the scene's pool held them.
        ObjectPool pool = (ObjectPool)One(typeof(ObjectPool));
        pool.RegisterObj<GFX>("Buff0", "Effect/", 1);
        foreach (string name in new[] { "Buff1", "Buff2", "Buff3", "Buff4", "Buff1s", "Buff2s", "Buff3s", "Buff4s" })
        {
            pool.RegisterObj<GFXS>(name, "Effect/", 1);
        }
    }
}
