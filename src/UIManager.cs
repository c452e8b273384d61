/*
 * Shows pages by instantiating each prefab from Resources/View once under NormalRoot, then
 * toggling the cached instances on and off. Awake starts the bundle preload, finds NormalRoot and
 * loads saved settings; Start then opens the main page. Because the preload runs as a coroutine,
 * Start can run before it has finished. The static helpers below forward teaching progress and the
 * endless-mode lock to SaveManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI管理类，管理所有界面的加载以及销毁
/// </summary>
public class UIManager : MonoBehaviour
{

    /// <summary>
    /// Parent of all pages, set in Awake; every Push and New call depends on it.
    /// </summary>
    private static Transform normal = null;

    void Awake()
    {
        StartCoroutine(AssetBundleManager.InitAssets());
        normal = transform.Find("NormalRoot");
        ReSetRoleInfo();
    }

    void Start()
    {
        Push(PageActor.MainPage);
    }

    /// <summary>
    /// 重载提供加载界面的多种方式
    /// </summary>
    public static T Push<T>(string viewName, bool hide = true)
    {
        GameObject child;
        // The first request builds the page and later ones reuse the same instance, so its state
        // persists between visits.
        if (!dictionary.ContainsKey(viewName))
        {
            GameObject childPrefab = New(viewName, normal);
            dictionary[viewName] = childPrefab;
        }

        child = dictionary[viewName];

        T component = child.GetComponent<T>();

        child.SetActive(true);
        if (hide)
        {
            // With hide set, every other cached page is deactivated, leaving only this one active.
            foreach (var item in dictionary)
            {
                if (item.Key != viewName)
                {
                    item.Value.SetActive(false);
                }
            }
        }
        else
        {
            // Without hide, other pages stay active, and this one is moved last among its siblings
            // so it draws on top.
            child.transform.SetAsLastSibling();
        }


        return component;

    }

    /// <summary>
    /// 直接添加主页面
    /// </summary>
    public static void Push(string viewName)
    {
        // Works like Push<T> with hide always true, but fetches no component.
        GameObject child;
        if (!dictionary.ContainsKey(viewName))
        {
            GameObject childPrefab = New(viewName, normal);
            dictionary[viewName] = childPrefab;
        }

        child = dictionary[viewName];
        child.SetActive(true);
        foreach (var item in dictionary)
        {
            if (item.Key != viewName)
            {
                item.Value.SetActive(false);
            }
        }

    }

    /// <summary>
    /// 关闭某个界面
    /// </summary>
    public static void Pop(string viewName = null)
    {
        if (viewName == null)
        {
            // Walks the children from the last, the one drawn on top, and deactivates only the
            // first active one it finds.
            for (int i = normal.childCount - 1; i >= 0; i--)
            {
                if (normal.GetChild(i).gameObject.activeSelf == true)
                {
                    normal.GetChild(i).gameObject.SetActive(false);
                    break;
                }
            }
        }
        else
        {
            // Unknown names are ignored.
            if (dictionary.ContainsKey(viewName))
            {
                dictionary[viewName].gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// 创建新的对象
    /// </summary>
    public static GameObject New(GameObject child, Transform parent)
    {

        GameObject go = Instantiate(child) as GameObject;
        // SetParent keeps the world transform by default, which is why scale and position are
        // reset afterwards.
        go.transform.SetParent(parent);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        RectTransform rect = go.transform as RectTransform;
        // Anchors at (0,0) and (1,1) stretch the page over the parent; offsets are left as they
        // are.
        rect.anchorMin = new Vector2(0f, 0f);
        rect.anchorMax = new Vector2(1, 1);
        return go;
    }


    public static GameObject New(string childName, Transform parent)
    {
        GameObject prefab = Resources.Load(string.Format("View/{0}", childName)) as GameObject;
        GameObject go = Instantiate(prefab) as GameObject;
        go.transform.SetParent(parent);
        go.transform.localScale = Vector3.one;
        RectTransform rect = go.transform as RectTransform;
        // Zero offsets make the page fill its anchor area; the prefab's own anchors are kept.
        rect.offsetMin = Vector2.zero;
        rect.offsetMax = Vector2.zero;
        return go;
    }

    /// <summary>
    /// 查看页面是否已经打开
    /// </summary>
    public static bool IsOpenPage(string pageName)
    {
        if (!dictionary.ContainsKey(pageName))
        {
            return false;
        }

        // activeSelf reflects only this page's own flag, not whether NormalRoot is active.
        return dictionary[pageName].activeSelf;
    }

    /// <summary>
    /// Page instances keyed by view name, shared by Push, Pop and IsOpenPage.
    /// </summary>
    private static Dictionary<string, GameObject> dictionary = new Dictionary<string, GameObject>();


    public static int GetTeachInfo()
    {
        // Reloads from PlayerPrefs first, so unsaved changes, such as one from SetNoLessState, are
        // replaced by the stored values.
        SaveManager.Instance.LoadSystemSettings();
        return SaveManager.Instance.global.TeachCount;
    }

    public static void SetTeachInfo(int index)
    {
        SaveManager.Instance.global.TeachCount = index;
        SaveManager.Instance.SaveSystemSettings();
    }

    /// <summary>
    /// Example from fresh data: the stored count 0 reads as 1, the increment stores 2, LockNoLess
    /// drops from 1 to 0, and "0|2|0" is saved for role 0. With any count of 0 or more the
    /// condition holds, so a call made while LockNoLess is 1 sets it to 0.
    /// </summary>
    public static void SetTeachInfo()
    {
        SaveManager.Instance.global.TeachCount++;
        if (SaveManager.Instance.global.LockNoLess == 1 && SaveManager.Instance.global.TeachCount >= 1)
        {
            SaveManager.Instance.global.LockNoLess = 0;
        }

        SaveManager.Instance.SaveSystemSettings();
    }

    /// <summary>
    /// Changes only memory; the value is not saved until SaveSystemSettings runs, for example
    /// through SetTeachInfo.
    /// </summary>
    public static void SetNoLessState(bool isAlive)
    {
        int isAliveValue = isAlive ? 1 : 0;
        SaveManager.Instance.global.LockNoLess = isAliveValue;
    }

    public static bool GetNoLessState()
    {
        // True when LockNoLess is 1, the value that SetNoLessState(true) stores.
        return SaveManager.Instance.global.LockNoLess == 1;
    }


    /// <summary>
    /// 重新获取角色信息
    /// </summary>
    public static void ReSetRoleInfo()
    {
        SaveManager.Instance.LoadSystemSettings();
    }

    public static ChooseCell chooseCell = null;

}
