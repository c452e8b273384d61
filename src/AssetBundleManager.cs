/*
 * Loads the game's asset bundles from the streaming assets folder and serves config text and audio
 * clips from them. InitAssets preloads four bundles asynchronously into assetCache, keyed by their
 * path constants, and then has ConfigRead parse the speech data. The lookup methods reuse a cached
 * bundle, or load it synchronously on first use. Each audio group keeps its own name-to-clip
 * cache, so a clip is loaded from its bundle at most once per name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Util;


public class AssetBundleManager
{
    private static readonly string GAMEPATH = "/StreamingAssets";

    private static readonly string GAMECONFIGPATH = "/gameconfig.unity3d";
    private static readonly string CHALLENGEPATH = "/audio/challenge.unity3d";
    private static readonly string SYSTEMPATH = "/audio/system.unity3d";
    private static readonly string TEACHPATH = "/audio/teach.unity3d";

    /// <summary>
    /// Clip caches, one per audio bundle: unlessDic for the challenge bundle, teachDic for teach
    /// and systemDic for system.
    /// </summary>
    private static Dictionary<string, AudioClip> unlessDic = new Dictionary<string, AudioClip>();
    private static Dictionary<string, AudioClip> teachDic = new Dictionary<string, AudioClip>();
    private static Dictionary<string, AudioClip> systemDic = new Dictionary<string, AudioClip>();

    private static Dictionary<string, string> configDic = new Dictionary<string, string>();

    /// <summary>
    /// Bundles keyed by the path constant they were loaded from, shared by the async preload and
    /// the synchronous lookups.
    /// </summary>
    private static Dictionary<string, AssetBundle> assetCache = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// Meant to run as a coroutine; each bundle finishes loading before the next one starts. The
    /// config bundle comes first, so ReadSpeech, which reads its Speech XML through GetGameConfig,
    /// finds that bundle already cached.
    /// </summary>
    public static IEnumerator InitAssets()
    {
        yield return GetAsset(GAMECONFIGPATH);
        yield return GetAsset(CHALLENGEPATH);
        yield return GetAsset(SYSTEMPATH);
        yield return GetAsset(TEACHPATH);

        yield return ConfigRead.Instance.ReadSpeech();
        Debug.Log("预加载asset完毕");
    }

    private static IEnumerator GetAsset(string assetPath)
    {
        // GetPath's result is passed straight to LoadFromFileAsync, so the Android prefix is used
        // here as well.
        AssetBundleCreateRequest abcr = AssetBundle.LoadFromFileAsync(GetPath(assetPath));
        yield return abcr;
        // A failed load, such as one of a bundle an early lookup has loaded already, leaves the
        // cache as it is.
        if(abcr.assetBundle != null)
        {
            assetCache[assetPath] = abcr.assetBundle;
            Debug.Log(assetPath + "预加载完毕");
        }
    }

    public static string GetGameConfig(string assetName)
    {
        return GetTextFromAsset(assetName, GAMECONFIGPATH);
    }

    public static AudioClip GetAudioUnLess(string assetName)
    {
        return GetAudioFromAsset(assetName, CHALLENGEPATH, unlessDic);
    }

    public static AudioClip GetAudioSystem(string assetName)
    {
        return GetAudioFromAsset(assetName, SYSTEMPATH, systemDic);
    }

    public static AudioClip GetAudioTeach(string assetName)
    {
        return GetAudioFromAsset(assetName, TEACHPATH, teachDic);
    }

    private static AudioClip GetAudioFromAsset(string objName, string path, Dictionary<string, AudioClip> cache)
    {
        AudioClip tmpAudio = null;
        AssetBundle tmpBundle = null;

        // A hit returns at once, even when the stored clip is null.
        if (cache.TryGetValue(objName, out tmpAudio))
        {
            return tmpAudio;
        }

        // Falls back to a blocking load when the preload has not stored this bundle; a null result
        // from that load is cached too.
        if (assetCache.ContainsKey(path))
        {
            tmpBundle = assetCache[path];
        }else
        {
            tmpBundle = AssetBundle.LoadFromFile(GetPath(path));
            assetCache[path] = tmpBundle;
        }

        if (tmpBundle != null)
        {
            // Gives null when the bundle has no asset of that name or the asset is not an
            // AudioClip.
            tmpAudio = tmpBundle.LoadAsset(objName, typeof(AudioClip)) as AudioClip;
        }

        if (!cache.ContainsKey(objName))
        {
            // The result is stored even when it is null, so a later request for the same name is
            // answered by the first lookup without touching the bundle again.
            cache[objName] = tmpAudio;
        }

        return tmpAudio;
    }


    /// <summary>
    /// Returns an empty string when the bundle or text asset is missing; as on the audio path, a
    /// bundle loaded synchronously here is added to the cache.
    /// </summary>
    private static string GetTextFromAsset(string cnfgName, string path)
    {
        string cnfgText = string.Empty;

        AssetBundle tmpBundle = null;
        if (assetCache.TryGetValue(path, out tmpBundle))
        {
            tmpBundle = assetCache[path];
        }else
        {
            tmpBundle = AssetBundle.LoadFromFile(GetPath(path));
            assetCache[path] = tmpBundle;
        }

        if(tmpBundle != null)
        {
            TextAsset txt = tmpBundle.LoadAsset<TextAsset>(cnfgName);
            if(txt != null)
            {
                cnfgText = txt.text;
            }
        }
       
        return cnfgText;
    }
    

    public static string GetPath(string pathName)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsPlayer:
                pathName = Application.dataPath + GAMEPATH + pathName;
                break;
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                pathName = Application.streamingAssetsPath + pathName;
                // Skips the prefix when the built path already contains it, so it is never added
                // twice.
                if (Application.platform == RuntimePlatform.Android && !pathName.Contains(@"jar:file://"))
                {
                    pathName = @"jar:file://" + pathName;
                }
                break;
        }
        Debug.Log(" 全新的加载" + pathName);
        return pathName;
    }
}
