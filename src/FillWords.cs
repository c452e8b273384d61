using UnityEngine;

/// <summary>
/// 配置XML数据结构
/// </summary>
public class FillWords {
    //ID
    public int ID { set; get; }

    /// <summary>
    /// 标题
    /// </summary>
    public string Title { set; get; }

    /// <summary>
    /// 初始文字
    /// </summary>
    public string ProWord { set; get; }

    //初始文字的发音
    public string ProWordSound { set; get; }
    /// <summary>
    /// 获得文字
    /// </summary>
    public string NextWord { set; get; }

    /// <summary>
    /// 获得文字的发音
    /// </summary>
    public string NextWordSound { set; get; }

    /// <summary>
    /// 备选文字集合
    /// </summary>
    public string Chiose { set; get; }

    /// <summary>
    /// //游戏方式
    /// </summary>
    public int GameMode { set; get; }

    /// <summary>
    /// 备选文字读音 备注：当前界面数组 在数组里寻找 寻找到的话 直接获取chioseSound 对应
    /// </summary>
    public string[] ChioseSound { set; get; }
}
