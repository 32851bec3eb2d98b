// The main scene, built in code in place of Unity's scene file: one object for each of the game's
// scene scripts, their references joined as the scene joined them, the array lengths, inspector
// numbers and names the scripts read.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scene
{
    // Active at start, woken in this order: the pool before PxTapGameControl, the forms before
    // anything touches PXSave.instance.
    static readonly Type[] s_Active =
    {
        typeof(ObjectPool), typeof(SystemSettings.SettingData), typeof(ACValue), typeof(Loading), typeof(ConfirmationWindow),
        typeof(HeroForm), typeof(HeroSkillForm), typeof(OtherSkillForm), typeof(ArtifactForm),
        typeof(EquipmentForm), typeof(SoulEquipmentForm), typeof(PetForm), typeof(PaperDollForm),
        typeof(MovePath), typeof(FloatTextPanel), typeof(SprayCGValue), typeof(LevelSceneBG),
        typeof(LevelBakemono), typeof(UI_Control), typeof(PXHUD), typeof(NewAtvice), typeof(NewMail),
        typeof(StoryControl), typeof(TeachTask), typeof(GuildControl), typeof(PxTapGameControl),
    };

    // Scripts that live on prefabs, loaded or cloned at run time, never in the scene itself.
    static readonly HashSet<Type> s_Prefabs = new HashSet<Type>
    {
        typeof(Bakemono), typeof(PetAbility), typeof(PetBullets), typeof(FloatText), typeof(NakeSheep),
        typeof(EquipmentMapEdit), typeof(EquipmentMapAI), typeof(SoulEquipmentMapEdit), typeof(PaperDollObj),
        typeof(BattleMapItem), typeof(HeroSheepAI),
    };

    // Array lengths the scene set, by "Class.field".
    static readonly Dictionary<string, int> s_Lengths = new Dictionary<string, int>
    {
        { "UI_Control.m_HeroSkill", 6 }, { "FlyReward.m_HeroSkill", 6 }, { "PxTapGameControl.m_FlyReward", 2 },
        { "SummonPetField.m_Item", 33 }, { "ArtifactField.m_AFItem", 30 }, { "BuyLevelxN.m_Btn", 4 },
        { "PXHUD.m_CoinValue", 3 }, { "PXHUD.m_GemValue", 3 }, { "PXHUD.m_AFValue", 2 },
        { "PxTapGameControl.m_BossBirthPos", 1 }, { "PxTapGameControl.m_VipIcon", 1 },
        { "HeroSkill.m_BuffIcon", 5 }, { "HeroSkill.m_BuffSkill", 5 }, { "HeroSkill.m_BuffTimeTxt", 5 },
    };

    static readonly Dictionary<Type, Component> s_One = new Dictionary<Type, Component>();
    static readonly Dictionary<Type, Array> s_Rows = new Dictionary<Type, Array>();

    public static void Build()
    {
        s_One.Clear();
        s_Rows.Clear();
        foreach (Type t in s_Active) { One(t); }

        PxTapGameControl game = (PxTapGameControl)s_One[typeof(PxTapGameControl)];
        game.m_PetList = new GameObject("PetList").transform;
        game.m_TouchPanel.name = "Touch_Panel";
        game.m_TouchPanel.AddComponent<BoxCollider>();

        foreach (Type t in s_Active) { s_One[t].gameObject.SetActive(true); }
    }

    /// <summary>The scene's one object holding a script of that type, made on first need.</summary>
    static Component One(Type t)
    {
        Component c;
        if (s_One.TryGetValue(t, out c)) { return c; }
        GameObject go = new GameObject(t.Name);
        go.SetActive(false);
        c = go.AddComponent(t);
        s_One[t] = c;
        Join(c);
        return c;
    }

    static bool IsScript(Type t)
    {
        return t.IsSubclassOf(typeof(MonoBehaviour)) && !s_Prefabs.Contains(t);
    }

    /// <summary>Points the script's empty references at the scene's objects.</summary>
    static void Join(Component c)
    {
        for (Type ct = c.GetType(); ct != null && ct != typeof(MonoBehaviour); ct = ct.BaseType)
        {
            foreach (FieldInfo f in ct.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) { continue; }
                if (f.IsNotSerialized) { continue; }
                Type ft = f.FieldType;
                object value = f.GetValue(c);
                if (IsScript(ft) && (value == null || !(UnityEngine.Object)value))
                {
                    f.SetValue(c, One(ft));
                }
                else if (ft == typeof(GameObject))
                {
                    Type panel = PanelType(f.Name);
                    if (panel != null && panel != c.GetType())
                    {
                        GameObject filled = value as GameObject;
                        if (filled != null && filled.transform.parent == c.transform) { UnityEngine.Object.DestroyImmediate(filled); }
                        f.SetValue(c, One(panel).gameObject);
                    }
                }
                else if (ft.IsArray && value == null)
                {
                    int n;
                    if (s_Lengths.TryGetValue(ct.Name + "." + f.Name, out n)) { f.SetValue(c, Rows(c, f, ft.GetElementType(), n)); }
                }
            }
        }
    }

    /// <summary>A scene script named like the field (m_ and a UI ending aside), if there is one.</summary>
    static Type PanelType(string field)
    {
        string name = field.StartsWith("m_") ? field.Substring(2) : field;
        Type t = typeof(PxTapGameControl).Assembly.GetType(name);
        return t != null && IsScript(t) ? t : null;
    }

    static Array Rows(Component owner, FieldInfo f, Type element, int n)
    {
        Array rows;
        // Two arrays of the same script rows with one length are the same rows (the hero skills).
        if (IsScript(element) && s_Rows.TryGetValue(element, out rows) && rows.Length == n) { return rows; }
        rows = Array.CreateInstance(element, n);
        for (int i = 0; i < n; i++)
        {
            GameObject go = new GameObject(f.Name + i);
            go.transform.SetParent(owner.transform, false);
            if (element == typeof(GameObject)) { rows.SetValue(go, i); continue; }
            if (element == typeof(Transform)) { rows.SetValue(go.transform, i); continue; }
            Component row = go.AddComponent(element);
            rows.SetValue(row, i);
            if (IsScript(element)) { Join(row); }
        }
        if (IsScript(element)) { s_Rows[element] = rows; }
        return rows;
    }
}
