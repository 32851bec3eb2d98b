// The main scene, built in code in place of Unity's scene file: one object for each of the game's
// scene scripts, their references joined as the scene joined them, the array lengths, inspector
// numbers and names the scripts read.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scene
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
        typeof(StoryControl), typeof(TeachTask), typeof(WoolControl),
        typeof(HeroCharacter), typeof(EquipmentEran), typeof(PetEary), typeof(MjGameControl), typeof(PxTapGameControl),
    };

    // Parts of a row or panel that each holder has its own of, never shared.
    static readonly HashSet<Type> s_Parts = new HashSet<Type>
    {
        typeof(CheckinButt), typeof(GuildMemberItem), typeof(GuildListItem), typeof(MailButton), typeof(MjRoomItem),
        typeof(SoulEquipmentItem), typeof(EquipmentItem), typeof(PaperDollItem), typeof(HeroSkillItem), typeof(PetItem),
        typeof(AFItem), typeof(TrophyBossButt), typeof(BuyLevelBtn), typeof(ShopItem), typeof(HeroItem),
        typeof(HeroReincarnItem), typeof(BezierLine),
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
        { "PxTapGameControl.m_BossBirthPos", 2 }, { "PxTapGameControl.m_VipIcon", 1 },
        { "HeroSkill.m_BuffIcon", 5 }, { "HeroSkill.m_BuffSkill", 5 }, { "HeroSkill.m_BuffTimeTxt", 5 },
        { "ArtifactShow.m_AFIconObj", 30 }, { "CharacterSkillField.m_HeroSkillItem", 6 },
        { "EquipmentField.m_LevelUPBtn", 3 }, { "EquipmentField.m_ValueTxt", 6 }, { "FloatTextPanel.m_DmgColors", 8 },
        { "HeroAllSkill.m_SkillCD", 6 }, { "HeroAllSkill.m_SkillIcon", 6 }, { "HeroAllSkill.m_SkillName", 6 },
        { "HeroAllSkill.m_SkillText", 6 }, { "HeroAllSkill.m_SkillUD", 6 }, { "HeroChange.m_ChangeCoolDownMask", 5 },
        { "HeroChange.m_ChangeLock", 5 }, { "HeroChange.m_HeroTexture", 5 }, { "HeroChange.m_ChangeHeroBtn", 5 },
        { "HeroCharacter.m_Hero", 5 }, { "OtherItemField.m_CashItem", 7 }, { "OtherItemField.m_Progress", 4 },
        { "OtherItemField.m_ProgressBar", 4 }, { "OtherItemField.m_ProgressTxt", 4 }, { "PXHUD.m_CharacterDMG", 1 },
        { "PXHUD.m_PetAllDps", 1 }, { "PXHUD.m_PlayerName", 1 }, { "PetDeath.m_PetName", 3 },
        { "UI_Control.m_BakemonoNewAttackUI", 3 }, { "WeekBossPanel.m_BossBtn", 6 }, { "WeekBossPanel.m_BossName", 6 },
        { "WeekBossPanel.m_BossHP", 6 }, { "WoolControl.m_Wools", 10 }, { "DailyBossTask.m_Item", 5 },
        { "StoryControl.m_DialogueCharacters", 2 }, { "StoryControl.m_DialoguePet", 2 }, { "StoryControl.m_DialogueSheep", 2 },
        { "EquipmentShop.m_Item", 4 }, { "NewAttackItem.m_ItemBtnLock", 3 }, { "NewAttackItem.m_ItemBtns", 3 },
        { "OfflineAttack.m_ItemObj", 3 }, { "OfflineAttack.m_ItemTxt", 2 }, { "ServerBuffActivity.m_BuffTxt", 3 },
        { "ServerBuffActivity.m_Item", 3 }, { "MailPanel.Icons", 15 }, { "MailController.buttons", 1 },
        { "HeroSoulEquipmentStock.m_PageSwitchBtn", 5 },
        { "HeroEquipmentStock.m_EqBtn", 8 }, { "PaperDollPanel.m_AnimSelectsArrow", 2 }, { "PaperDollPanel.m_ItemListObj", 11 },
        { "SpriteNumber.m_Number", 1 }, { "EarnEquipment.m_Item", 5 },
    };

    // Rows that the code turns on only as it fills them, so the scene holds them hidden till then.
    static readonly HashSet<string> s_HiddenRows = new HashSet<string>
    {
        "ArtifactField.m_AFItem", "ServerBuffActivity.m_Item", "EquipmentShop.m_Item",
    };

    // The scene's tagged way points that MovePath was set up from: name, tag, count.
    static readonly string[,] s_Points =
    {
        { "SheepMovePoint", "MovePoint0", "6" }, { "EmDecorativeRange", "MovePoint1", "4" },
        { "SolSheepMovePoint", "MovePoint2", "4" }, { "HeroSheepMovePoint", "MovePoint3", "4" },
    };

    // The areas: the pasture, the decoration range, the soul sheep's corner of the pasture, the hero sheep's field.
    static readonly float[,] s_Rings = { { 0f, 3.5f, 8f, 4f }, { 0f, 3.5f, 9f, 5f }, { 6f, 6f, 1.5f, 1.5f }, { 0f, -12f, 8f, 6f } };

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
        // The monsters walk in from the upper right or, by way of the top, the upper left.
        game.m_BossBirthPos[0].transform.position = new Vector3(6f, 10f, 0f);
        game.m_BossBirthPos[1].transform.position = new Vector3(-6f, 12f, 0f);
        game.m_BossExitPos.transform.position = new Vector3(-8f, 10f, 0f);
        // The shake moves the sheep camera.
        game.m_SheepCamera.gameObject.AddComponent<CameraShake>();
        game.m_HpbarAlphaCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        game.m_Clontrol.m_BakemonoHPUI.AddComponent<UIWidget>();
        // The intro's background sprite.
        game.m_NewAccountStory.gameObject.AddComponent<UISprite>();
        // The load progress, its text and bar, sit in the panel that Hide closes.
        Loading loading = (Loading)s_One[typeof(Loading)];
        loading.m_ProgressTxt.transform.SetParent(loading.m_LoadingPanel.transform, false);
        loading.m_ProgressBar.transform.SetParent(loading.m_LoadingPanel.transform, false);
        FloatTextPanel floats = (FloatTextPanel)s_One[typeof(FloatTextPanel)];
        floats.m_MaxCount = 20;
        floats.m_TextObj.AddComponent<UILabel>();
        floats.m_TextObj.AddComponent<FloatText>();
        // The one tooltip a hold shows (a skill, a check-in day, a soul item), its label hidden till then.
        UITooltip tip = new GameObject("Tooltip").AddComponent<UITooltip>();
        tip.text = Child(tip.gameObject, "TooltipLabel").AddComponent<UILabel>();
        tip.text.gameObject.SetActive(false);
        // The boss panels share one parent, which the game opens and closes.
        GameObject bosses = new GameObject("BossPanel");
        bosses.SetActive(false);
        foreach (Type t in new[] { typeof(DailyBossTask), typeof(WeekBossPanel), typeof(ActivityBossPanel) })
        {
            One(t).transform.SetParent(bosses.transform, false);
        }
        MovePath paths = (MovePath)s_One[typeof(MovePath)];
        paths.m_PetSheepMovePoints = Points(0);
        paths.m_PastureRange = Points(1);
        paths.m_BakemonoRange = Points(2);
        paths.m_HeroSheepMovePoints = Points(3);

        SetupAttacks(); SetupHero(); SetupPets(); SetupRelics(); SetupEquipment(); SetupSoul();
        SetupStory(); SetupBosses(); SetupSave(); SetupSocial(); SetupRooms();

        foreach (Type t in s_Active) { s_One[t].gameObject.SetActive(true); }
    }

    // Each job's own wiring, in host/Scene.<Job>.cs.
    static partial void SetupAttacks();
    static partial void SetupHero();
    static partial void SetupPets();
    static partial void SetupRelics();
    static partial void SetupEquipment();
    static partial void SetupSoul();
    static partial void SetupStory();
    static partial void SetupBosses();
    static partial void SetupSave();
    static partial void SetupSocial();
    static partial void SetupRooms();

    static Transform[] Points(int kind)
    {
        Transform[] points = new Transform[int.Parse(s_Points[kind, 2])];
        for (int i = 0; i < points.Length; i++)
        {
            GameObject go = new GameObject(s_Points[kind, 0] + " (" + (i + 1) + ")");
            go.tag = s_Points[kind, 1];
            // Each kind's points ring its area (centre x, y, radii x, y in s_Rings), so the areas are polygons.
            double angle = 2 * Math.PI * i / points.Length;
            go.transform.position = new Vector3(s_Rings[kind, 0] + s_Rings[kind, 2] * (float)Math.Cos(angle),
                s_Rings[kind, 1] + s_Rings[kind, 3] * (float)Math.Sin(angle), 0f);
            points[i] = go.transform;
        }
        return points;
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
        Nest(c);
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
                    f.SetValue(c, s_Parts.Contains(ft) ? Part(c, f.Name, ft) : One(ft));
                }
                else if (ft == typeof(GameObject))
                {
                    GameObject filled = value as GameObject;
                    if (filled != null && IsButton(f.Name)) { Button(filled); }
                    Type panel = PanelType(f.Name);
                    if (panel != null && panel != c.GetType())
                    {
                        if (filled != null && filled.transform.parent == c.transform) { UnityEngine.Object.DestroyImmediate(filled); }
                        f.SetValue(c, One(panel).gameObject);
                    }
                }
                else if (ft.IsArray && (value == null || ((Array)value).Length == 0))
                {
                    int n;
                    if (s_Lengths.TryGetValue(ct.Name + "." + f.Name, out n)) { f.SetValue(c, Rows(c, f, ft.GetElementType(), n)); }
                }
            }
        }
    }

    /// <summary>A label named after a button or object field (m_BossBut, m_BossButtxt) sits on it.</summary>
    static void Nest(Component c)
    {
        FieldInfo[] fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
        foreach (FieldInfo label in fields)
        {
            UILabel text = label.FieldType == typeof(UILabel) ? label.GetValue(c) as UILabel : null;
            if (text == null || text.transform.parent != c.transform) { continue; }
            FieldInfo best = null;
            foreach (FieldInfo f in fields)
            {
                if (f.FieldType == typeof(GameObject) && f.Name.Length >= 4 && label.Name.StartsWith(f.Name) && label.Name != f.Name
                    && (best == null || f.Name.Length > best.Name.Length)) { best = f; }
            }
            GameObject holder = best == null ? null : best.GetValue(c) as GameObject;
            if (holder != null && holder.transform.parent == c.transform) { text.transform.SetParent(holder.transform, false); }
        }
    }

    static bool IsButton(string field)
    {
        return field.Contains("Btn") || field.Contains("Button") || field.EndsWith("But") || field.EndsWith("Butt");
    }

    /// <summary>A button as the scene has them: a sprite with a collider.</summary>
    static GameObject Button(GameObject go)
    {
        if (go.GetComponent<UISprite>() == null) { go.AddComponent<UISprite>(); }
        if (go.GetComponent<BoxCollider>() == null) { go.AddComponent<BoxCollider>(); }
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>A close button on the panel.</summary>
    static void Closer(GameObject panel)
    {
        Button(Child(panel, "CloseBtn")).AddComponent<UIButton>().onClick.Add(new EventDelegate(() => panel.SetActive(false)));
    }

    /// <summary>A tick that a click flips, then tells its panel, as the toggle's change call did.</summary>
    static void Tick(UIToggle toggle, EventDelegate.Callback changed)
    {
        Button(toggle.gameObject).AddComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            toggle.value = !toggle.value;
            changed();
        }));
    }

    /// <summary>A scene script named like the field (m_ aside), if there is one.</summary>
    static Type PanelType(string field)
    {
        string name = field.StartsWith("m_") ? field.Substring(2) : field;
        Type t = typeof(PxTapGameControl).Assembly.GetType(name);
        return t != null && IsScript(t) ? t : null;
    }

    /// <summary>A part of its own for the holder: a child object with the script.</summary>
    static Component Part(Component holder, string name, Type t, GameObject go = null)
    {
        if (go == null) { go = Child(holder.gameObject, name); }
        Component c = go.AddComponent(t);
        Join(c);
        Nest(c);
        return c;
    }

    static Array Rows(Component owner, FieldInfo f, Type element, int n)
    {
        Array rows;
        // Two arrays of the same script rows with one length are the same rows (the hero skills).
        if (IsScript(element) && s_Rows.TryGetValue(element, out rows) && rows.Length == n) { return rows; }
        rows = Array.CreateInstance(element, n);
        if (!typeof(UnityEngine.Object).IsAssignableFrom(element)) { return rows; }
        bool hidden = s_HiddenRows.Contains(f.DeclaringType.Name + "." + f.Name);
        for (int i = 0; i < n; i++)
        {
            GameObject go = Child(owner.gameObject, f.Name + i);
            if (hidden) { go.SetActive(false); }
            if (element == typeof(GameObject)) { rows.SetValue(go, i); continue; }
            if (element == typeof(Transform)) { rows.SetValue(go.transform, i); continue; }
            Component row = IsScript(element) ? Part(owner, f.Name + i, element, go) : go.AddComponent(element);
            rows.SetValue(row, i);
            // A row knows its place where it has a number field for it.
            FieldInfo number = element.GetField("m_Number") ?? element.GetField("m_SkillNumber");
            if (number != null && number.FieldType == typeof(int)) { number.SetValue(row, i); }
        }
        if (IsScript(element)) { s_Rows[element] = rows; }
        return rows;
    }
}
