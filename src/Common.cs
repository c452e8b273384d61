/// <summary>
/// 单元类型
/// </summary>
public enum CellType
{
    None = 0,
    Teaching,
    Chanllenge
}

/// <summary>
/// 音频类型
/// </summary>
public enum AudioType
{

    /// <summary>
    /// Values are used to ask ConfigRead for a sound name, so changing the order may change which
    /// sound plays.
    /// </summary>
    NO = 0,  //未知
    WinRandom,  //获胜
    DirectWin,  //直接胜利
    FailRandom, //失败
    DirectFail, //直接失败
    CloseRandom, //悬停

    StartGame,   //开始游戏
    Teach,       //教学文件
    Cancel,    //按键
    GoBackMain,  //返回主页面

}

/// <summary>
/// 文字类型
/// </summary>
public enum WordType
{
    proWord,
    NextWord,
    ChooseWord,
}
