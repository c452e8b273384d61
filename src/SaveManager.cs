/*
 * Keeps the player's GameGlobal values in a lazily created singleton and stores them in
 * PlayerPrefs as one pipe-separated string per role. Example: RoleID 0, TeachCount 3 and
 * LockNoLess 0 are saved as "0|3|0" under "MstSettings_0". Loading reads back only the last two
 * fields.
 */
using System;
using UnityEngine;
using System.Text;
using Game.Util;

/// <summary>
/// 存储玩家游戏信息，暂时使用Player里面目前仅仅存储玩家教学模式学习的个数
/// </summary>
public class SaveManager 
{
    public GameGlobal global = new GameGlobal();

    private static SaveManager instance = null;
    public static SaveManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SaveManager();
            }

            return instance;
        }
    }

    public void SaveSystemSettings()
    {
        StringBuilder setting = new StringBuilder();
        setting.Append(string.Format("{0}", global.RoleID));
        setting.Append(string.Format("|{0}", global.TeachCount));
        setting.Append(string.Format("|{0}", global.LockNoLess));
        // TeachCount is read through its getter here, so a stored 0 is written as 1.
        GameLocalStorage.SetString(string.Format("MstSettings_{0}", global.RoleID), setting.ToString());
    }

    public void LoadSystemSettings()
    {
        string config = GameLocalStorage.GetString(string.Format("MstSettings_{0}", global.RoleID));
        if (!string.IsNullOrEmpty(config))
        {
            string[] settings = config.Split('|');
            // A value that does not split into exactly three parts leaves the current settings
            // unchanged.
            if (settings.Length != 3)
            {
                return;
            }

            // Non-numeric parts make Convert.ToInt32 throw FormatException; settings[0], the role,
            // is not read back.
            global.TeachCount = System.Convert.ToInt32(settings[1]);
            global.LockNoLess = System.Convert.ToInt32(settings[2]);
        }
    }
}

/// <summary>
/// 游戏全局信息存储
/// </summary>
public class GameGlobal
{
    /// <summary>
    /// 当前角色ID 
    /// </summary>
    public int RoleID { get; set; }

    private int teachCount = 0;
    /// <summary>
    /// 教学模式已经通过次数
    /// </summary>
    public int TeachCount
    {
        get
        {
            // Zero is replaced by 1 and stored, so reading never returns 0: after setting 0, the
            // next read gives 1.
            this.teachCount = this.teachCount == 0 ? 1 : this.teachCount;
            return this.teachCount;
        }

        set
        {
            this.teachCount = value;
        }
    }

    /// <summary>
    /// Starts at 1 until it is loaded or changed.
    /// </summary>
    private int lockNoLess = 1;
    /// <summary>
    /// lockNoLess == 0 开启无限模式
    /// </summary>
    public int LockNoLess
    {
        get
        {
            return this.lockNoLess;
        }
        set
        {
            this.lockNoLess = value;
        }
    }
}
