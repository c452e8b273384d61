/*
 * Thin wrapper over PlayerPrefs. SetString writes and saves to disk at once, and logs instead of
 * throwing if that fails; GetString returns an empty string for a missing key.
 */
using Game;
using Game.Util;
using System;
using UnityEngine;

namespace Game.Util
{
    public class GameLocalStorage
    {
        public static void SetString(string key, string Value)
        {
            try
            {
                PlayerPrefs.SetString(key, Value);
                PlayerPrefs.Save();
            }
            catch (Exception)
            {
                Debug.Log("error");
            }
        }

        public static string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }


        public static bool ExitstKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }
    }
}
