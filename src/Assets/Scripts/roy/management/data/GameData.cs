/*
 * Holds the persistent save as one static SerialData and writes it with BinaryFormatter to a file
 * under Application.persistentDataPath. The static constructor runs Load on first use of the
 * class, which reads the file or creates and writes a default one. Setters change only the
 * in-memory copy, except the bought and unlocked item setters, which save at once. Other changes
 * reach disk when Save is called, as GameRules.killRoy does. On load the saved bundle version is
 * compared with the text of the editorData resource and replaced by it.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Generic;
using System.Linq;

public class GameData
{
    [System.Serializable]
    public class SerialData
    {
        public int bananas;
        public int level;
        public int sublevel;
        public string bundleVersion;
        public string debugText;

        //Stats
        public float maxDistance;
        public float maxFruitCombo;
        public float maxPerfectRunDistance;
        /// <summary>
        /// Score table kept as a stack of name and score pairs with the highest score on top;
        /// setPoints keeps it at five entries.
        /// </summary>
        public Stack<KeyValuePair<string, int>> maxPoints;

        //Missions
        public int[] missionsNotSelectable;
        public int[] currentMissions;
        public int[] currentCompletedMissions;

        //Clothes
        public string[] lastLook;
        public Dictionary<string, bool> boughtItems;
        public Dictionary<string, bool> unlockedItems;

        public SerialData()
        {
            //Normal data
            bananas = 0;
            level = 1;
            sublevel = 0;
            bundleVersion = "UNKNOWN";
            boughtItems = new Dictionary<string, bool>();
            unlockedItems = new Dictionary<string, bool>();
            maxPoints = new Stack<KeyValuePair<string, int>>();
            // Five default entries, pushed lowest first so the highest score, 10, ends on top.
            maxPoints.Push(new KeyValuePair<string, int>("StVincent", 6));
            maxPoints.Push(new KeyValuePair<string, int>("Prince", 7));
            maxPoints.Push(new KeyValuePair<string,int>("Bowie", 8));
            maxPoints.Push(new KeyValuePair<string, int>("Springsteen", 9));
            maxPoints.Push(new KeyValuePair<string, int>("Fleet", 10));
            // One slot per equipment part, indexed by the part's enum value.
            int totalNumberParts = System.Enum.GetNames(typeof(royEquipment.EquipmentPart)).Length;
            lastLook = new string[totalNumberParts];
        }
    }

    public static SerialData serial = new SerialData();

    /// <summary>
    /// Static initializers run before the static constructor, so dataPath and the default serial
    /// exist when Load runs.
    /// </summary>
    static string dataPath = Application.persistentDataPath + "/gameData.fleet";
    static bool loaded = false;

    static GameData()
    {
        Load();
    }

    //Interface data
    public static int getBananas() { return serial.bananas; }

    public static void setBananas(int someBananas) { serial.bananas = someBananas; }

    public static void spendBananas(int spend)
    {
        serial.bananas -= spend;
    }

    public static void setLevel(int level) { serial.level = level; }

    public static void setSubLevel(int sublevel) { serial.sublevel = sublevel; }

    public static void setBundleVersion(string version) { serial.bundleVersion = version; }

    /////////////////////////////////////
    //Stats data
    public static void setMaxDistance(float maxDistance)
    {
        serial.maxDistance = maxDistance;
    }

    public static void setMaxFruitCombo(float maxFruitCombo)
    {
        serial.maxFruitCombo = maxFruitCombo;
    }

    public static void setMaxPerfectRunDistance(float maxPerfectRunDistance)
    {
        serial.maxPerfectRunDistance = maxPerfectRunDistance;
    }

    //Usa un pila para mantener los N mejores puntajes.
    public static void setPoints(string playerName, int points)
    {
        //Add new and order
        KeyValuePair<string, int> nuevo = new KeyValuePair<string, int>(playerName, points);
        // Example: with the default table, setPoints for 12 pushes a sixth entry. The sort gives
        // 12, 10, 9, 8, 7, 6, and the copy keeps the first five, dropping 6.
        serial.maxPoints.Push(nuevo);

        //Order
        KeyValuePair<string, int>[] inArray = serial.maxPoints.ToArray();
        // Sorts descending by score; Array.Sort is unstable, so ties have no guaranteed order.
        System.Array.Sort(inArray, (a, b) => b.Value.CompareTo(a.Value));

        //Trim and rebuild
        KeyValuePair<string, int>[] outArray = new KeyValuePair<string, int>[5];
        System.Array.Copy(inArray, outArray, 5);
        serial.maxPoints = new Stack<KeyValuePair<string, int>>();
        // Pushing from the lowest to the highest leaves the highest score on top for getTopScore.
        for (int i = outArray.Length - 1; i >= 0; i--)
        {
            serial.maxPoints.Push(outArray[i]);
        }
    }

    public static float getTopScore()
    {
        // Peek returns the top of the stack, which setPoints keeps as the highest score.
        return serial.maxPoints.Peek().Value;
    }

    /////////////////////////////////////
    //Clothes data
    public static void setLastLook(string animatorState, royEquipment.EquipmentPart part)
    {
        // Loaded data may hold no look array; one is created at full size before writing.
        if (serial.lastLook == null)
        {
            int totalNumberParts = System.Enum.GetNames(typeof(royEquipment.EquipmentPart)).Length;
            serial.lastLook = new string[totalNumberParts];
        }
        serial.lastLook[(int)part] = animatorState;
    }

    public static string getLastLookOf(royEquipment.EquipmentPart part)
    {
        if (serial.lastLook == null)
        {
            // With no array, every part reads as empty; a part never set in an existing array
            // reads as null.
            return string.Empty;
        }
        return serial.lastLook[(int)part];
    }

    public static void setBoughtItem(string animatorState, bool bought)
    {
        if (serial.boughtItems == null)
        {
            serial.boughtItems = new Dictionary<string, bool>();
        }

        // Adds or overwrites the entry, then writes the whole save to disk; unknown items read as
        // false in hasBought.
        if (serial.boughtItems.ContainsKey(animatorState))
        {
            serial.boughtItems[animatorState] = bought;
        }
        else
        {
            serial.boughtItems.Add(animatorState, bought);
        }

        Save();
    }

    public static bool hasBought(string animatorState)
    {
        if (serial.boughtItems != null && serial.boughtItems.ContainsKey(animatorState))
        {
            return serial.boughtItems[animatorState];
        }

        return false;
    }

    public static void setUnlockedItem(string animatorState, bool unlocked)
    {
        if (serial.unlockedItems == null)
        {
            serial.unlockedItems = new Dictionary<string, bool>();
        }

        if (serial.unlockedItems.ContainsKey(animatorState))
        {
            serial.unlockedItems[animatorState] = unlocked;
        }
        else
        {
            serial.unlockedItems.Add(animatorState, unlocked);
        }

        Save();
    }

    public static bool hasUnlocked(string animatorState)
    {
        if (serial.unlockedItems != null && serial.unlockedItems.ContainsKey(animatorState))
        {
            return serial.unlockedItems[animatorState];
        }

        return false;
    }

    ///////////////////////////////////
    //Missions data
    public static void setMissionsNotSelectable(List<int> missionsNotSelectable)
    {
        // Copies into a new array so later changes to the caller's list don't reach the saved
        // data.
        serial.missionsNotSelectable = new int[missionsNotSelectable.Count];
        int[] someMissions = missionsNotSelectable.ToArray();

        for (int i = 0; i < serial.missionsNotSelectable.Length; i++)
        {
            serial.missionsNotSelectable[i] = someMissions[i];
        }
    }

    public static void setCurrentMissions(int[] currentMissions)
    {
        serial.currentMissions = new int[currentMissions.Length];
        for (int i = 0; i < serial.currentMissions.Length; i++)
        {
            serial.currentMissions[i] = currentMissions[i];
        }
    }

    public static void setCompletedCurrentMissions(int[] completedCurrentMissions)
    {
        serial.currentCompletedMissions = new int[completedCurrentMissions.Length];
        for (int i = 0; i < serial.currentCompletedMissions.Length; i++)
        {
            serial.currentCompletedMissions[i] = completedCurrentMissions[i];
        }
    }

    public static void Save()
    {
        if (serial != null)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            // File.Create truncates any existing file, so each save replaces the previous one
            // entirely.
            FileStream file = File.Create(dataPath);
            binaryFormatter.Serialize(file, serial);
            file.Close();
        }
    }

    public static void Load()
    {
        if (File.Exists(dataPath))
        {
            bool shouldCheckDataBuild = true;

            BinaryFormatter binaryFormatter = new BinaryFormatter();
            FileStream file = File.Open(dataPath, FileMode.Open);
            try
            {
                // A file that fails to deserialize is replaced in memory by defaults with an error
                // note. The version check is then skipped, and the file on disk is left as it is
                // until the next Save.
                serial = (SerialData)binaryFormatter.Deserialize(file);
            }
            catch(System.Exception)
            {
                Debug.LogError("Exception caught in loading");
                serial = new SerialData();
                serial.debugText = "Error loading saved data";
                shouldCheckDataBuild = false;
            }
            file.Close();

            if (shouldCheckDataBuild)
            {
                string buildVersion = loadDataBuildVersion();
                // On a mismatch, debugText records both versions; either way the build's version
                // is adopted and reaches disk with the next Save.
                if (buildVersion != serial.bundleVersion)
                {
                    serial.debugText = "Save version(" + serial.bundleVersion + ") differs from actual version(" + buildVersion + ")";
                    serial.bundleVersion = buildVersion;
                }
                else
                {
                    serial.bundleVersion = buildVersion;
                    serial.debugText = "Version " + serial.bundleVersion;
                }
            }
        }
        else
        {
            // No save yet: start from defaults and write them at once so the file exists.
            serial = new SerialData();
            Save();
        }

        // Set on every path, including a failed read.
        loaded = true;
    }

    private static string loadDataBuildVersion()
    {
        // Reads the build's version string from the editorData text asset under Resources.
        TextAsset editorData = (TextAsset)Resources.Load("editorData", typeof(TextAsset));
        string data = editorData.text;
        return data;
    }

    public static void EraseSavedData()
    {
        // Replaces both memory and the file with defaults, unlike Save, which skips a null serial.
        serial = new SerialData();
        
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream file = File.Create(dataPath);
        binaryFormatter.Serialize(file, serial);
        file.Close();
    }

    public static bool isLoaded()
    {
        return loaded;
    }
}
