// Stand-in for the Steamworks client (SteamManager and Steamworks.SteamUserStats): a Steam client
// that is always running, with achievements kept in memory.
using System.Collections.Generic;

public class SteamManager
{
    public static bool Initialized
    {
        get { return true; }
    }
}

namespace Steamworks
{
    public static class SteamUserStats
    {
        static List<string> achieved = new List<string>();
        static List<string> stored = new List<string>();

        /// <summary>
        /// Names stored by StoreStats, in the order they were first stored.
        /// </summary>
        public static IReadOnlyList<string> StoredAchievements
        {
            get { return stored.AsReadOnly(); }
        }

        public static bool GetAchievement(string name, out bool achievedNow)
        {
            achievedNow = !string.IsNullOrEmpty(name) && achieved.Contains(name);
            return !string.IsNullOrEmpty(name);
        }

        public static bool SetAchievement(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            if (!achieved.Contains(name))
                achieved.Add(name);
            return true;
        }

        public static bool StoreStats()
        {
            foreach (string name in achieved)
                if (!stored.Contains(name))
                    stored.Add(name);
            return true;
        }
    }
}
