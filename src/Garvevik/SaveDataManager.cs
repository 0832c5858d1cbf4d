using UnityEngine;

namespace Garvevik
{
    /// <summary>
    /// Save data over PlayerPrefs, saved at once.
    /// </summary>
    public static class SaveDataManager
    {
        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        public static string user_id
        {
            get { return PlayerPrefs.GetString("user_id", ""); }
            set
            {
                PlayerPrefs.SetString("user_id", value);
                PlayerPrefs.Save();
            }
        }
    }
}
