/*
 * Loads soul-equipment config tables from two JSON text resources at Awake. It keeps a per-name
 * table of owned equipment with level-scaled stats, and sums those stats into six totals that
 * other code reads through static getters. CheckInitSolEm rebuilds the owned table from
 * GameServer.ItemList entries whose keys contain "SOL": it calls AddSolEm in init mode for each
 * one and then SetSolEmAby once. Later single additions go through AddSolEm, which recomputes the
 * totals itself. Every static member goes through the instance set in Awake, so none may run
 * before it. IsRainSoulSheep is a separate level-threshold check against the BakemonoList config.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;
using ElbeTix;
using System;

/// <summary>
/// Scene component used as a singleton. The config tables live on the instance, while the map-slot
/// counters are static.
/// </summary>
public class SoulEquipmentForm : MonoBehaviour {
    /// <summary>
    /// Selects which of the three config string arrays GetSolType reads from.
    /// </summary>
    public enum SolSheepType
    {
        ASP,
        WSP,
        LSP
    }

    /// <summary>
    /// Assigned in Awake. Every static method below dereferences it, so calls made before Awake
    /// throw.
    /// </summary>
    public static SoulEquipmentForm instance;

    /// <summary>
    /// Config rows copied as strings. Column 1 holds the name that GetSolEmData matches, and
    /// columns 2 to 8 are read by AddSolEm.
    /// </summary>
    public string[,] m_SolEmData;

    /// <summary>
    /// Owned table with the same row count as m_SolEmData and one extra column. Column 0 is the
    /// name, 1 the amount, 2 a copy of config column 2, 3 to 8 the level-scaled stats, and 9 the
    /// row's own index as a string. Only rows below m_SolEmCount are filled.
    /// </summary>
    public string[,] m_SolEmHave;

    /// <summary>
    /// IsRainSoulSheep reads rows 0 to 9, columns 0 to 2, of this config's "BakemonoList" array.
    /// </summary>
    public JSONClass m_BakemonoLevelList;

    /// <summary>
    /// Flat string lists from the config's "ASP", "WSP" and "LSP" arrays, indexed through
    /// GetSolType.
    /// </summary>
    public string[] m_SolEmASP;
    public string[] m_SolEmWSP;
    public string[] m_SolEmLSP;

    /// <summary>
    /// Number of filled rows in m_SolEmHave, which is also the row AddSolEm writes a new name into.
    /// </summary>
    public int m_SolEmCount = 0;

    /// <summary>
    /// Reallocated by CheckInitSolEm with length m_SolEmMapMaxCount, so every entry starts out null
    /// after each call.
    /// </summary>
    public static SoulEquipmentMapEdit[] m_SolEMObj;

    /// <summary>
    /// CheckInitSolEm cuts this list back to m_SolEmMapMaxCount entries when m_SolEmMapCount
    /// exceeds that maximum.
    /// </summary>
    public static ArrayList m_SolEMAxx = new ArrayList();

    /// <summary>
    /// Compared with m_SolEmMapMaxCount in CheckInitSolEm and lowered to it when larger.
    /// </summary>
    public static int m_SolEmMapCount = 0;

    /// <summary>
    /// Grows on every CheckInitSolEm call, because a positive value is added to rather than
    /// replaced.
    /// </summary>
    public static int m_SolEmMapMaxCount = 0;

    /// <summary>
    /// First of six totals that SetSolEmAby zeroes and then rebuilds as sums of owned-table columns
    /// 3 to 8. This one sums column 3.
    /// </summary>
    public GameSecurity.safeFloat m_SolEmAllDamage = 0;

    public GameSecurity.safeFloat m_SolEmTouchDamage = 0;

    public GameSecurity.safeFloat m_SolEmCrityDamage = 0;

    public GameSecurity.safeFloat m_SolEmCrity = 0;

    public GameSecurity.safeFloat m_SolEmaddCoin = 0;

    public GameSecurity.safeFloat m_SolEmMoneyCoin = 0;

    /// <summary>
    /// Names passed to AddSolEm outside init mode, each recorded once. The daily list below is
    /// filled the same way.
    /// </summary>
    public ArrayList m_NewSolEmItem = new ArrayList(0);

    public ArrayList m_DailyNewEranSolEmItem = new ArrayList(0);

    /// <summary>
    /// The instance must be set before LoadJSON, and both must finish before any static method is
    /// used.
    /// </summary>
    void Awake() {
        instance = this;
        LoadJSON();
    }

    void LoadJSON() {
        // Both resources must exist and parse to JSON objects; otherwise the casts or the .text
        // access throw here.
        JSONClass jSolEmFormData = (JSONClass)JSONNode.Parse(((TextAsset)Resources.Load("Config/SoulEquipmentForm")).text);
        // Kept as a parsed tree rather than copied into arrays, because IsRainSoulSheep indexes it
        // directly.
        m_BakemonoLevelList = (JSONClass)JSONNode.Parse(((TextAsset)Resources.Load("Config/BakemonoList")).text);

        // The column count is taken from row 0 alone, so later rows must have at least as many
        // entries.
        m_SolEmData = new string[jSolEmFormData["SOLEquipmentData"].Count, jSolEmFormData["SOLEquipmentData"][0].Count];
        for (int i = 0; i < jSolEmFormData["SOLEquipmentData"].Count; i++)
        {
            for (int j = 0; j < jSolEmFormData["SOLEquipmentData"][0].Count; j++)
            {
                // Each JSON node is stored through its implicit string conversion, so numbers are
                // kept as text and parsed later by AddSolEm.
                m_SolEmData[i, j] = jSolEmFormData["SOLEquipmentData"][i][j];
            }
        }

        // The three type lists are copied in the same way, each sized from its own JSON array.
        m_SolEmASP = new string[jSolEmFormData["ASP"].Count];
        for (int i = 0; i < m_SolEmASP.Length; i++)
        {
            m_SolEmASP[i] = jSolEmFormData["ASP"][i];
        }

        m_SolEmWSP = new string[jSolEmFormData["WSP"].Count];
        for (int i = 0; i < m_SolEmWSP.Length; i++)
        {
            m_SolEmWSP[i] = jSolEmFormData["WSP"][i];
        }

        m_SolEmLSP = new string[jSolEmFormData["LSP"].Count];
        for (int i = 0; i < m_SolEmLSP.Length; i++)
        {
            m_SolEmLSP[i] = jSolEmFormData["LSP"][i];
        }

        // The extra column holds the row index written by AddSolEm. Column 9 is only in range if
        // the config rows have at least nine columns.
        m_SolEmHave = new string[jSolEmFormData["SOLEquipmentData"].Count, jSolEmFormData["SOLEquipmentData"][0].Count + 1];
    }

    /// <summary>
    /// Linear search on config column 1, where the first match wins. Returns null for an unknown
    /// name; an i_Content outside the row width throws instead.
    /// </summary>
    public static string GetSolEmData(string i_SolEmName, int i_Content)
    {
        int getNumber = -1;
        for (int i = 0; i < instance.m_SolEmData.GetLength(0); i++)
        {
            if (instance.m_SolEmData[i, 1] == i_SolEmName)
            {
                getNumber = i;
                break;
            }
        }
        // -1 is kept as a sentinel when no row matched.
        if (getNumber == -1)
            return null;
        else
            return instance.m_SolEmData[getNumber, i_Content];
    }

    /// <summary>
    /// Searches owned-table column 0. Unfilled rows hold null after the clear in CheckInitSolEm, so
    /// they never match a non-null name.
    /// </summary>
    public static string GetSolEmHave(string i_SolEmName, int i_Content)
    {
        int getNumber = -1;
        for (int i = 0; i < instance.m_SolEmHave.GetLength(0); i++)
        {
            if (instance.m_SolEmHave[i, 0] == i_SolEmName)
            {
                getNumber = i;
                break;
            }
        }
        // AddSolEm relies on this null return to tell a new name from one already owned.
        if (getNumber == -1)
            return null;
        else
            return instance.m_SolEmHave[getNumber, i_Content];
    }

    /// <summary>
    /// Direct row access used by SetSolEmAby. There is no check against m_SolEmCount, so a row at
    /// or above it reads as null.
    /// </summary>
    public static string GetSolEmHave(int i_SolEmNumber, int i_Content)
    {
        return instance.m_SolEmHave[i_SolEmNumber, i_Content];
    }

    /// <summary>
    /// i_Number must lie within the chosen array, or the index throws.
    /// </summary>
    public static string GetSolType(SolSheepType i_Type, int i_Number)
    {
        switch (i_Type)
        {
            case SolSheepType.ASP:
                return instance.m_SolEmASP[i_Number];

            case SolSheepType.WSP:
                return instance.m_SolEmWSP[i_Number];

            case SolSheepType.LSP:
                return instance.m_SolEmLSP[i_Number];
        }

        // Reached only for an enum value outside the three named cases.
        return null;
    }

    /// <summary>
    /// Recomputes the map-slot maximum, trims the slot list to it, then rebuilds the owned table
    /// and totals from the server item list.
    /// </summary>
    public static void CheckInitSolEm()
    {
        // The localization lookup returning its own key is treated as "no value". In that case the
        // fixed step of 2 below is used.
        if (TextLocalization.Language.text("SheepMaxCount") != "SheepMaxCount")
        {
            // Example: a maximum of 0 and the text "3" gives 3, and a second call with the same
            // text gives 6. If TryParse fails, the out parameter leaves the maximum at 0.
            if (m_SolEmMapMaxCount > 0)
                m_SolEmMapMaxCount += int.Parse(TextLocalization.Language.text("SheepMaxCount"));
            else
                int.TryParse(TextLocalization.Language.text("SheepMaxCount"), out m_SolEmMapMaxCount);
        }
        else
        {
            // Same accumulate-or-set rule with a fixed amount. The maximum goes 2, 4, 6 across
            // successive calls.
            if (m_SolEmMapMaxCount > 0)
                m_SolEmMapMaxCount += 2;
            else
                m_SolEmMapMaxCount = 2;
        }

        // Example: a count of 5 and a maximum of 3 removes 2 entries starting at index 3, leaving
        // 3. This assumes the list holds at least m_SolEmMapCount entries.
        if (m_SolEmMapCount > m_SolEmMapMaxCount)
        {
            m_SolEMAxx.RemoveRange(m_SolEmMapMaxCount, m_SolEmMapCount - m_SolEmMapMaxCount);
            m_SolEmMapCount = m_SolEmMapMaxCount;
        }

        m_SolEMObj = new SoulEquipmentMapEdit[m_SolEmMapMaxCount];

        instance.m_SolEmCount = 0;
        // Clearing the whole two-dimensional array nulls every cell. Together with resetting the
        // count, this lets the replay below rebuild rows from index 0.
        Array.Clear(instance.m_SolEmHave, 0, instance.m_SolEmHave.Length);
        for (int i = 0; i < GameServer.ItemList.Count; i++)
        {
            // Any key containing "SOL" anywhere qualifies, not only keys that begin with it.
            if (GameServer.ItemList.getKeyAt(i).IndexOf("SOL") > -1)
            {
                // Init mode skips the new-item lists and the per-item total recompute; totals are
                // summed once after the loop instead.
                AddSolEm(GameServer.ItemList.getKeyAt(i), GameServer.ItemList[i].AsInt, true);
            }
        }

        SetSolEmAby();

    }

    /// <summary>
    /// Zeroes all six totals, then adds each filled row's columns 3 to 8. Every one of those cells
    /// must parse as a float, or float.Parse throws partway through.
    /// </summary>
    public static void SetSolEmAby()
    {
        instance.m_SolEmAllDamage = 0;
        instance.m_SolEmTouchDamage = 0;
        instance.m_SolEmCrityDamage = 0;
        instance.m_SolEmCrity = 0;
        instance.m_SolEmaddCoin = 0;
        instance.m_SolEmMoneyCoin = 0;

        // Only rows below m_SolEmCount are read, so the null cells in unfilled rows are never
        // parsed.
        for (int i = 0; i < instance.m_SolEmCount; i++)
        {
            instance.m_SolEmAllDamage += float.Parse(GetSolEmHave(i, 3));
            instance.m_SolEmTouchDamage += float.Parse(GetSolEmHave(i, 4));
            instance.m_SolEmCrityDamage += float.Parse(GetSolEmHave(i, 5));
            instance.m_SolEmCrity += float.Parse(GetSolEmHave(i, 6));
            instance.m_SolEmaddCoin += float.Parse(GetSolEmHave(i, 7));
            instance.m_SolEmMoneyCoin += float.Parse(GetSolEmHave(i, 8));
        }
    }

    /// <summary>
    /// Adds i_Amount to an owned name or creates its row. Both paths rescale stats from the config
    /// base values, so repeated additions never compound the scaling.
    /// </summary>
    public static void AddSolEm(string i_Name, int i_Amount = 1, bool i_isInit = false)
    {
        // User-facing additions are recorded in both new-item lists. Membership checks keep each
        // name to a single entry per list.
        if (i_isInit == false)
        {
            if (!instance.m_NewSolEmItem.Contains(i_Name))
            {
                instance.m_NewSolEmItem.Add(i_Name);
            }
            if (!instance.m_DailyNewEranSolEmItem.Contains(i_Name))
            {
                instance.m_DailyNewEranSolEmItem.Add(i_Name);
            }
        }

        // A non-null name cell means the name is already owned.
        if (GetSolEmHave(i_Name, 0) != null)
        {
            // The stored row index in column 9 is used here instead of searching a second time.
            int getNumber = int.Parse(GetSolEmHave(i_Name, 9));
            instance.m_SolEmHave[getNumber, 1] = (int.Parse(instance.m_SolEmHave[getNumber, 1]) + i_Amount).ToString();

            // Each level beyond the first adds 10 percent. Example: an amount of 3 gives 1 + 2 ×
            // 10 / 100 = 1.2, so a base stat of 50 becomes 60.
            float upLevelRate = 1 + ((float.Parse(instance.m_SolEmHave[getNumber, 1]) - 1) * 10 / 100);

            // Each stat is taken from config, not from the current cell, and multiplied by the new
            // rate.
            instance.m_SolEmHave[getNumber, 3] = (float.Parse(GetSolEmData(i_Name, 3)) * upLevelRate).ToString();
            instance.m_SolEmHave[getNumber, 4] = (float.Parse(GetSolEmData(i_Name, 4)) * upLevelRate).ToString();
            instance.m_SolEmHave[getNumber, 5] = (float.Parse(GetSolEmData(i_Name, 5)) * upLevelRate).ToString();
            instance.m_SolEmHave[getNumber, 6] = (float.Parse(GetSolEmData(i_Name, 6)) * upLevelRate).ToString();
            instance.m_SolEmHave[getNumber, 7] = (float.Parse(GetSolEmData(i_Name, 7)) * upLevelRate).ToString();
            instance.m_SolEmHave[getNumber, 8] = (float.Parse(GetSolEmData(i_Name, 8)) * upLevelRate).ToString();
        }
        else
        {
            // "SOL" is replaced with "SP" everywhere in the name, then the first five characters
            // are kept. The name must leave at least five characters after the replace, or
            // Substring throws.
            PaperDollForm.AddSOLtoPD(i_Name.Replace("SOL", "SP").Substring(0, 5));

            // Writes into the next free row. The number of distinct names is limited to the config
            // row count, since a further one would index past the array.
            instance.m_SolEmHave[instance.m_SolEmCount, 0] = i_Name;
            instance.m_SolEmHave[instance.m_SolEmCount, 1] = i_Amount.ToString();

            // Column 2 is copied unscaled.
            instance.m_SolEmHave[instance.m_SolEmCount, 2] = GetSolEmData(i_Name, 2);

            // Same rule as for an owned name, using the starting amount directly. Example: an
            // amount of 1 gives a rate of 1.0, so the stats equal config.
            float upLevelRate = 1 + ((i_Amount - 1f) * 10 / 100);

            instance.m_SolEmHave[instance.m_SolEmCount, 3] = (float.Parse(GetSolEmData(i_Name, 3)) * upLevelRate).ToString();
            instance.m_SolEmHave[instance.m_SolEmCount, 4] = (float.Parse(GetSolEmData(i_Name, 4)) * upLevelRate).ToString();
            instance.m_SolEmHave[instance.m_SolEmCount, 5] = (float.Parse(GetSolEmData(i_Name, 5)) * upLevelRate).ToString();
            instance.m_SolEmHave[instance.m_SolEmCount, 6] = (float.Parse(GetSolEmData(i_Name, 6)) * upLevelRate).ToString();
            instance.m_SolEmHave[instance.m_SolEmCount, 7] = (float.Parse(GetSolEmData(i_Name, 7)) * upLevelRate).ToString();
            instance.m_SolEmHave[instance.m_SolEmCount, 8] = (float.Parse(GetSolEmData(i_Name, 8)) * upLevelRate).ToString();

            // The row records its own index so that later additions can find it without a second
            // search.
            instance.m_SolEmHave[instance.m_SolEmCount, 9] = instance.m_SolEmCount.ToString();

            // Incremented last, so every cell written above targets the same row.
            instance.m_SolEmCount += 1;
        }

        // In init mode CheckInitSolEm recomputes totals once after all rows are added.
        if (i_isInit == false)
            SetSolEmAby();
    }

    /// <summary>
    /// Returns true when the level reaches a threshold chosen by the name's tier digit and by which
    /// BakemonoList row contains its derived code.
    /// </summary>
    public static bool IsRainSoulSheep(string i_Name, int i_Level)
    {
        // The character at index 6 must be a digit, or int.Parse throws. The name needs at least
        // seven characters.
        int SheepTypeName = int.Parse(i_Name.Substring(6, 1));
        // Characters 3 to 5, prefixed with "SP", are compared against the three codes in each
        // config row.
        string SSP = "SP" + i_Name.Substring(3, 3);

        // Tier bases are 49, 249, 499, 999 and 1499 for digits 1 to 5, and 2499 for any other
        // digit including 0. Each config row from 0 to 9 adds 5.
        switch (SheepTypeName)
        {
            // Example: if the code appears in row 3, this tier needs level 49 + 3 × 5 = 64 or
            // more.
            case 1:
                // Rows are checked in order and the first one that both contains the code and
                // meets its threshold returns true. A code listed in several rows is tested
                // against each of them.
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][2])
                {
                    if (i_Level >= 49)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][2])
                {
                    if (i_Level >= 54)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][2])
                {
                    if (i_Level >= 59)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][2])
                {
                    if (i_Level >= 64)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][2])
                {
                    if (i_Level >= 69)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][2])
                {
                    if (i_Level >= 74)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][2])
                {
                    if (i_Level >= 79)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][2])
                {
                    if (i_Level >= 84)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][2])
                {
                    if (i_Level >= 89)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][2])
                {
                    if (i_Level >= 94)
                        return true;
                }
                // A code that matches no row, or a level below every matching threshold, falls
                // through to false.
                break;
            // Same ten-row pattern starting from 249. Example: row 9 needs 294.
            case 2:
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][2])
                {
                    if (i_Level >= 249)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][2])
                {
                    if (i_Level >= 254)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][2])
                {
                    if (i_Level >= 259)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][2])
                {
                    if (i_Level >= 264)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][2])
                {
                    if (i_Level >= 269)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][2])
                {
                    if (i_Level >= 274)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][2])
                {
                    if (i_Level >= 279)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][2])
                {
                    if (i_Level >= 284)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][2])
                {
                    if (i_Level >= 289)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][2])
                {
                    if (i_Level >= 294)
                        return true;
                }
                break;
            // Starts from 499. Example: row 2 needs 509.
            case 3:
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][2])
                {
                    if (i_Level >= 499)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][2])
                {
                    if (i_Level >= 504)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][2])
                {
                    if (i_Level >= 509)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][2])
                {
                    if (i_Level >= 514)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][2])
                {
                    if (i_Level >= 519)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][2])
                {
                    if (i_Level >= 524)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][2])
                {
                    if (i_Level >= 529)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][2])
                {
                    if (i_Level >= 534)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][2])
                {
                    if (i_Level >= 539)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][2])
                {
                    if (i_Level >= 544)
                        return true;
                }
                break;
            // Starts from 999. Example: row 5 needs 1024.
            case 4:
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][2])
                {
                    if (i_Level >= 999)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][2])
                {
                    if (i_Level >= 1004)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][2])
                {
                    if (i_Level >= 1009)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][2])
                {
                    if (i_Level >= 1014)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][2])
                {
                    if (i_Level >= 1019)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][2])
                {
                    if (i_Level >= 1024)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][2])
                {
                    if (i_Level >= 1029)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][2])
                {
                    if (i_Level >= 1034)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][2])
                {
                    if (i_Level >= 1039)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][2])
                {
                    if (i_Level >= 1044)
                        return true;
                }
                break;
            // Starts from 1499. Example: row 9 needs 1544.
            case 5:
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][2])
                {
                    if (i_Level >= 1499)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][2])
                {
                    if (i_Level >= 1504)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][2])
                {
                    if (i_Level >= 1509)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][2])
                {
                    if (i_Level >= 1514)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][2])
                {
                    if (i_Level >= 1519)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][2])
                {
                    if (i_Level >= 1524)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][2])
                {
                    if (i_Level >= 1529)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][2])
                {
                    if (i_Level >= 1534)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][2])
                {
                    if (i_Level >= 1539)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][2])
                {
                    if (i_Level >= 1544)
                        return true;
                }
                break;
            // Digits 0 and 6 to 9 all land here, starting from 2499. Example: row 4 needs 2519.
            default:
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][0][2])
                {
                    if (i_Level >= 2499)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][1][2])
                {
                    if (i_Level >= 2504)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][2][2])
                {
                    if (i_Level >= 2509)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][3][2])
                {
                    if (i_Level >= 2514)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][4][2])
                {
                    if (i_Level >= 2519)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][5][2])
                {
                    if (i_Level >= 2524)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][6][2])
                {
                    if (i_Level >= 2529)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][7][2])
                {
                    if (i_Level >= 2534)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][8][2])
                {
                    if (i_Level >= 2539)
                        return true;
                }
                if (SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][0] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][1] || SSP == (string)instance.m_BakemonoLevelList["BakemonoList"][9][2])
                {
                    if (i_Level >= 2544)
                        return true;
                }
                break;
        }
        // Reached when no matching row's threshold was met.
        return false;
    }

    /// <summary>
    /// Returns the total last computed by SetSolEmAby; nothing is recalculated here. The five
    /// getters below behave the same way for their own totals.
    /// </summary>
    public static GameSecurity.safeFloat GetAllDamage()
    {
        return instance.m_SolEmAllDamage;
    }

    public static GameSecurity.safeFloat GetTouchDamage()
    {
        return instance.m_SolEmTouchDamage;
    }

    /// <summary>
    /// The critical total comes from column 6 and the critical damage total from column 5, so these
    /// two getters read in the reverse order of their columns.
    /// </summary>
    public static GameSecurity.safeFloat GetCrity()
    {
        return instance.m_SolEmCrity;
    }

    public static GameSecurity.safeFloat GetCrityDamage()
    {
        return instance.m_SolEmCrityDamage;
    }

    /// <summary>
    /// Add-coin sums column 7 and money-coin sums column 8.
    /// </summary>
    public static GameSecurity.safeFloat GetAddCoin()
    {
        return instance.m_SolEmaddCoin;
    }

    public static GameSecurity.safeFloat GetMoneyCoin()
    {
        return instance.m_SolEmMoneyCoin;
    }
}
