/*
 * Result overlay shown at the end of a round. SetGameState activates it with the win or fail
 * sprite, sound and animation. The caller sets either TeachAction or ChangeAction, and each setter
 * clears the other and hides the buttons. Activation starts a three-second delay, after which
 * teachAction(1) is called if set, and Next and Return are shown only when changeAction is set.
 * These buttons hide the overlay and pass 1 or 2 to changeAction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结算画面
/// </summary>
public class GetResultView : MonoBehaviour
{
    #region====变量====

    private Button btn_Next;

    private Button btn_Return;

    private Animator m_CircleBlack;

    private Image m_GameState;

    private System.Action<int> teachAction;

    private System.Action<int> changeAction;

    #endregion

    #region ===属性事件==

    public System.Action<int> TeachAction
    {
        get
        {
            return teachAction;
        }
        set
        {
            // Setting either action drops both earlier handlers, so one overlay drives only one
            // mode at a time.
            teachAction = null;
            teachAction = value;
            changeAction = null;
            SetButtonState(false);
        }
    }


    public System.Action<int> ChangeAction
    {
        get
        {
            return changeAction;
        }
        set
        {
            teachAction = null;
            changeAction = null;
            changeAction = value;
            SetButtonState(false);
        }
    }
    #endregion

    #region ===系统函数==
    private void Awake()
    {
        btn_Next = transform.Find("Next").GetComponent<Button>();

        btn_Return = transform.Find("Return").GetComponent<Button>();
        m_CircleBlack = transform.Find("CircleBlack").GetComponent<Animator>();
        m_GameState = transform.Find("CircleBlack/Word").GetComponent<Image>();
    }

    void Start()
    {
        btn_Next.onClick.AddListener(ClickNext);
        btn_Return.onClick.AddListener(ClickReturn);
    }

    void OnEnable()
    {
        // Runs on every activation. Deactivating the object in ResetGameState stops the coroutine.
        StartCoroutine(SetDaley());
    }

    IEnumerator SetDaley()
    {

        yield return new WaitForSeconds(3);
        if (teachAction != null)
        {
            teachAction(1);
        }
        // Buttons appear only for a ChangeAction caller, so the teaching flow never shows Next or
        // Return.
        SetButtonState(changeAction != null);
    }

    #endregion

    #region ===按钮函数==

    #region ===下一个、返回、隐藏按键==

    void ClickNext()
    {
        AudioManager.instance.PlayAudio(ConfigRead.Instance.GetSystemAudioName(AudioType.Cancel));
        // The overlay is hidden before the handler runs, so it is closed when the next page is
        // pushed.
        ResetGameState();
        if (changeAction != null)
        {
            changeAction(1);
        }
    }

    /// <summary>
    /// Return passes 2 to the handler, while Next passes 1.
    /// </summary>
    void ClickReturn()
    {
        AudioManager.instance.PlayAudio(ConfigRead.Instance.GetSystemAudioName(AudioType.GoBackMain));
        ResetGameState();
        if (changeAction != null)
        {
            changeAction(2);
        }
    }
    #endregion

    #endregion


    /// <summary>
    /// 复位识图状态
    /// </summary>
    public void ResetGameState()
    {
        //隐藏界面 + 动画 + 按键
        m_CircleBlack.gameObject.SetActive(false);

        // Deactivating the overlay also stops a pending SetDaley coroutine.
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 设置按键的状态
    /// </summary>
    /// <param name="state"></param>
    void SetButtonState(bool state)
    {
        btn_Next.gameObject.SetActive(state);
        btn_Return.gameObject.SetActive(state);
    }

    /// <summary>
    /// 设置游戏状态
    /// </summary>
    public void SetGameState(bool state)
    {
        // Activating the overlay fires OnEnable and starts the delay. If the overlay is already
        // active, OnEnable does not run again.
        gameObject.SetActive(true);
        string audioName = state ? ConfigRead.Instance.GetSystemAudioName(AudioType.WinRandom) : ConfigRead.Instance.GetSystemAudioName(AudioType.FailRandom);
        AudioManager.instance.PlayAudio(audioName);

        string spriteName = state ? "Sprites/Win" : "Sprites/Fail";
        Sprite sprite = Resources.Load(spriteName, typeof(Sprite)) as Sprite;
        m_GameState.sprite = sprite;

        m_CircleBlack.gameObject.SetActive(true);
        // Restarts the "GameState" animation on the now-visible circle.
        m_CircleBlack.Play("GameState");
    }
}
