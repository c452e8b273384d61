/*
 * Teaching mode on top of the base word screen. Levels come from the checkpoint table and are
 * played in order by the id stored through UIManager.GetTeachInfo. Choice clicks toggle characters
 * in and out of the answer slots and speak the placed character from the level's ChioseSound.
 * Ending a round opens the result overlay; only a win calls SetTeachInfo. After the overlay's
 * delay, BalanceView opens with the current level.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选汉字教学界面
/// </summary>
public class ChooseWordsView : BaseChooseWord {

    #region ==配置重置===
    public override void ReadConfig()
    {
        ReadCheckPoint();
    }
    /// <summary>
    /// ///读取关卡信息
    /// </summary>
    void ReadCheckPoint()
    {
        ConfigRead.Instance.ReadCheckPoint(ref cells);
    }
    #endregion


    #region ==防抖动=
    /// <summary>
    /// Assigning TeachAction clears any ChangeAction and hides the overlay's buttons. The overlay
    /// calls this handler on its own once its delay ends.
    /// </summary>
    public override void NextButtonClick()
    {
        AudioManager.instance.PlayAudio(ConfigRead.Instance.GetSystemAudioName(AudioType.Cancel));
        if (!UIManager.IsOpenPage(PageActor.GetResult))
        {
            GetResultView getResultView = UIManager.Push<GetResultView>(PageActor.GetResult, false);
             getResultView.TeachAction = (int s) => {
                UIManager.Push<BalanceView>(PageActor.Balance, true).SetBalanceInfo(m_words);
             };
            bool ret = JuageGameResult();
            getResultView.SetGameState(ret);
            // Only a correct answer calls SetTeachInfo, so progress is stored only on a win.
            if (ret) 
            {
                UIManager.SetTeachInfo();
            }
        }
    }

    #endregion
    /// <summary>
    /// 第一个m_NewWord为初始加载的
    /// 第二个m_NewWord+散字 共5个
    /// </summary>
    bool JuageGameResult()
    {
        bool isRight = false;
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < allAnwer.Count; i++)
        {
            builder.Append(allAnwer[i].SetWord);
        }
        isRight = m_words.NextWord.Equals(builder.ToString());
        return isRight;
    }
    #region ==。。。==
    public override void SetNewState()
    {
        // Level ids start at 1. Once the stored id passes the last level, progress resets to 1 and
        // the player returns to the main page without a new round.
        int index = UIManager.GetTeachInfo();
        if (index > cells.Count)
        {
            UIManager.SetTeachInfo(1);
            index = 1;
            UIManager.Push(PageActor.MainPage);
            AudioManager.instance.PlayAudio(ConfigRead.Instance.GetSystemAudioName(AudioType.GoBackMain));
            return;
        }
        AudioManager.instance.PlayAudio(ConfigRead.Instance.GetSystemAudioName(AudioType.StartGame));
        // A missing id leaves the screen unchanged and starts no countdown.
        if (cells.TryGetValue(index, out m_words))
        {
            base.SetNewState();
        }
    }

    #region ===点击发声==
    public override void OnClickChooseWord(string word, SingleWord choice)
    {
        string voiceName = string.Empty;
        SingleWord single = allAnwer.Find(
                (SingleWord q) =>
                {
                    return q.index == choice.index;
                }
            );
        // A second click on a placed tile empties its slot, and the button sound plays because no
        // voice was chosen.
        if (single != null && single.SetWord != string.Empty)
        {
            single.index = -1;
            single.SetWord = string.Empty;
            single.SetRightWord = string.Empty;
            Sprite normal = Resources.Load("Sprites/Normal", typeof(Sprite)) as Sprite;
            Image img = choice.GetComponent<Image>();
            img.sprite = normal;
        }
        else
        {
            for (int i = 0; i < allAnwer.Count; i++)
            {
                if (allAnwer[i].SetWord == null || allAnwer[i].SetWord == string.Empty)
                {
                    Sprite selected = Resources.Load("Sprites/Selected", typeof(Sprite)) as Sprite;
                    Image img = choice.GetComponent<Image>();

                    // Chiose.IndexOf(word) returns the first position of that character in the
                    // choice string, which then indexes ChioseSound. For example, Chiose "XYZ" and
                    // word "Y" give ChioseSound[1].
                    if (m_words.Chiose.Contains(word))
                    {
                        int wordIndex = m_words.Chiose.IndexOf(word);
                        voiceName = m_words.ChioseSound[wordIndex];
                    }
                    allAnwer[i].SetWord = word;
                    allAnwer[i].index = choice.index;
                    img.sprite = selected;
                    break;
                }
            }
        }

        // An empty voiceName means the character was removed, all slots were full, or it had no
        // match in Chiose. Any of these plays the button sound instead.
        if (voiceName == string.Empty)
        {
            AudioManager.instance.PlayAudio(ConfigRead.Instance.GetSystemAudioName(AudioType.Cancel));
        }
        else
        {
            AudioManager.instance.PlayTeach(voiceName);
        }
    }
    #endregion

    #endregion


}
