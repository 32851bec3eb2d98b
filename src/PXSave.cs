/*
 * Keeps the player's currencies, counters, timers and settings in one lazily created PXSave
 * object, mostly wrapped in safeInt and safeDouble, and moves that state to and from PlayerPrefs
 * and the game server. Shop code checks and changes balances through the static canAfford, pay and
 * earnCurrency helpers, each of which reads and writes the shared instance and refreshes the HUD
 * when one exists. save asks SaveJson for a snapshot, which it builds from GetPlayer (hero,
 * skills, equipment, boss timers) and GetPet (pets), then writes it locally and passes it to the
 * game control and the cloud uploader. Two loading paths exist: UpdateStats copies server stats,
 * achievements, item and pet lists into this object and other forms, while cloudDataLoad decrypts
 * or parses a downloaded save, falls back to a backup or the local copy, retries the download, and
 * then writes every field back. Reset swaps in a fresh object, so references taken before it keep
 * the old values.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using SimpleJSON;
using ElbeTix;
using GameSecurity;

/// <summary>
/// Plain class rather than a MonoBehaviour; the single shared copy lives in _instance and is
/// reached through the instance property, and every static helper below works on that copy.
/// </summary>
public class PXSave
{
    // Avoids double cloud data loading
    static public bool cloudLoading;
    /// <summary>
    /// Backing field for instance; null until first read, and replaced wholesale by Reset.
    /// </summary>
    private static PXSave _instance;
    /// <summary>
    /// Filled from the PlayerPrefs "pid" key in UpdateStats and from the save's "playerID" in
    /// cloudDataLoad; it is part of the text hashed in SaveJson, so changing it changes the stored
    /// hash.
    /// </summary>
    public string playerID;
	public string playerName;
    /// <summary>
    /// Set only by UpdateStats from the part of the server nickname after '|'; SaveJson does not
    /// write it, so it lives only as long as this object.
    /// </summary>
    public string playerTitle;// 新增玩家稱號

    public string fbID;
    public string googleID;
    /// <summary>
    /// Six flags allocated in the constructor; GetPlayer writes one "newattackN" key per element
    /// and cloudDataLoad reads back exactly six, so the array length and that loop count have to
    /// stay equal.
    /// </summary>
    public bool[] NewAttack;
    public bool IsKillBoss;

    /// <summary>
    /// Coin is a double-backed value; pay clamps it at zero after subtracting, and every
    /// earnCurrency overload adds the full amount without truncation.
    /// </summary>
    public safeDouble coin;
    /// <summary>
    /// Integer-backed currencies such as gem receive amounts through an (int) cast in pay and
    /// earnCurrency, so fractional parts are dropped, e.g. paying 2.9 gems removes 2.
    /// </summary>
    public safeInt gem;
    public safeInt ticketC;
    public safeInt ticketG;
    /// <summary>
    /// Like coin, TransCrystal is double-backed and clamped at zero after a payment.
    /// </summary>
    public safeDouble TransCrystal;
    public safeInt Peeling;
    public safeDouble topCoin;
    /// <summary>
    /// Loaded from the server key "HeroCount" in UpdateStats; the constructor starts it at 1.
    /// </summary>
    public safeInt NowHeros;
    public safeInt NowLevel;
    public DateTime LastTransTime;
    /// <summary>
    /// UpdateStats reads this from the server key "PrestigeCount", not from a key with this field's
    /// name.
    /// </summary>
    public safeDouble ReincarnCount;
    public safeDouble KillBakemonoCount;
    public safeDouble KillBossCount;
    public safeDouble KillMoneyBakemonoCount;
    public safeDouble TouchCount;
    public safeDouble CritCount;
    public safeDouble SkillCount;
    public safeInt MaxLevel;
    public safeDouble MaxCoin;
    public safeDouble TcCount;
    public safeDouble MaxPetDps;
    public safeInt MaxPetLv;
    public safeInt TouchRewardCount;
    public safeDouble AllPetDeathCount;

    public safeInt TeachProgress;
    public safeDouble Daily_KillBakemonoCount;
    public safeDouble Daily_KillBossCount;
    public safeDouble Daily_KillMoneyBakemonoCount;
    public safeDouble Daily_TouchCount;
    public safeDouble Daily_CritCount;
    public safeDouble Daily_PetLevel;
    public safeDouble Daily_TouchRewardCount;

    /// <summary>
    /// Daily boss value and the HP level below; only DailyBossHPLevel is written to the save (as
    /// "dbh" inside characterform).
    /// </summary>
    public safeDouble DailyBoss;
    public int DailyBossHPLevel;
    /// <summary>
    /// These four end times are saved by GetPlayer only while they are at or after the server time,
    /// so an expired timer is dropped from the save and loads back as DateTime.MinValue.
    /// </summary>
    public DateTime WeekBossOverTime;
    public DateTime WeekBoss_SSRTime;
    public DateTime WeekBoss_URTime;
    public DateTime WeekBoss_LGTime;

    /// <summary>
    /// Same save rule as the week boss times: a time earlier than the server time at save is
    /// omitted and reads back as DateTime.MinValue.
    /// </summary>
    public DateTime ActivityBossOverTime;
    public DateTime ActivityBoss_SSRTime;
    public DateTime ActivityBoss_URTime;
    public DateTime ActivityBoss_LGTime;
    /// <summary>
    /// Six strings, initially null; GetPlayer writes each under "newabnumberN" and cloudDataLoad
    /// reads the same six keys back.
    /// </summary>
    public string[] AB_Number;

    /// <summary>
    /// Saved under the key "offlinecoin"; a missing or empty value loads as DateTime.MinValue.
    /// </summary>
    public DateTime OfflineTime;
    public DateTime PetAdsTime;

    /// <summary>
    /// Stored as an int in the save under "Vip" and read back with AsInt, so any non-zero value
    /// survives the round trip.
    /// </summary>
    public safeInt isVIP;
    public bool isOpenStory;

    /// <summary>
    /// GetPlayer always writes loadcheck as 1, so after cloudDataLoad applies a save produced by
    /// that method this field reads 1, while a fresh object holds 0.
    /// </summary>
    public int LoadCheck;
    // Cloud Save
    public DateTime timeStamp;
    public safeInt checkVail;
    /// <summary>
    /// The JSON most recently applied by cloudDataLoad; starts as an empty JSONClass in the
    /// constructor.
    /// </summary>
    public JSONClass saveJSON;

    /// <summary>
    /// Counts consecutive failed cloud loads. With LoadCountMax 2, failures one and two raise it to
    /// 1 and 2; the third finds 2 &gt;= 2, shows the failure notice and resets it to 0; every
    /// failure still requests the download again.
    /// </summary>
    private static int LoadCount;
    private static int LoadCountMax = 2;
    /// <summary>
    /// Static flag that lets cloudDataLoad fall back to the old cloud save once; when it is already
    /// true the next failed check sends a support message instead. Reset does not clear it.
    /// </summary>
    static bool Cloudsupport;

    /// <summary>
    /// Sets defaults for this object and also writes into HeroForm.instance and
    /// SystemSettings.SettingData.instance, so creating a PXSave, whether through the instance
    /// getter or Reset, also resets hero level and damage to 1 and restores the default settings;
    /// both of those instances are dereferenced here.
    /// </summary>
    public PXSave()
    {
        playerID = string.Empty;
        playerName = string.Empty;
        fbID = string.Empty;
        googleID = string.Empty;
        level = (safeInt)1;
        coin = (safeDouble)0d;
        credit = (safeInt)0;
        gem = (safeInt)0;
        xp = (safeInt)0;
        TransCrystal = (safeDouble)0d;
        Peeling = (safeInt)0;
        ticketC = (safeInt)0;
        ticketG = (safeInt)0;
        topCoin = (safeDouble)0d;
        topPoint = (safeInt)0;
        NowLevel = (safeInt)0;
        win = (safeInt)0;
        xpUp = null;
        coinUp = null;
        LastTransTime = new DateTime();
        KillBakemonoCount = (safeDouble)0d;
        KillBossCount = (safeDouble)0d;
        KillMoneyBakemonoCount = (safeDouble)0d;
        TouchCount = (safeDouble)0d;
        CritCount = (safeDouble)0d;
        SkillCount = (safeDouble)0d;
        MaxLevel = (safeInt)0;
        MaxCoin = (safeDouble)0d;
        TcCount = (safeDouble)0d;
        MaxPetDps = (safeDouble)0d;
        MaxPetLv = (safeInt)0;
        ReincarnCount = (safeDouble)0d;
        TouchRewardCount = (safeInt)0;
        AllPetDeathCount = (safeDouble)0d;
        TeachProgress = (safeInt)0;
        Daily_KillBakemonoCount = (safeDouble)0d;
        Daily_KillBossCount = (safeDouble)0d;
        Daily_KillMoneyBakemonoCount = (safeDouble)0d;
        Daily_TouchCount = (safeDouble)0d;
        Daily_CritCount = (safeDouble)0d;
        Daily_PetLevel = (safeDouble)0d;
        Daily_TouchRewardCount = (safeDouble)0d;
        DailyBoss = (safeDouble)0d;
        DailyBossHPLevel = 0;
        WeekBossOverTime = new DateTime();
        WeekBoss_SSRTime = new DateTime();
        WeekBoss_URTime = new DateTime();
        WeekBoss_LGTime = new DateTime();
        ActivityBossOverTime = new DateTime();
        ActivityBoss_SSRTime = new DateTime();
        ActivityBoss_URTime = new DateTime();
        ActivityBoss_LGTime = new DateTime();
        // Six null entries; GetPlayer writes whatever they hold under the "newabnumber" keys.
        AB_Number = new string[6];
        OfflineTime = new DateTime();
        PetAdsTime = new DateTime();
        isVIP = (safeInt)0;
        isOpenStory = false;
        NowHeros = (safeInt)1;
        // Six false flags, the count that GetPlayer and cloudDataLoad both iterate over.
        NewAttack = new bool[6];
        IsKillBoss = false;
        // Shared hero state is reset here, not just this object's fields; anything created before
        // a Reset sees level 1 and damage 1 afterwards.
        HeroForm.instance.m_CharacterLV = (safeInt)1;
        HeroForm.instance.m_AttackDamage = 1d;
        // Settings defaults applied on every construction; cloudDataLoad later replaces them with
        // the saved values.
        SystemSettings.SettingData.instance.gameSpeed = 1f;
        SystemSettings.SettingData.instance.sfxVolume = 1f;
        SystemSettings.SettingData.instance.musicVolume = 1f;
        SystemSettings.SettingData.instance.storySpeed = 1.25f;
        SystemSettings.SettingData.instance.story = false;
        SystemSettings.SettingData.instance.push = false;
        SystemSettings.SettingData.instance.zoom = false;
        // Starts empty so readers of saveJSON get an object rather than null before any cloud
        // load.
        saveJSON = new JSONClass();
    }

    /// <summary>
    /// Lazily creates the object on first read, which also runs the constructor's side effects on
    /// HeroForm and the settings.
    /// </summary>
    public static PXSave instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new PXSave();
            }
            return _instance;
        }
    }

    //For Shop
    public static bool canAfford(ItemCost cost)
    {
        // Compares the held balance with the cost using >=, so an exact match is affordable, e.g.
        // 100 coin against a cost of 100 returns true; tickC, tickG and any other currency not
        // listed fall through to false.
        switch (cost.currency)
        {
            case InGameCurrency.coin:
                return instance.coin >= cost.amount;
            case InGameCurrency.credit:
                return instance.credit >= cost.amount;
            case InGameCurrency.gem:
                return instance.gem >= cost.amount;
            case InGameCurrency.TransCrystal:
                return instance.TransCrystal >= cost.amount;
            case InGameCurrency.Peeling:
                return instance.Peeling >= cost.amount;
        }
        return false;
    }
    /// <summary>
    /// Same comparison as the ItemCost overload, taking the currency and amount separately;
    /// currencies outside the switch, including both ticket types, return false.
    /// </summary>
    public static bool canAfford(InGameCurrency currency, double amount)
    {
        switch (currency)
        {
            case InGameCurrency.coin:
                return instance.coin >= amount;
            case InGameCurrency.credit:
                return instance.credit >= amount;
            case InGameCurrency.gem:
                return instance.gem >= amount;
            case InGameCurrency.TransCrystal:
                return instance.TransCrystal >= amount;
            case InGameCurrency.Peeling:
                return instance.Peeling >= amount;
        }
        return false;
    }

    /// <summary>
    /// Subtracts without checking the balance first, so callers run canAfford beforehand; after the
    /// switch only coin and TransCrystal are clamped at zero, so the int-backed currencies can go
    /// below zero.
    /// </summary>
    public static void pay(ItemCost cost)
    {
        switch (cost.currency)
        {
            case InGameCurrency.coin:
                instance.coin -= cost.amount;
                break;
            case InGameCurrency.credit:
                // The (int) cast truncates toward zero, so a cost of 3.7 credit removes 3.
                instance.credit -= (int)cost.amount;
                break;
            case InGameCurrency.gem:
                instance.gem -= (int)cost.amount;
                break;
            case InGameCurrency.tickC:
                instance.ticketC -= (int)cost.amount;
                break;
            case InGameCurrency.tickG:
                instance.ticketG -= (int)cost.amount;
                break;
            case InGameCurrency.TransCrystal:
                instance.TransCrystal -= cost.amount;
                break;
            case InGameCurrency.Peeling:
                instance.Peeling -= (int)cost.amount;
                break;
        }
        // Example: 30 coin minus a cost of 50 gives -20, which this line raises to 0.
        if (instance.coin < 0) instance.coin = 0;
        if (instance.TransCrystal < 0) instance.TransCrystal = 0;
        // The HUD refresh only runs when a HUD exists, so payments made outside a scene with a HUD
        // still change the balance.
        if (PXHUD.instance != null)
            PXHUD.instance.AllUpdateHUD();
    }
    /// <summary>
    /// Same steps as the ItemCost overload: subtract, clamp coin and TransCrystal at zero, refresh
    /// the HUD if present.
    /// </summary>
    public static void pay(InGameCurrency currency, double amount)
    {
        switch (currency)
        {
            case InGameCurrency.coin:
                instance.coin -= amount;
                break;
            case InGameCurrency.credit:
                instance.credit -= (int)amount;
                break;
            case InGameCurrency.gem:
                instance.gem -= (int)amount;
                break;
            case InGameCurrency.tickC:
                instance.ticketC -= (int)amount;
                break;
            case InGameCurrency.tickG:
                instance.ticketG -= (int)amount;
                break;
            case InGameCurrency.TransCrystal:
                instance.TransCrystal -= amount;
                break;
            case InGameCurrency.Peeling:
                instance.Peeling -= (int)amount;
                break;
        }
        if (instance.coin < 0) instance.coin = 0;
        if (instance.TransCrystal < 0) instance.TransCrystal = 0;
        if (PXHUD.instance != null)
            PXHUD.instance.AllUpdateHUD();
    }

    /// <summary>
    /// Adds to the chosen balance with no clamp and no upper bound, then refreshes the HUD if
    /// present; unlisted currencies change nothing but still trigger the refresh.
    /// </summary>
    public static void earnCurrency(InGameCurrency currency, int amount)
    {
        switch (currency)
        {
            case InGameCurrency.coin:
                instance.coin += amount;
                break;
            case InGameCurrency.credit:
                instance.credit += amount;
                break;
            case InGameCurrency.gem:
                instance.gem += amount;
                break;
            case InGameCurrency.tickC:
                instance.ticketC += amount;
                break;
            case InGameCurrency.tickG:
                instance.ticketG += amount;
                break;
            case InGameCurrency.TransCrystal:
                instance.TransCrystal += amount;
                break;
            case InGameCurrency.Peeling:
                instance.Peeling += amount;
                break;
        }
        if (PXHUD.instance != null)
            PXHUD.instance.AllUpdateHUD();
    }
    /// <summary>
    /// Same as the int overload; for int-backed currencies the long is cast with (int), which in
    /// C#'s default unchecked context wraps values outside the int range instead of throwing.
    /// </summary>
    public static void earnCurrency(InGameCurrency currency, long amount)
    {
        switch (currency)
        {
            case InGameCurrency.coin:
                instance.coin += amount;
                break;
            case InGameCurrency.credit:
                instance.credit += (int)amount;
                break;
            case InGameCurrency.gem:
                instance.gem += (int)amount;
                break;
            case InGameCurrency.tickC:
                instance.ticketC += (int)amount;
                break;
            case InGameCurrency.tickG:
                instance.ticketG += (int)amount;
                break;
            case InGameCurrency.TransCrystal:
                instance.TransCrystal += amount;
                break;
            case InGameCurrency.Peeling:
                instance.Peeling += (int)amount;
                break;
        }
        if (PXHUD.instance != null)
            PXHUD.instance.AllUpdateHUD();
    }
    /// <summary>
    /// Coin and TransCrystal get the full double, while int-backed currencies get the truncated
    /// value, e.g. 1.7 gem adds 1.
    /// </summary>
    public static void earnCurrency(InGameCurrency currency, double amount)
    {
        switch (currency)
        {
            case InGameCurrency.coin:
                instance.coin += amount;
                break;
            case InGameCurrency.credit:
                instance.credit += (int)amount;
                break;
            case InGameCurrency.gem:
                instance.gem += (int)amount;
                break;
            case InGameCurrency.tickC:
                instance.ticketC += (int)amount;
                break;
            case InGameCurrency.tickG:
                instance.ticketG += (int)amount;
                break;
            case InGameCurrency.TransCrystal:
                instance.TransCrystal += amount;
                break;
            case InGameCurrency.Peeling:
                instance.Peeling += (int)amount;
                break;
        }
        if (PXHUD.instance != null)
            PXHUD.instance.AllUpdateHUD();
    }

    //For Battle End Payment
    public safeInt win;
    /// <summary>
    /// Set by FetchItem to the first mall item key held with a positive count, or left null when
    /// none is held; both start as null in the constructor.
    /// </summary>
    public string xpUp;
    public string coinUp;


    //Local
    public safeInt level;        //level
    /// <summary>
    /// Saved as "xp" by SaveJson; UpdateStats and cloudDataLoad both overwrite it from their
    /// sources.
    /// </summary>
    public safeInt xp;           //Experience
    /// <summary>
    /// Backs the credit currency in the shop helpers; saved and loaded under "credit".
    /// </summary>
    public safeInt credit;
    /// <summary>
    /// Loaded by UpdateStats from "topPoint"; SaveJson does not write it.
    /// </summary>
    public safeInt topPoint;     //Score

	
	// For game data saving and downloading
	
	public static void save(bool _saveMustBe = false)
	{
        // With _saveMustBe true this check is skipped, which is how cloudDataLoad forces a save
        // after an error.
        if(PxTapGameControl.instance.savePxDataTest() && !_saveMustBe)
        {
            return;
        }
        else
        {
            JSONClass saveJson;
			
            // A hero level of 0 or less, or damage of 0 or less, is taken to mean live state is
            // not ready; the previous "data" string is parsed and reused instead of writing a
            // zero-level snapshot over it.
            if (((int)HeroForm.instance.m_CharacterLV <= 0) ||(HeroForm.instance.GetDMG() <= 0))
            {
                string DataCatch = PlayerPrefs.GetString("data");
                // If the earlier local copy cannot be produced as a JSONClass, the null check
                // below ends the save with nothing written.
                saveJson = (JSONClass)JSON.Parse(DataCatch);
				
                if (saveJson == null)
                {
                    return;
                }
            }
            else
            {
                // Calculate save jason
                saveJson = SaveJson();
            }

            // Save locally
            PlayerPrefs.SetString("pid", ElbeTix.GameServer.playerInfo.id.ToString());
            PlayerPrefs.SetString("lang", SystemSettings.SettingData.instance.language);

            // Volume settings are stored as separate PlayerPrefs floats besides being included in
            // the JSON.
            PlayerPrefs.SetFloat("sound", SystemSettings.SettingData.instance.sfxVolume);
            PlayerPrefs.SetFloat("music", SystemSettings.SettingData.instance.musicVolume);

            // "data" holds the plain JSON text; the level guard above and the hero check in
            // cloudDataLoad both read this key as a fallback.
            PlayerPrefs.SetString("data", saveJson.ToString());
            // Save into server
            PxTapGameControl.instance.savePxData(saveJson, _saveMustBe);
			
            // 直接存到雲端功能函式
            cloudDataSave(_saveMustBe);

            // Writes the same string to "data" again inside a try whose catch swallows any
            // exception.
            try
            {
                PlayerPrefs.SetString("data", saveJson.ToString());
            }
            catch
            {
            }
        }
		
	}
	
    /// <summary>
    /// Builds a snapshot with SaveJson, uploads its text to the server, and passes mustSave
    /// through; the result arrives in cloudDataSaveReceive.
    /// </summary>
    public static void cloudDataSave(bool mustSave = false)
    {
        JSONClass saveJson = new JSONClass();
        saveJson = SaveJson();

        // Save into server
        GameServer.uploadSave(saveJson.ToString(), new EleCellProfileCallback(cloudDataSaveReceive), mustSave);
    }

    /// <summary>
    /// Upload callback; its body is empty, so neither success nor an error string changes any
    /// state.
    /// </summary>
    public static void cloudDataSaveReceive(string err, string message)
    {
        // err == null for success, if something goes wrong, err will   be the error string.
    }

    /// <summary>
    /// Builds the top-level save object: identity, currencies, the characterform and petform
    /// subtrees, VIP and story flags, a server-time stamp, the settings, and a hash over identity
    /// and balances.
    /// </summary>
    public static JSONClass SaveJson()
    {
        JSONClass saveJson = new JSONClass();
		// 存檔版本
		saveJson["saveVersion"].AsInt = 1;
        saveJson["playerID"] = instance.playerID;
        saveJson["playerName"] = instance.playerName;
        saveJson["fbID"] = instance.fbID;
        saveJson["googleID"] = instance.googleID;

        // Basic
        saveJson["level"].AsInt = instance.level;
        saveJson["xp"].AsInt = instance.xp;
        // Double-backed values go in with AsDouble, int-backed ones with AsInt; the loader reads
        // each key back with the matching accessor.
        saveJson["coin"].AsDouble = instance.coin;
        saveJson["credit"].AsInt = instance.credit;
        saveJson["gem"].AsInt = instance.gem;
        saveJson["ticketC"].AsInt = instance.ticketC;
        saveJson["ticketG"].AsInt = instance.ticketG;
        saveJson["TransCrystal"].AsDouble = instance.TransCrystal;

        // Hero
        saveJson["characterform"] = GetPlayer();

        // Pet
        saveJson["petform"] = GetPet();

        saveJson["NowLevel"].AsInt = instance.NowLevel;

        // VIP
        saveJson["Vip"].AsInt = instance.isVIP;

        // 開啟故事功能
        saveJson["OpenStory"].AsBool = instance.isOpenStory;

        // Make time stamp
        saveJson["timeStamp"] = ElbeTix.GameServer.ServerTime.ToString("MM-dd-yyyy HH:mm:ss");

        // BGM sound

        saveJson["sound"].AsFloat = SystemSettings.SettingData.instance.sfxVolume;
        saveJson["music"].AsFloat = SystemSettings.SettingData.instance.musicVolume;

        saveJson["sensitivity"].AsFloat = SystemSettings.SettingData.instance.gameSpeed;
        saveJson["storyspeed"].AsFloat = SystemSettings.SettingData.instance.storySpeed;
        // Boolean settings go in with AsBool; a save without these keys loads them as false
        // because AsBool on a missing key yields false.
        saveJson["story"].AsBool = SystemSettings.SettingData.instance.story;
        saveJson["push"].AsBool = SystemSettings.SettingData.instance.push; 
        saveJson["zoom"].AsBool = SystemSettings.SettingData.instance.zoom;
        saveJson["shake"].AsInt = SystemSettings.SettingData.instance.shake;
        // "lang" is the key cloudDataLoad checks before applying a save, so a snapshot from here
        // always passes that presence test.
        saveJson["lang"] = SystemSettings.SettingData.instance.language;

        // The MD5 input is the four values joined with no separator, in the order ID, name, coin
        // text, gem text; the coin and gem parts come from the wrapper types' ToString, so any
        // change to their formatting changes the hash.
        saveJson["hash"] = GameSecurity.EncryptionHash.Md5Sum(instance.playerID + instance.playerName + instance.coin.ToString() + instance.gem.ToString());

        return saveJson;
    }

    /// <summary>
    /// Writes the pet count and, for each of the 33 pet indices, only the values that are set:
    /// level, skill count, state and evolution above zero and a non-empty reborn time. Skipped keys
    /// load back as 0 through AsInt, so absent and zero mean the same.
    /// </summary>
    public static JSONClass GetPet()
    {
        JSONClass petjson = new JSONClass();

        petjson["count"].AsInt = (safeInt)PxTapGameControl.instance.m_PetCount;

        // Index range 0–32 matches the loader's loop over 33 pets and the PT001–PT033 mapping in
        // UpdateStats.
        for (int i = 0; i < 33; i++)
        {
            if ((safeInt)PetForm.GetLv(i) > 0)
            {
                petjson["lv" + i.ToString()].AsInt = (safeInt)PetForm.GetLv(i);
            }

            if ((safeInt)PetForm.GetSkillCount(i) > 0)
            {
                petjson["skillcount" + i.ToString()].AsInt = (safeInt)PetForm.GetSkillCount(i);
            }
            if ((safeInt)PetForm.GetPetState(i) > 0)
            {
                petjson["state" + i.ToString()].AsInt = (safeInt)PetForm.GetPetState(i);
            }
            if ((safeInt)PetForm.GetEvolution(i) > 0)
            {
                petjson["evo" + i.ToString()].AsInt = (safeInt)PetForm.GetEvolution(i);
            }

            // Reborn time is kept as a string; an empty or null value writes no key at all.
            if (!string.IsNullOrEmpty(PetForm.GetRebornTime(i)))
            {
                petjson["reborntime" + i.ToString()] = (string)PetForm.GetRebornTime(i);
            }
        }
        return petjson;
    }
    //人物
    public static JSONClass GetPlayer()
    {
        JSONClass playerjson = new JSONClass();
        playerjson["lv"].AsInt = HeroForm.instance.m_CharacterLV;
        playerjson["heronumber"].AsInt = (safeInt)PxTapGameControl.instance.m_Character;
        playerjson["dmg"].AsDouble = (safeDouble)HeroForm.instance.GetDMG();
        playerjson["spendcoin"].AsDouble = (safeDouble)HeroForm.instance.m_SpendCoin;
        // One key per NewAttack element, "newattack0" upward; the loader reads six.
        for (int i = 0; i < instance.NewAttack.Length; i++)
        {
            playerjson["newattack" + i.ToString()].AsBool = instance.NewAttack[i];
        }
        playerjson["newtouchattack"].AsInt = HeroForm.instance.m_TouchAttackState;
        playerjson["newslideattack"].AsInt = HeroForm.instance.m_SlideAttackState;
        playerjson["iskillboss"].AsBool = instance.IsKillBoss;

        // Keys are 1-based while the arrays are 0-based: i = 0 writes "skill1state", "skill1lv",
        // "skill1cdover" and "skill1sddition". The key text, spelling included, must stay
        // identical in cloudDataLoad.
        for (int i = 0; i < 6; i++)
        {
            playerjson["skill" + (i + 1) + "state"].AsInt = (safeInt)HeroSkillForm.GetSkillState(i);
            playerjson["skill" + (i + 1) + "lv"].AsInt = (safeInt)HeroSkillForm.GetSkillLv(i);
            playerjson["skill" + (i + 1) + "cdover"] = HeroSkillForm.GetUsageTime(i);
            playerjson["skill" + (i + 1) + "sddition"].AsFloat = HeroSkillForm.instance.m_HeroAddition[i];
        }
        // Slots 0 and 1 of OtherSkillForm go to "fs"/"gs" for state and "fu"/"gu" for usage; the
        // loader restores them into the same slots.
        playerjson["fs"].AsInt = OtherSkillForm.GetSkillState(0);
        playerjson["gs"].AsInt = OtherSkillForm.GetSkillState(1);

        playerjson["fu"] = OtherSkillForm.GetSkillUsage(0);
        playerjson["gu"] = OtherSkillForm.GetSkillUsage(1);

        playerjson["changeskill"].AsInt = HeroSkillForm.instance.m_ChangeHeroState;
        playerjson["changeskillcdover"] = HeroSkillForm.instance.m_ChangeHeroUsageTime;

        playerjson["levelpoint"].AsInt = (safeInt)PxTapGameControl.instance.m_LevelPoint;
        playerjson["dbh"].AsInt = (safeInt)instance.DailyBossHPLevel;
        // These DateTime values are written with the culture-dependent ToString and read back with
        // Convert.ToDateTime, so writing and reading must run under the same culture for the text
        // to parse.
        playerjson["dbr"] = PxTapGameControl.instance.m_DoubleRewardsOverTime.ToString();

        playerjson["cspndot"] = PxTapGameControl.instance.m_CashSkillPetNotDeathOverTime.ToString();
        playerjson["cstot"] = PxTapGameControl.instance.m_CashSkillTouchOverTime.ToString();
        playerjson["csbttot"] = PxTapGameControl.instance.m_CashSkillBakemonoTonTonOverTime.ToString();
        playerjson["csact"] = PxTapGameControl.instance.m_CashSkillAutoClearanceTime.ToString();
        // Stored as plain strings and restored by direct string casts in the loader.
        playerjson["puton3"] = HeroForm.m_EM3xx;
        playerjson["puton4"] = HeroForm.m_EM4xx;
        // "putonA", "putonX" and "putonY" are parallel arrays taken by the same index, so m_EMAxX
        // and m_EMAxY need at least as many entries as m_EMAxx. Indexing an absent key with a
        // number creates a JSON array that grows as items are set.
        for (int i = 0; i < HeroForm.m_EMAxx.Count; i++)
        {
            playerjson["putonA"][i] = HeroForm.m_EMAxx[i].ToString();
            playerjson["putonX"][i] = HeroForm.m_EMAxX[i].ToString();
            playerjson["putonY"][i] = HeroForm.m_EMAxY[i].ToString();
        }

        // Null or empty reset times write no key; the loader fills a missing key with the text of
        // a default DateTime.
        for (int i = 0; i < EquipmentForm.instance.m_ResetTime.Length; i++)
        {
            if (EquipmentForm.instance.m_ResetTime[i] == string.Empty || EquipmentForm.instance.m_ResetTime[i] == null)
            {
                continue;
            }
            playerjson["emlevelupcooltime" + i.ToString()] = EquipmentForm.instance.m_ResetTime[i].ToString();
        }

        // Zero entries are skipped here and the loader turns a missing key back into 0, so these
        // point arrays keep their values through a save and load without storing zeros.
        for (int i = 0; i < EquipmentForm.instance.m_AFPoints.Length; i++)
        {
            if ((safeInt)EquipmentForm.instance.m_AFPoints[i] == 0)
            {
                continue;
            }
            playerjson["AFlevelup" + i.ToString()] = EquipmentForm.instance.m_AFPoints[i].ToString();
        }

        for (int i = 0; i < EquipmentForm.instance.m_SkillPoints.Length; i++)
        {
            if ((safeInt)EquipmentForm.instance.m_SkillPoints[i] == 0)
            {
                continue;
            }
            playerjson["Skilllevelup" + i.ToString()] = EquipmentForm.instance.m_SkillPoints[i].ToString();
        }

        for (int i = 0; i < EquipmentForm.instance.m_EMPoints.Length; i++)
        {
            if ((safeInt)EquipmentForm.instance.m_EMPoints[i] == 0)
            {
                continue;
            }
            playerjson["EMlevelup" + i.ToString()] = EquipmentForm.instance.m_EMPoints[i].ToString();
        }

        // Each daily soul-equipment item is stored as its ToString text in a JSON array, which the
        // loader appends back to the list.
        for (int i = 0; i < SoulEquipmentForm.instance.m_DailyNewEranSolEmItem.Count; i++)
        {
            playerjson["dailynewsolem"][i] = SoulEquipmentForm.instance.m_DailyNewEranSolEmItem[i].ToString();
        }

        // The "solemsp" array length also becomes m_SolEmMapCount when loading.
        for (int i = 0; i < SoulEquipmentForm.m_SolEMAxx.Count; i++)
        {
            playerjson["solemsp"][i] = SoulEquipmentForm.m_SolEMAxx[i].ToString();
        }


        // The HeroSheep subtree is written only when a sheep view exists; the loader only checks
        // whether this subtree exists and raises StoryControl.m_heroSheep.
        if (HeroForm.m_HeroSheep != null)
        {
            //Body  
            playerjson["HeroSheep"]["foot"]["pdname"] = HeroForm.m_HeroSheep.m_Foots[0].sprite == null ? string.Empty : HeroForm.m_HeroSheep.m_Foots[0].sprite.ToString().Replace(" (UnityEngine.Sprite)", string.Empty);
            playerjson["HeroSheep"]["body"]["pdname"] = HeroForm.m_HeroSheep.m_Body.sprite == null ? string.Empty : HeroForm.m_HeroSheep.m_Body.sprite.ToString().Replace(" (UnityEngine.Sprite)", string.Empty);
            playerjson["HeroSheep"]["head"]["pdname"] = HeroForm.m_HeroSheep.m_Head.sprite == null ? string.Empty : HeroForm.m_HeroSheep.m_Head.sprite.ToString().Replace(" (UnityEngine.Sprite)", string.Empty);
            playerjson["HeroSheep"]["face"]["pdname"] = HeroForm.m_HeroSheep.m_Face.sprite == null ? string.Empty : HeroForm.m_HeroSheep.m_Face.sprite.ToString().Replace(" (UnityEngine.Sprite)", string.Empty);
            playerjson["HeroSheep"]["eye1"]["pdname"] = HeroForm.m_HeroSheep.m_EyeOp.sprite == null ? string.Empty : HeroForm.m_HeroSheep.m_EyeOp.sprite.ToString().Replace(" (UnityEngine.Sprite)", string.Empty);
            playerjson["HeroSheep"]["eye2"]["pdname"] = HeroForm.m_HeroSheep.m_EyeCs.sprite == null ? string.Empty : HeroForm.m_HeroSheep.m_EyeCs.sprite.ToString().Replace(" (UnityEngine.Sprite)", string.Empty);
            playerjson["HeroSheep"]["mouth"]["pdname"] = HeroForm.m_HeroSheep.m_Mouth.sprite == null ? string.Empty : HeroForm.m_HeroSheep.m_Mouth.sprite.ToString().Replace(" (UnityEngine.Sprite)", string.Empty);

            // The nine "trans" floats are local position x, y, z in slots 0–2, eulerAngles x, y, z
            // in slots 3–5, and local scale x, y, z in slots 6–8; eulerAngles is the world-space
            // rotation while the other two are local.
            playerjson["HeroSheep"]["faceD"]["pdname"] = HeroForm.m_HeroSheep.m_FD.sprite == null ? string.Empty : HeroForm.m_HeroSheep.m_FD.sprite.ToString().Replace(" (UnityEngine.Sprite)", string.Empty);
            playerjson["HeroSheep"]["faceD"]["trans"][0].AsFloat = HeroForm.m_HeroSheep.m_FD.transform.localPosition.x;
            playerjson["HeroSheep"]["faceD"]["trans"][1].AsFloat = HeroForm.m_HeroSheep.m_FD.transform.localPosition.y;
            playerjson["HeroSheep"]["faceD"]["trans"][2].AsFloat = HeroForm.m_HeroSheep.m_FD.transform.localPosition.z;
            playerjson["HeroSheep"]["faceD"]["trans"][3].AsFloat = HeroForm.m_HeroSheep.m_FD.transform.eulerAngles.x;
            playerjson["HeroSheep"]["faceD"]["trans"][4].AsFloat = HeroForm.m_HeroSheep.m_FD.transform.eulerAngles.y;
            playerjson["HeroSheep"]["faceD"]["trans"][5].AsFloat = HeroForm.m_HeroSheep.m_FD.transform.eulerAngles.z;
            playerjson["HeroSheep"]["faceD"]["trans"][6].AsFloat = HeroForm.m_HeroSheep.m_FD.transform.localScale.x;
            playerjson["HeroSheep"]["faceD"]["trans"][7].AsFloat = HeroForm.m_HeroSheep.m_FD.transform.localScale.y;
            playerjson["HeroSheep"]["faceD"]["trans"][8].AsFloat = HeroForm.m_HeroSheep.m_FD.transform.localScale.z;

            playerjson["HeroSheep"]["headD"]["pdname"] = HeroForm.m_HeroSheep.m_HD.sprite == null ? string.Empty : HeroForm.m_HeroSheep.m_HD.sprite.ToString().Replace(" (UnityEngine.Sprite)", string.Empty);
            playerjson["HeroSheep"]["headD"]["trans"][0].AsFloat = HeroForm.m_HeroSheep.m_HD.transform.localPosition.x;
            playerjson["HeroSheep"]["headD"]["trans"][1].AsFloat = HeroForm.m_HeroSheep.m_HD.transform.localPosition.y;
            playerjson["HeroSheep"]["headD"]["trans"][2].AsFloat = HeroForm.m_HeroSheep.m_HD.transform.localPosition.z;
            playerjson["HeroSheep"]["headD"]["trans"][3].AsFloat = HeroForm.m_HeroSheep.m_HD.transform.eulerAngles.x;
            playerjson["HeroSheep"]["headD"]["trans"][4].AsFloat = HeroForm.m_HeroSheep.m_HD.transform.eulerAngles.y;
            playerjson["HeroSheep"]["headD"]["trans"][5].AsFloat = HeroForm.m_HeroSheep.m_HD.transform.eulerAngles.z;
            playerjson["HeroSheep"]["headD"]["trans"][6].AsFloat = HeroForm.m_HeroSheep.m_HD.transform.localScale.x;
            playerjson["HeroSheep"]["headD"]["trans"][7].AsFloat = HeroForm.m_HeroSheep.m_HD.transform.localScale.y;
            playerjson["HeroSheep"]["headD"]["trans"][8].AsFloat = HeroForm.m_HeroSheep.m_HD.transform.localScale.z;

            playerjson["HeroSheep"]["bodyD"]["pdname"] = HeroForm.m_HeroSheep.m_BD.sprite == null ? string.Empty : HeroForm.m_HeroSheep.m_BD.sprite.ToString().Replace(" (UnityEngine.Sprite)", string.Empty);
            playerjson["HeroSheep"]["bodyD"]["trans"][0].AsFloat = HeroForm.m_HeroSheep.m_BD.transform.localPosition.x;
            playerjson["HeroSheep"]["bodyD"]["trans"][1].AsFloat = HeroForm.m_HeroSheep.m_BD.transform.localPosition.y;
            playerjson["HeroSheep"]["bodyD"]["trans"][2].AsFloat = HeroForm.m_HeroSheep.m_BD.transform.localPosition.z;
            playerjson["HeroSheep"]["bodyD"]["trans"][3].AsFloat = HeroForm.m_HeroSheep.m_BD.transform.eulerAngles.x;
            playerjson["HeroSheep"]["bodyD"]["trans"][4].AsFloat = HeroForm.m_HeroSheep.m_BD.transform.eulerAngles.y;
            playerjson["HeroSheep"]["bodyD"]["trans"][5].AsFloat = HeroForm.m_HeroSheep.m_BD.transform.eulerAngles.z;
            playerjson["HeroSheep"]["bodyD"]["trans"][6].AsFloat = HeroForm.m_HeroSheep.m_BD.transform.localScale.x;
            playerjson["HeroSheep"]["bodyD"]["trans"][7].AsFloat = HeroForm.m_HeroSheep.m_BD.transform.localScale.y;
            playerjson["HeroSheep"]["bodyD"]["trans"][8].AsFloat = HeroForm.m_HeroSheep.m_BD.transform.localScale.z;
            //Foot
            playerjson["HeroSheep"]["footD"]["pdname"] = HeroForm.m_HeroSheep.m_FtD[0].sprite == null ? string.Empty : HeroForm.m_HeroSheep.m_FtD[0].sprite.ToString().Replace(" (UnityEngine.Sprite)", string.Empty);
            for (int i = 0; i < HeroForm.m_HeroSheep.m_FtD.Length; i++)
            {
                playerjson["HeroSheep"]["footD"]["trans" + i][0].AsFloat = HeroForm.m_HeroSheep.m_FtD[i].transform.localPosition.x;
                playerjson["HeroSheep"]["footD"]["trans" + i][1].AsFloat = HeroForm.m_HeroSheep.m_FtD[i].transform.localPosition.y;
                playerjson["HeroSheep"]["footD"]["trans" + i][2].AsFloat = HeroForm.m_HeroSheep.m_FtD[i].transform.localPosition.z;
                playerjson["HeroSheep"]["footD"]["trans" + i][3].AsFloat = HeroForm.m_HeroSheep.m_FtD[i].transform.eulerAngles.x;
                playerjson["HeroSheep"]["footD"]["trans" + i][4].AsFloat = HeroForm.m_HeroSheep.m_FtD[i].transform.eulerAngles.y;
                playerjson["HeroSheep"]["footD"]["trans" + i][5].AsFloat = HeroForm.m_HeroSheep.m_FtD[i].transform.eulerAngles.z;
                playerjson["HeroSheep"]["footD"]["trans" + i][6].AsFloat = HeroForm.m_HeroSheep.m_FtD[i].transform.localScale.x;
                playerjson["HeroSheep"]["footD"]["trans" + i][7].AsFloat = HeroForm.m_HeroSheep.m_FtD[i].transform.localScale.y;
                playerjson["HeroSheep"]["footD"]["trans" + i][8].AsFloat = HeroForm.m_HeroSheep.m_FtD[i].transform.localScale.z;
            }
        }

        // Each boss time is written only if it is not earlier than the server time; e.g. an end
        // time one minute in the past is left out and comes back as DateTime.MinValue on load.
        if (instance.WeekBossOverTime >= ElbeTix.GameServer.ServerTime)
        {
            playerjson["newweekbosstime"] = instance.WeekBossOverTime.ToString();
        }
        if (instance.WeekBoss_SSRTime >= ElbeTix.GameServer.ServerTime)
        {
            playerjson["newweekbossSSRtime"] = instance.WeekBoss_SSRTime.ToString();
        }
        if (instance.WeekBoss_URTime >= ElbeTix.GameServer.ServerTime)
        {
            playerjson["newweekbossURtime"] = instance.WeekBoss_URTime.ToString();
        }
        if (instance.WeekBoss_LGTime >= ElbeTix.GameServer.ServerTime)
        {
            playerjson["newweekbossLGtime"] = instance.WeekBoss_LGTime.ToString();
        }

        if (instance.ActivityBossOverTime >= ElbeTix.GameServer.ServerTime)
        {
            playerjson["newactivitybosstime"] = instance.ActivityBossOverTime.ToString();
        }
        if (instance.ActivityBoss_SSRTime >= ElbeTix.GameServer.ServerTime)
        {
            playerjson["newactivitybossSSRtime"] = instance.ActivityBoss_SSRTime.ToString();
        }
        if (instance.ActivityBoss_URTime >= ElbeTix.GameServer.ServerTime)
        {
            playerjson["newactivitybossURtime"] = instance.ActivityBoss_URTime.ToString();
        }
        if (instance.ActivityBoss_LGTime >= ElbeTix.GameServer.ServerTime)
        {
            playerjson["newactivitybossLGtime"] = instance.ActivityBoss_LGTime.ToString();
        }
        // Every AB_Number entry is written, including null ones.
        for (int i = 0; i < instance.AB_Number.Length; i++)
        {
            playerjson["newabnumber" + i.ToString()] = instance.AB_Number[i];
        }

        // Offline and pet-ad times are always written, even when they hold DateTime.MinValue.
        playerjson["offlinecoin"] = instance.OfflineTime.ToString();
        playerjson["petadstime"] = instance.PetAdsTime.ToString();
        // Always 1, so a loaded characterform from this method sets LoadCheck to 1.
        playerjson["loadcheck"].AsInt = 1;

        return playerjson;
    }

    // For game data local loading
    public static void UpdateStats(JSONClass json)
    {
        if (json == null)
        { 
            return; 
        }

		PxTapGameControl.DeBug("Server資料:"+json.ToString());
        // playerID comes from the locally stored "pid", which save writes, not from the server
        // json.
        instance.playerID = PlayerPrefs.GetString("pid");
		
        //新增玩家稱號
        //"暱稱|冒险家" => ["暱稱", "冒险家"]
        var playerNameAndTitle = ElbeTix.GameServer.playerInfo.nick.Split('|');
        instance.playerName = playerNameAndTitle[0];
        instance.playerTitle = playerNameAndTitle.Length > 1 ? playerNameAndTitle[1] : TextLocalization.Language.text("HeroSheep");
        // Get basic login stats
        instance.xp = (safeInt)json["xp"].AsInt;
        instance.coin = (safeDouble)json["coin"].AsDouble;
        instance.gem = (safeInt)json["gem"].AsInt;
        instance.TransCrystal = (safeDouble)json["TransCrystal"].AsDouble;
        instance.NowHeros = (safeInt)json["HeroCount"].AsInt;
        instance.Peeling = (safeInt)json["Peeling"].AsInt;
        instance.ReincarnCount = (safeDouble)json["PrestigeCount"].AsDouble;
        instance.AllPetDeathCount = (safeDouble)json["AllPetDeathCount"].AsDouble;

        instance.NowLevel = (safeInt)json["NowLevel"].AsInt;
        instance.TouchCount = (safeDouble)json["TouchCount"].AsDouble;
        instance.CritCount = (safeDouble)json["TouchPowCount"].AsDouble;
        instance.TcCount = (safeDouble)json["TopTransCrystal"].AsDouble;
        // The server's "myLv" also drives the hero check in cloudDataLoad, which validates a cloud
        // save only when this value is above 0.
        HeroForm.instance.m_CharacterLV = (safeInt)json["myLv"].AsInt;
        instance.TeachProgress = (safeInt)ElbeTix.GameServer.Achieve["NoviceTeach"].AsInt;

        //Achieve
        instance.KillBakemonoCount = (safeDouble)ElbeTix.GameServer.Achieve["TotalKillMonster"].AsDouble;
        instance.KillBossCount = (safeDouble)ElbeTix.GameServer.Achieve["TotalKillBoss"].AsDouble;
        instance.KillMoneyBakemonoCount = (safeDouble)ElbeTix.GameServer.Achieve["TotalKillWing"].AsDouble;
        instance.SkillCount = (safeDouble)ElbeTix.GameServer.Achieve["TouchSkillNo1"].AsDouble;
        instance.MaxLevel = (safeInt)ElbeTix.GameServer.Achieve["NowLevelMission"].AsInt;
        instance.MaxCoin = (safeDouble)ElbeTix.GameServer.Achieve["CoinMission"].AsDouble;
        instance.MaxPetDps = (safeDouble)ElbeTix.GameServer.Achieve["DPSMission"].AsDouble;
        instance.MaxPetLv = (safeInt)ElbeTix.GameServer.Achieve["AllPetLevelMission"].AsInt;
        instance.TouchRewardCount = (safeInt)ElbeTix.GameServer.Achieve["TouchSmallEye"].AsInt;

        //DailyDone
        instance.Daily_KillBakemonoCount = (safeDouble)ElbeTix.GameServer.DailyDone["TotalKillMonster"].AsDouble;
        instance.Daily_KillBossCount = (safeDouble)ElbeTix.GameServer.DailyDone["TotalKillBoss"].AsDouble;
        instance.Daily_KillMoneyBakemonoCount = (safeDouble)ElbeTix.GameServer.DailyDone["TotalKillWing"].AsDouble;
        instance.Daily_TouchCount = (safeDouble)ElbeTix.GameServer.DailyDone["TouchCountMission"].AsDouble;
        instance.Daily_CritCount = (safeDouble)ElbeTix.GameServer.DailyDone["TouchPowCountMS"].AsDouble;
        instance.Daily_PetLevel = (safeDouble)ElbeTix.GameServer.DailyDone["AllPetLevelMission"].AsDouble;
        instance.Daily_TouchRewardCount = (safeDouble)ElbeTix.GameServer.DailyDone["TouchSmallEye"].AsDouble;

        //Item
        for (int i = 0; i < ElbeTix.GameServer.ItemList.Count; i++)
        {
            switch (ElbeTix.GameServer.ItemList.getKeyAt(i))
            {
                case "8":
                    break;
                case "9":
                    break;
                case "10":
                    break;
                case "11":
                    PxTapGameControl.instance.m_ItemPetUPWeapon = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "101":
                    PxTapGameControl.instance.m_ItemCashItem01 += (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "111":
                    PxTapGameControl.instance.m_ItemCashItem02 += (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "121":
                    PxTapGameControl.instance.m_ItemCashItem03 += (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "131":
                    PxTapGameControl.instance.m_ItemCashItem04 += (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "141":
                    PxTapGameControl.instance.m_ItemCashItem05 += (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "151":
                    PxTapGameControl.instance.m_ItemCashItem06 += (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "161":
                    PxTapGameControl.instance.m_ItemCashItem07 += (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;

                // A key and its "s" variant feed the same counter, e.g. "101" with 2 and "101s"
                // with 3 raise m_ItemCashItem01 by 5.
                case "101s":
                    PxTapGameControl.instance.m_ItemCashItem01 += (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "111s":
                    PxTapGameControl.instance.m_ItemCashItem02 += (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "121s":
                    PxTapGameControl.instance.m_ItemCashItem03 += (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "131s":
                    PxTapGameControl.instance.m_ItemCashItem04 += (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "141s":
                    PxTapGameControl.instance.m_ItemCashItem05 += (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "151s":
                    PxTapGameControl.instance.m_ItemCashItem06 += (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "161s":
                    PxTapGameControl.instance.m_ItemCashItem07 += (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;

                // Strengthen counts are assigned, not added: "PT001" goes to index 0 and so on up
                // to "PT033" at index 32.
                case "PT001":
                    PetForm.instance.m_StrengthenCount[0] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT002":
                    PetForm.instance.m_StrengthenCount[1] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT003":
                    PetForm.instance.m_StrengthenCount[2] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT004":
                    PetForm.instance.m_StrengthenCount[3] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT005":
                    PetForm.instance.m_StrengthenCount[4] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT006":
                    PetForm.instance.m_StrengthenCount[5] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT007":
                    PetForm.instance.m_StrengthenCount[6] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT008":
                    PetForm.instance.m_StrengthenCount[7] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;

                case "PT009":
                    PetForm.instance.m_StrengthenCount[8] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT010":
                    PetForm.instance.m_StrengthenCount[9] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT011":
                    PetForm.instance.m_StrengthenCount[10] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT012":
                    PetForm.instance.m_StrengthenCount[11] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT013":
                    PetForm.instance.m_StrengthenCount[12] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT014":
                    PetForm.instance.m_StrengthenCount[13] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT015":
                    PetForm.instance.m_StrengthenCount[14] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT016":
                    PetForm.instance.m_StrengthenCount[15] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT017":
                    PetForm.instance.m_StrengthenCount[16] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT018":
                    PetForm.instance.m_StrengthenCount[17] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT019":
                    PetForm.instance.m_StrengthenCount[18] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT020":
                    PetForm.instance.m_StrengthenCount[19] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;

                case "PT021":
                    PetForm.instance.m_StrengthenCount[20] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT022":
                    PetForm.instance.m_StrengthenCount[21] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT023":
                    PetForm.instance.m_StrengthenCount[22] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT024":
                    PetForm.instance.m_StrengthenCount[23] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT025":
                    PetForm.instance.m_StrengthenCount[24] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT026":
                    PetForm.instance.m_StrengthenCount[25] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT027":
                    PetForm.instance.m_StrengthenCount[26] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT028":
                    PetForm.instance.m_StrengthenCount[27] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT029":
                    PetForm.instance.m_StrengthenCount[28] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT030":
                    PetForm.instance.m_StrengthenCount[29] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;

                case "PT031":
                    PetForm.instance.m_StrengthenCount[30] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT032":
                    PetForm.instance.m_StrengthenCount[31] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "PT033":
                    PetForm.instance.m_StrengthenCount[32] = (safeInt)ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                // These two keys set equipment and soul-equipment capacity limits directly from
                // the item amount.
                case "EmItemAmount":
                    HeroForm.m_EMMaxCount = ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
                case "SolItemAmount":
                    SoulEquipmentForm.m_SolEmMapMaxCount = ElbeTix.GameServer.ItemList[i].AsInt;
                    break;
            }
        }

        // Get pet item
        int petcount = 0;
        for (int i = 0; i < ElbeTix.GameServer.PetList.Length; i++)
        {
            if (ElbeTix.GameServer.PetList[i].type.IndexOf("PT0") > -1)
            {
                int petnumber = 0;
                // Maps "PTnnn" to index nnn - 1, e.g. "PT017" gives 16; a type with no matching
                // case keeps the initial 0.
                switch (ElbeTix.GameServer.PetList[i].type)
                {
                    case "PT001":
                        petnumber = 0;
                        break;
                    case "PT002":
                        petnumber = 1;
                        break;
                    case "PT003":
                        petnumber = 2;
                        break;
                    case "PT004":
                        petnumber = 3;
                        break;
                    case "PT005":
                        petnumber = 4;
                        break;
                    case "PT006":
                        petnumber = 5;
                        break;
                    case "PT007":
                        petnumber = 6;
                        break;
                    case "PT008":
                        petnumber = 7;
                        break;
                    case "PT009":
                        petnumber = 8;
                        break;
                    case "PT010":
                        petnumber = 9;
                        break;
                    case "PT011":
                        petnumber = 10;
                        break;
                    case "PT012":
                        petnumber = 11;
                        break;
                    case "PT013":
                        petnumber = 12;
                        break;
                    case "PT014":
                        petnumber = 13;
                        break;
                    case "PT015":
                        petnumber = 14;
                        break;
                    case "PT016":
                        petnumber = 15;
                        break;
                    case "PT017":
                        petnumber = 16;
                        break;
                    case "PT018":
                        petnumber = 17;
                        break;
                    case "PT019":
                        petnumber = 18;
                        break;
                    case "PT020":
                        petnumber = 19;
                        break;
                    case "PT021":
                        petnumber = 20;
                        break;
                    case "PT022":
                        petnumber = 21;
                        break;
                    case "PT023":
                        petnumber = 22;
                        break;
                    case "PT024":
                        petnumber = 23;
                        break;
                    case "PT025":
                        petnumber = 24;
                        break;
                    case "PT026":
                        petnumber = 25;
                        break;
                    case "PT027":
                        petnumber = 26;
                        break;
                    case "PT028":
                        petnumber = 27;
                        break;
                    case "PT029":
                        petnumber = 28;
                        break;
                    case "PT030":
                        petnumber = 29;
                        break;
                    case "PT031":
                        petnumber = 30;
                        break;
                    case "PT032":
                        petnumber = 31;
                        break;
                    case "PT033":
                        petnumber = 32;
                        break;
                }
                // The server's rank fills the skill count, status fills the state and cooldown1
                // becomes the reborn time text.
                PetForm.instance.m_Lv[petnumber] = (safeInt)ElbeTix.GameServer.PetList[i].level;
                PetForm.instance.m_SkillCount[petnumber] = ElbeTix.GameServer.PetList[i].rank;
                PetForm.instance.m_State[petnumber] = ElbeTix.GameServer.PetList[i].status;
                PetForm.instance.m_RebornTime[petnumber] = ElbeTix.GameServer.PetList[i].cooldown1.ToString();
                petcount++;
            }
        }

        PxTapGameControl.instance.m_PetCount = petcount;

        // New artifacts are appended after the rows already held: addCount starts at the existing
        // count and grows with each added key.
        int haveCount = ArtifactForm.instance.GetAFHaveCount();
        int addCount = haveCount;
        for (int i = 0; i < ElbeTix.GameServer.ItemList.Count; i++)
        {
            // Any item key containing "AF0" is treated as an artifact; it is added only if column
            // 1 of the rows that existed before this call holds no equal key and the held amount
            // is above 0.
            if (ElbeTix.GameServer.ItemList.getKeyAt(i).IndexOf("AF0") > -1)
            {
                bool haveSameAF = false;
                for (int j = 0; j < haveCount; j++)
                {
                    if (ArtifactForm.instance.GetAFHave(j, 1) == ElbeTix.GameServer.ItemList.getKeyAt(i))
                    {
                        haveSameAF = true;
                        break;
                    }
                }

                if (!haveSameAF && ElbeTix.GameServer.ItemList[i].AsInt > 0)
                {
                    // The number is the key with its first three characters removed, e.g. "AF012"
                    // gives 12; a suffix that is not an integer makes int.Parse throw, and the
                    // exception leaves UpdateStats with the remaining fields unset.
                    int AF_Number = int.Parse(ElbeTix.GameServer.ItemList.getKeyAt(i).Remove(0, 3));
                    // Row layout: column 0 the number as text, column 1 the item key, column 2 the
                    // held amount as a string.
                    ArtifactForm.instance.m_AFHave[addCount, 0] = AF_Number.ToString();
                    ArtifactForm.instance.m_AFHave[addCount, 1] = ElbeTix.GameServer.ItemList.getKeyAt(i);
                    ArtifactForm.instance.m_AFHave[addCount, 2] = (string)ElbeTix.GameServer.ItemList[i];

                    // Every number from 0 to 29 falls in exactly one group and raises that group's
                    // StoryControl flag, e.g. 26 sets m_isKing and 15 sets m_isNivian; numbers 30
                    // and above set no flag. Only newly added artifacts reach this check.
                    if (AF_Number == 5 || AF_Number == 6 || AF_Number == 23)
                        StoryControl.m_isGiamia = true;
                    else if (AF_Number == 26)
                        StoryControl.m_isKing = true;
                    else if (AF_Number == 21 || AF_Number == 20)
                        StoryControl.m_isLeprechaunas = true;
                    else if (AF_Number == 24 || AF_Number == 29 || AF_Number == 14)
                        StoryControl.m_isEllas = true;
                    else if (AF_Number == 13 || AF_Number == 11 || AF_Number == 4 || AF_Number == 3)
                        StoryControl.m_isMars = true;
                    else if (AF_Number == 27 || AF_Number == 25 || AF_Number == 28)
                        StoryControl.m_isRiteteya = true;
                    else if (AF_Number == 8 || AF_Number == 0 || AF_Number == 12 || AF_Number == 2 || AF_Number == 1 || AF_Number == 7)
                        StoryControl.m_isDemitol = true;
                    else if (AF_Number == 16 || AF_Number == 22 || AF_Number == 10 || AF_Number == 9 || AF_Number == 18 || AF_Number == 19 || AF_Number == 17 || AF_Number == 15)
                        StoryControl.m_isNivian = true;
                    addCount++;
                }
            }
        }

        // The final count includes the rows that existed before and the rows appended in this
        // call.
        ArtifactForm.instance.m_AFHaveCount = addCount;
        PxTapGameControl.instance.m_isRank = json["pstate"].AsInt;
        PxTapGameControl.instance.m_RankisStart = json["pstop"].AsInt;

        // Advanced
        try
        {

            // A date that Convert.ToDateTime cannot parse throws, and the catch sets the same
            // DateTime.MinValue a missing value would give.
            instance.LastTransTime = Convert.ToDateTime((string)json["LastTransTime"]);

        }
        catch
        {
            instance.LastTransTime = new DateTime();
        }
        // The server keys are "tickC" and "tickG", while the cloud save uses "ticketC" and
        // "ticketG" for the same fields.
        instance.ticketC = (safeInt)json["tickC"].AsInt;
        instance.ticketG = (safeInt)json["tickG"].AsInt;
        instance.topPoint = (safeInt)json["topPoint"].AsInt;
        instance.topCoin = (safeDouble)json["topCoin"].AsDouble;
        instance.win = (safeInt)json["win"].AsInt;
    }

    // For Fetch purchase items and buff items
    public void FetchItem()
    {
        // CoinUp
        coinUp = null;
        xpUp = null;

        for (int i = 0; i < P5UI_210_Mall.coinUp.Count; i++)
        {
            // A missing item key compares equal to null in SimpleJSON, so the null test skips
            // items the player never had before AsInt is read.
            if (GameServer.ItemList[P5UI_210_Mall.coinUp[i]] != null && GameServer.ItemList[P5UI_210_Mall.coinUp[i]].AsInt > 0)
            {
                coinUp = P5UI_210_Mall.coinUp[i];
                break;
            }
        }
        for (int i = 0; i < P5UI_210_Mall.xpUp.Count; i++)
        {
            if (GameServer.ItemList[P5UI_210_Mall.xpUp[i]] != null && GameServer.ItemList[P5UI_210_Mall.xpUp[i]].AsInt > 0)
            {
                xpUp = P5UI_210_Mall.xpUp[i];
                break;
            }
        }
    }

    // For game data downloading


    public static void cloudDataLoadRequest()
    {
        ElbeTix.GameServer.downloadSave(new EleCellProfileCallback(cloudDataLoad));
    }
    /// <summary>
    /// Downloads the old-format cloud save into the same handler; cloudDataLoad calls it at most
    /// once per session because Cloudsupport stays true afterwards.
    /// </summary>
    public static void OldcloudDataLoadRequest()
    {
        ElbeTix.GameServer.DownLoadOldSave(new EleCellProfileCallback(cloudDataLoad));
    }
    /// Cloud Save Loading
    public static void cloudDataLoad(string err, string message)
	{
        #region Missing code from old function block(enter condition before try & catch block if message is null, display an error notice)
        // An empty message shows the failure notice and ends here, without retrying and without
        // the forced save at the end.
        if (string.IsNullOrEmpty(message))
        {
            TextEffect.Notice(TextLocalization.Language.text("reportFail"));
            return;
        }
        #endregion

        // Anything that does not start with '{' is treated as encrypted text.
        string encryptedjson = message;
        string decryptedString; // A string holder for attempting to decrypt strings without messing up the classic string builder.
        JSONClass saveJson = new JSONClass();

        // Check for and catch old format saves (such as no encryption and having {})
        if (encryptedjson[0] == '{')
        {
            try
            {
                
                // A parse that does not yield an object makes the cast or the checks below throw,
                // and the catch requests the save again.
                saveJson = (JSONClass)JSON.Parse(encryptedjson);
                // playerID and playerName are assigned before the checks, so they stay set even if
                // the checks then reject this save.
                if (saveJson["saveVersion"].AsInt > 0)
                {
                    instance.playerID = (string)saveJson["playerID"];
                    instance.playerName = (string)saveJson["playerName"];
                   
                    // A versioned plain save must carry non-empty "hash", "saveVersion" and
                    // characterform "lv"; if any is missing or empty the throw sends control to
                    // the retry path.
                    if (saveJson["hash"] == null || saveJson["hash"] == string.Empty
                    || saveJson["saveVersion"] == null || saveJson["saveVersion"] == string.Empty
                    || saveJson["characterform"]["lv"] == null || saveJson["characterform"]["lv"] == string.Empty)
                        throw new Exception();
                    // The raw downloaded text becomes the backup that the encrypted branch falls
                    // back to.
                    PlayerPrefs.SetString("backup", encryptedjson);
                }
                else
                {
                    PlayerPrefs.SetString("backup", encryptedjson);
                }
            }
            catch
            {
                // JSON can't be read! Request the save again.
                if (LoadCount >= LoadCountMax)
                {
                    TextEffect.Notice(TextLocalization.Language.text("reportFail"));
                    LoadCount = 0;
                }
                else
                {
                    LoadCount++;
                }
                cloudDataLoadRequest();
                return;
            }
        }
        // Oh look, it's a save with the newer formatting!
        else
        {
            // Try to decrypt it
            try
            {
                // Assign it to be a decrypted string, which will do our work for us! No more backslashes!
                decryptedString = GameSecurity.StringCipher.Decrypt(encryptedjson);

                // Try to use it. If not, do heavy, heavy fallback!
                saveJson = (JSONClass)JSON.Parse(decryptedString);
                PxTapGameControl.DeBug("Json decryptedString : " + decryptedString);
                // For versioned saves the stored "hash" must equal the MD5 of playerID followed by
                // playerName; any other value throws into the backup path.
                if (saveJson["saveVersion"].AsInt > 0)
                {
                    instance.playerID = (string)saveJson["playerID"];
                    instance.playerName = (string)saveJson["playerName"];
                    // Verify data here
                    if (saveJson["hash"] != GameSecurity.EncryptionHash.Md5Sum(instance.playerID + instance.playerName))
                        throw new Exception();
                    PlayerPrefs.SetString("backup", encryptedjson);
                }
                else
                {
                    PlayerPrefs.SetString("backup", encryptedjson);
                }
            }
            catch
            {
                // Decryption hit an expection. Either not encrypted properly, or got tampered!
                // Check for the backup save, since that's what we use here!
                if (PlayerPrefs.HasKey("backup"))
                {
                    // If we have one, let's use it!
                    encryptedjson = PlayerPrefs.GetString("backup");
                    // Attempt to decrypt it. The decrypted value SHOULD have {} in it! No more backslashes!
                    try
                    {
                        decryptedString = GameSecurity.StringCipher.Decrypt(encryptedjson);
                        saveJson = (JSONClass)JSON.Parse(decryptedString);
                        PlayerPrefs.SetString("data", encryptedjson);
                    }
                    catch
                    {
                        // If something goes wrong on backup, check if we have tried too many times.
                        if (LoadCount >= LoadCountMax)
                        {
                            TextEffect.Notice(TextLocalization.Language.text("reportFail"));
                            LoadCount = 0;
                        }
                        else
                        {
                            LoadCount++;
                        }
                        cloudDataLoadRequest();
                        return;
                    }
                }
                else
                {
                    // Again, if load count expires, w8-for display a message.
                    if (LoadCount >= LoadCountMax)
                    {
                        
                        TextEffect.Notice(TextLocalization.Language.text("reportFail"));
                        LoadCount = 0;
                    }
                    else
                    {
                        LoadCount++;
                    }
                    cloudDataLoadRequest();
                    return;
                }
            }
        }

        // 在成功讀取 server 端存檔之前若 server 端存檔已經被讀到本端則會出現error
        if (saveJson != null && saveJson["lang"] != null)
        {
            // The hero check runs only when the server reports a level above 0. E.g. server level
            // 12 with a cloud save holding lv 0 sends control to the local "data" copy; if that
            // copy also fails, the first time requests the old cloud save and later times send a
            // support message, and either way nothing is applied.
            if (ElbeTix.GameServer.playerStats["myLv"].AsInt > 0) {
                if (saveJson["characterform"]["lv"].AsInt <= 0 || saveJson["characterform"]["dmg"].AsDouble <= 0)
                {
                    string DataCatch = PlayerPrefs.GetString("data");
					PxTapGameControl.DeBug("第一階段尚未通過 , 角色等級:"+saveJson["characterform"]["lv"].AsInt+", 點擊傷害:"+saveJson["characterform"]["dmg"].AsDouble+", 準備使用舊資料:"+DataCatch);
                    // The local copy replaces saveJson, so when it passes the check the rest of
                    // this method applies local data instead of the download.
                    saveJson = (JSONClass)JSON.Parse(DataCatch);
					if (saveJson == null || saveJson == string.Empty || saveJson["characterform"]["lv"].AsInt <= 0 || saveJson["characterform"]["dmg"].AsDouble <= 0)
                    {
						if(saveJson != null && saveJson!=string.Empty){
							PxTapGameControl.DeBug("第二階段尚未通過 , 角色等級:"+saveJson["characterform"]["lv"].AsInt+", 點擊傷害:"+saveJson["characterform"]["dmg"].AsDouble);
						} else{
							PxTapGameControl.DeBug("第二階段尚未通過 , 舊資料為空");
						}
                        // The old-save request happens once; its reply comes back into this method
                        // and goes through the same checks.
                        if (!Cloudsupport)
                        {
                            Cloudsupport = true;
                            OldcloudDataLoadRequest();
                        }
                        else
                        {
                            // The support message includes the locally stored "pid"; on success
                            // OnQnASent resets the session and reloads the loading scene.
                            GameServer.sendQnA(PlayerPrefs.GetString("pid") + " 玩家紀錄毀損,請協助進行記錄修復", new EleCellProfileCallback(OnQnASent));
                        }
                        return;
                    }
                }
            } 
            // From here on every field is overwritten from saveJson; keys that are absent read as
            // 0, false or null through the SimpleJSON accessors.
            instance.playerID = (string)saveJson["playerID"];
            instance.playerName = (string)saveJson["playerName"];
            instance.fbID = (string)saveJson["fbID"];
            instance.googleID = (string)saveJson["googleID"];

            // A missing "heronumber" below reads as 0 through AsInt, the same value the else
            // branch would assign.
            instance.level = saveJson["level"].AsInt;
            instance.xp = (safeInt)saveJson["xp"].AsInt;
            instance.coin = (safeDouble)saveJson["coin"].AsDouble;
            instance.credit = (safeInt)saveJson["credit"].AsInt;
            instance.gem = (safeInt)saveJson["gem"].AsInt;
            instance.TransCrystal = (safeDouble)saveJson["TransCrystal"].AsDouble;
            instance.ticketC = (safeInt)saveJson["ticketC"].AsInt;
            instance.ticketG = (safeInt)saveJson["ticketG"].AsInt;
            instance.NowLevel = (safeInt)saveJson["NowLevel"].AsInt;
            if (saveJson["characterform"]["heronumber"] != string.Empty || saveJson["characterform"]["heronumber"] != null)
            {
                PxTapGameControl.instance.m_Character = saveJson["characterform"]["heronumber"].AsInt;
            }
            else
            {
                PxTapGameControl.instance.m_Character = 0;
            }
            if (saveJson["characterform"]["lv"] != string.Empty || saveJson["characterform"]["lv"]!= null)
            {
                // A missing level reads as 0 through AsInt, and a missing damage or spend value as
                // 0 through AsDouble.
                HeroForm.instance.m_CharacterLV = (safeInt)saveJson["characterform"]["lv"].AsInt;
            }
            else
            {
                HeroForm.instance.m_CharacterLV = (safeInt)1;
            }
            if (saveJson["characterform"]["dmg"] != string.Empty || saveJson["characterform"]["dmg"] != null)
            {
                HeroForm.instance.m_AttackDamage = saveJson["characterform"]["dmg"].AsDouble;
            }
            else
            {
                HeroForm.instance.m_AttackDamage = (safeDouble)1;
            }
            if (saveJson["characterform"]["spendcoin"] != string.Empty || saveJson["characterform"]["spendcoin"] != null)
            {
                HeroForm.instance.m_SpendCoin = saveJson["characterform"]["spendcoin"].AsDouble;
            }
            else
            {
                HeroForm.instance.m_SpendCoin = (safeDouble)5;
            }
            // Six flags, matching the array made in the constructor; a missing key gives false.
            for (int i = 0; i < 6; i++)
            {
                if (saveJson["characterform"]["newattack" + i.ToString()] == null)
                    instance.NewAttack[i] = false;
                else
                    instance.NewAttack[i] = saveJson["characterform"]["newattack" + i.ToString()].AsBool;
            }
            HeroForm.instance.m_TouchAttackState = (safeInt)saveJson["characterform"]["newtouchattack"].AsInt;
            HeroForm.instance.m_SlideAttackState = (safeInt)saveJson["characterform"]["newslideattack"].AsInt;
            instance.IsKillBoss = saveJson["characterform"]["iskillboss"].AsBool;

            // Key names mirror GetPlayer: skill index i is stored under number i + 1; a missing or
            // empty "sddition" value gives 1f.
            for (int i = 0; i < 6; i++)
            {
                HeroSkillForm.instance.m_SkillState[i] = saveJson["characterform"]["skill" + (i + 1).ToString() + "state"].AsInt;
                HeroSkillForm.instance.m_SkillLv[i] = saveJson["characterform"]["skill" + (i + 1).ToString() + "lv"].AsInt;
                HeroSkillForm.instance.m_UsageTime[i] = (string)saveJson["characterform"]["skill" + (i + 1).ToString() + "cdover"];
                HeroSkillForm.instance.m_HeroAddition[i] = saveJson["characterform"]["skill" + (i + 1).ToString() + "sddition"] == null||saveJson["characterform"]["skill" + (i + 1).ToString() + "sddition"] == string.Empty? 1f : saveJson["characterform"]["skill" + (i + 1).ToString() + "sddition"].AsFloat;
            }
            // Restores the two OtherSkillForm slots written as "fs"/"gs" and "fu"/"gu".
            OtherSkillForm.instance.m_SkillState[0] = saveJson["characterform"]["fs"].AsInt;
            OtherSkillForm.instance.m_SkillState[1] = saveJson["characterform"]["gs"].AsInt;

            OtherSkillForm.instance.m_UsageTime[0] = (string)saveJson["characterform"]["fu"];
            OtherSkillForm.instance.m_UsageTime[1] = (string)saveJson["characterform"]["gu"];
            HeroSkillForm.instance.m_ChangeHeroState = saveJson["characterform"]["changeskill"].AsInt;
            HeroSkillForm.instance.m_ChangeHeroUsageTime = (string)saveJson["characterform"]["changeskillcdover"];

            // Cash-skill and reward timers: missing or empty text becomes DateTime.MinValue, while
            // text that Convert.ToDateTime cannot parse throws out of this method, leaving the
            // fields after it at their previous values and skipping the forced save.
            PxTapGameControl.instance.m_LevelPoint = (safeInt)saveJson["characterform"]["levelpoint"].AsInt;
            instance.DailyBossHPLevel = saveJson["characterform"]["dbh"].AsInt;
            PxTapGameControl.instance.m_CashSkillTouchOverTime = saveJson["characterform"]["cstot"] == null || saveJson["characterform"]["cstot"] == string.Empty ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["cstot"]);
            PxTapGameControl.instance.m_DoubleRewardsOverTime = saveJson["characterform"]["dbr"] == null || saveJson["characterform"]["dbr"] == string.Empty ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["dbr"]);
            PxTapGameControl.instance.m_CashSkillPetNotDeathOverTime = saveJson["characterform"]["cspndot"] == null || saveJson["characterform"]["cspndot"] == string.Empty ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["cspndot"]);
            PxTapGameControl.instance.m_CashSkillBakemonoTonTonOverTime = saveJson["characterform"]["csbttot"] == null || saveJson["characterform"]["csbttot"] == string.Empty ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["csbttot"]);
            PxTapGameControl.instance.m_CashSkillAutoClearanceTime = saveJson["characterform"]["csact"] == null || saveJson["characterform"]["csact"] == string.Empty ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["csact"]);

            // The three equipment lists are appended to with Add and are not cleared here, so they
            // end up holding whatever they already had plus the saved entries.
            HeroForm.m_EM3xx = (string)saveJson["characterform"]["puton3"];
            HeroForm.m_EM4xx = (string)saveJson["characterform"]["puton4"];
            for (int i = 0; i < saveJson["characterform"]["putonA"].Count; i++)
            {
                HeroForm.m_EMAxx.Add(saveJson["characterform"]["putonA"][i].AsInt);
                HeroForm.m_EMAxX.Add(saveJson["characterform"]["putonX"][i].AsFloat);
                HeroForm.m_EMAxY.Add(saveJson["characterform"]["putonY"][i].AsFloat);
            }
            // m_EMCount is taken from the saved array length, not from the list sizes after
            // appending.
            HeroForm.m_EMCount = saveJson["characterform"]["putonA"].Count;
            // A missing reset time becomes the text of a default DateTime, the inverse of
            // GetPlayer skipping empty entries.
            for (int i = 0; i < EquipmentForm.instance.m_ResetTime.Length; i++)
            {
                if (saveJson["characterform"]["emlevelupcooltime" + i.ToString()] == string.Empty || saveJson["characterform"]["emlevelupcooltime" + i.ToString()] == null)
                {
                    EquipmentForm.instance.m_ResetTime[i] = new DateTime().ToString();
                }
                else
                {
                    EquipmentForm.instance.m_ResetTime[i] = (string)saveJson["characterform"]["emlevelupcooltime" + i.ToString()];
                }
            }
            // A missing point entry becomes 0, matching GetPlayer's habit of not writing zeros.
            for (int i = 0; i < EquipmentForm.instance.m_AFPoints.Length; i++)
            {
                if (saveJson["characterform"]["AFlevelup" + i.ToString()] == string.Empty || saveJson["characterform"]["AFlevelup" + i.ToString()]==null)
                {
                    EquipmentForm.instance.m_AFPoints[i] = 0;
                }
                else
                {
                    EquipmentForm.instance.m_AFPoints[i] = saveJson["characterform"]["AFlevelup" + i.ToString()].AsInt;
                }
                
            }
            for (int i = 0; i < EquipmentForm.instance.m_SkillPoints.Length; i++)
            {
                if (saveJson["characterform"]["Skilllevelup" + i.ToString()] == string.Empty || saveJson["characterform"]["Skilllevelup" + i.ToString()] == null)
                {
                    EquipmentForm.instance.m_SkillPoints[i] = 0;
                }
                else
                {
                    EquipmentForm.instance.m_SkillPoints[i] = saveJson["characterform"]["Skilllevelup" + i.ToString()].AsInt;
                }
            }
            for (int i = 0; i < EquipmentForm.instance.m_EMPoints.Length; i++)
            {
                if (saveJson["characterform"]["EMlevelup" + i.ToString()] == string.Empty || saveJson["characterform"]["EMlevelup" + i.ToString()] == null)
                {
                    EquipmentForm.instance.m_EMPoints[i] = 0;
                }
                else
                {
                    EquipmentForm.instance.m_EMPoints[i] = saveJson["characterform"]["EMlevelup" + i.ToString()].AsInt;
                }
            }

            // Saved daily soul items are appended to the existing list.
            for (int i = 0; i < saveJson["characterform"]["dailynewsolem"].Count; i++)
            {
                string dailynewsolem = (string)saveJson["characterform"]["dailynewsolem"][i];
                SoulEquipmentForm.instance.m_DailyNewEranSolEmItem.Add(dailynewsolem);
            }

            for (int i = 0; i < saveJson["characterform"]["solemsp"].Count; i++)
            {
                string dailynewsolem = (string)saveJson["characterform"]["solemsp"][i];
                SoulEquipmentForm.m_SolEMAxx.Add(dailynewsolem);
            }
            // The map count follows the saved "solemsp" array length.
            SoulEquipmentForm.m_SolEmMapCount = saveJson["characterform"]["solemsp"].Count;
            // 檢查是否已讀取到小羊存檔(有資料剛到沒有則變更數值)
            if (saveJson["characterform"]["HeroSheep"].ToString().Length > 0)
            {
                StoryControl.m_heroSheep = true;
			}

            // Boss timers follow the same rule as the cash-skill timers: missing or empty gives
            // DateTime.MinValue, and GetPlayer omits expired ones.
            instance.WeekBossOverTime = saveJson["characterform"]["newweekbosstime"] == null || saveJson["characterform"]["newweekbosstime"] == string.Empty
                ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["newweekbosstime"]);
            instance.WeekBoss_SSRTime = saveJson["characterform"]["newweekbossSSRtime"] == null || saveJson["characterform"]["newweekbossSSRtime"] == string.Empty
                ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["newweekbossSSRtime"]);
            instance.WeekBoss_URTime = saveJson["characterform"]["newweekbossURtime"] == null || saveJson["characterform"]["newweekbossURtime"] == string.Empty
                ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["newweekbossURtime"]);
            instance.WeekBoss_LGTime = saveJson["characterform"]["newweekbossLGtime"] == null || saveJson["characterform"]["newweekbossLGtime"] == string.Empty
                ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["newweekbossLGtime"]);

            instance.ActivityBossOverTime = saveJson["characterform"]["newactivitybosstime"] == null || saveJson["characterform"]["newactivitybosstime"] == string.Empty
                ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["newactivitybosstime"]);
            instance.ActivityBoss_SSRTime = saveJson["characterform"]["newactivitybossSSRtime"] == null || saveJson["characterform"]["newactivitybossSSRtime"] == string.Empty
                ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["newactivitybossSSRtime"]);
            instance.ActivityBoss_URTime = saveJson["characterform"]["newactivitybossURtime"] == null || saveJson["characterform"]["newactivitybossURtime"] == string.Empty
                ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["newactivitybossURtime"]);
            instance.ActivityBoss_LGTime = saveJson["characterform"]["newactivitybossLGtime"] == null || saveJson["characterform"]["newactivitybossLGtime"] == string.Empty
                ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["newactivitybossLGtime"]);

            // Reads the six "newabnumber" keys written by GetPlayer back into AB_Number by the
            // same index.
            for (int i = 0; i < instance.AB_Number.Length; i++)
            {
                instance.AB_Number[i] = (string)saveJson["characterform"]["newabnumber" + i.ToString()];
            }
            // Offline and pet-ad times use the same missing-or-empty rule.
            instance.OfflineTime = saveJson["characterform"]["offlinecoin"] == null || saveJson["characterform"]["offlinecoin"] == string.Empty
                ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["offlinecoin"]);
            instance.PetAdsTime = saveJson["characterform"]["petadstime"] == null || saveJson["characterform"]["petadstime"] == string.Empty
                ? new DateTime() : Convert.ToDateTime((string)saveJson["characterform"]["petadstime"]);

            instance.isVIP = (safeInt)saveJson["Vip"].AsInt;

            instance.isOpenStory = saveJson["OpenStory"].AsBool;

            // The pet count comes from the save, and all 33 pet slots are overwritten, so keys
            // GetPet skipped set level, skill count, state and evolution to 0.
            PxTapGameControl.instance.m_PetCount = saveJson["petform"]["count"].AsInt;
            for (int i = 0; i < 33; i++)
            {
                PetForm.instance.m_Lv[i] = (safeInt)saveJson["petform"]["lv" + i.ToString()].AsInt;
                PetForm.instance.m_SkillCount[i] = saveJson["petform"]["skillcount" + i.ToString()].AsInt;
                PetForm.instance.m_State[i] = saveJson["petform"]["state" + i.ToString()].AsInt;
                PetForm.instance.m_Evolution[i] = saveJson["petform"]["evo" + i.ToString()].AsInt;
                PetForm.instance.m_RebornTime[i] = (string)saveJson["petform"]["reborntime" + i.ToString()];
            }

            // The string casts above can leave these null when keys are missing; resetting to
            // empty keeps them in the same state the constructor gives.
            if (instance.fbID == null)
                instance.fbID = string.Empty;

            if (instance.googleID == null)
                instance.googleID = string.Empty;

            // 此放遊戲設定

            SystemSettings.SettingData.instance.sfxVolume = saveJson["sound"].AsFloat;
            SystemSettings.SettingData.instance.musicVolume = saveJson["music"].AsFloat;

            SystemSettings.SettingData.instance.gameSpeed = saveJson["sensitivity"].AsFloat;
            SystemSettings.SettingData.instance.storySpeed = saveJson["storyspeed"].AsFloat;
            SystemSettings.SettingData.instance.story = saveJson["story"].AsBool;
            SystemSettings.SettingData.instance.push = saveJson["push"].AsBool;
            SystemSettings.SettingData.instance.zoom = saveJson["zoom"].AsBool;
            SystemSettings.SettingData.instance.shake = saveJson["shake"].AsInt;
            SystemSettings.SettingData.instance.language = (string)saveJson["lang"];

            // Holds 1 when the characterform came from GetPlayer, otherwise 0.
            instance.LoadCheck = saveJson["characterform"]["loadcheck"].AsInt;

            // Keeps the applied JSON for later readers.
            instance.saveJSON = saveJson;

        }

        //Load a fresh save
        if (err != null)
        {
            save(true);
        }
    }

    /// <summary>
    /// Runs after the support message is sent; on success it resets this object, releases the
    /// server session and text effects, and loads the "loading" scene; on an error it does nothing.
    /// </summary>
    private static void OnQnASent(string error, string message)
    {
        if (error == null)
        {
            Reset();
            ElbeTix.GameServer.Release();
            TextEffect.Release();
            UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
        }
    }

    //For changing speed in game
    public static void SetGameSpeed(float speed)
    {
        Time.timeScale = 1;
    }

    // Reset Player
    public static void Reset()
    {
       _instance = new PXSave();
    }
}
