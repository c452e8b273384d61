/*
 * Endless mode on top of the base word screen. Levels come from the endless table, and background
 * clips come as lists keyed by number. Each round draws a level id from the classIndex pool, and a
 * winning round removes that id so it is not drawn again until the pool is refilled. Choice clicks
 * toggle characters in and out of the answer slots and play the next clip. Ending a round opens
 * the result overlay, whose Next reopens this view on a new level and whose Return goes to the
 * main page.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挑战视图
/// </summary>
public class ChallengeView : BaseChooseWord {
    #region ===变量===
    /// <summary>
    /// Starts at -1 so the first GetMusic returns entry 0 of key 1.
    /// </summary>
    private int curMusicIndex = -1;              //当前音乐的id
    private Dictionary<int, string[]> clickMusic = new Dictionary<int, string[]>();
    private int curKey = 1;

    /// <summary>
    /// Id of the level in play. It is removed from the pool when the round is won.
    /// </summary>
    private int curIndex;
    private List<int> classIndex = new List<int>(); //关卡的分类

    #endregion

    #region ==重写函数==
    public override void ReadConfig() {
        ConfigRead.Instance.ReadEndLess(ref cells);
        ConfigRead.Instance.ReadPlayMusic(ref clickMusic);
    }

    #region  ==音乐==

    //获取音乐
    private string GetMusic() {
        // Steps through the current key's clips. Past the end, it picks a random key from 1 to
        // clickMusic.Count and restarts at 0. Example: if key 1 has 3 clips, calls return clips 0,
        // 1 and 2, then clip 0 of a random key. Keys are expected to run from 1 to Count.
        curMusicIndex++;
        if (curMusicIndex > clickMusic[curKey].Length - 1) {
            curKey = 0;
            curMusicIndex = 0;
        }

        if (curKey == 0) {
            // Random.Range with ints excludes the upper bound, so keys 1 to Count can be picked.
            curKey = UnityEngine.Random.Range(1, clickMusic.Count + 1);
        }
        return clickMusic[curKey][curMusicIndex];
    }
    #endregion

    public override void NextButtonClick() {
        AudioManager.instance.PlayAudio(ConfigRead.Instance.GetSystemAudioName(AudioType.Cancel));

        // Skipped while the overlay is open, so a timeout and a button press cannot open it twice.
        if (!UIManager.IsOpenPage(PageActor.GetResult)) {
            GetResultView getResultView = UIManager.Push<GetResultView>(PageActor.GetResult, false);
            // The overlay passes 1 for Next, which starts a new challenge round, or 2 for Return,
            // which goes to the main page.
            getResultView.ChangeAction = (int id) => {

                switch (id) {
                    case 1: {
                            UIManager.Push<ChallengeView>(PageActor.Challenge, true).SetNewState();
                        }
                        break;
                    case 2: {
                            UIManager.Push(PageActor.MainPage);
                        }
                        break;
                    default:
                        break;
                }
            };
            // The result is judged before SetGameState shows it. Only a win removes the level from
            // the pool and calls SetTeachInfo.
            bool ret = JuageGameResult();
            getResultView.SetGameState(ret);
            if (ret) {
                RemoveClassIndex();
                UIManager.SetTeachInfo();
            }
        }
    }

    public override void SetNewState() {
        int id = GetClassIndex();
        // The dictionary indexer throws KeyNotFoundException if the drawn id is not in cells.
        m_words = cells[id];
        base.SetNewState();
    }

    #region ===点击文字==

    public override void OnClickChooseWord(string word, SingleWord choice) {
        // Finds the slot this tile filled, if any. Emptied slots have index -1 and never match a
        // tile, because tiles hold indices of 0 or more.
        SingleWord single = allAnwer.Find(
        (SingleWord q) => {
            return q.index == choice.index;
        });

        // A second click on a placed tile takes its character back out of the slot. Otherwise the
        // character goes into the first empty slot, and nothing is placed when all slots are full.
        // The next clip plays in both cases.
        if (single != null && single.SetWord != string.Empty) {
            single.index = -1;
            single.SetWord = string.Empty;
            single.SetRightWord = string.Empty;
            Sprite normal = Resources.Load("Sprites/Normal", typeof(Sprite)) as Sprite;
            Image img = choice.GetComponent<Image>();
            img.sprite = normal;
        }
        else {
            for (int i = 0; i < allAnwer.Count; i++) {
                if (allAnwer[i].SetWord == null || allAnwer[i].SetWord == string.Empty) {
                    Sprite selected = Resources.Load("Sprites/Selected", typeof(Sprite)) as Sprite;
                    Image img = choice.GetComponent<Image>();
                    allAnwer[i].SetWord = word;
                    allAnwer[i].index = choice.index;
                    img.sprite = selected;
                    break;
                }
            }
        }
        AudioManager.instance.PlayUnLess(GetMusic());
    }
    #endregion

    #endregion
    /// <summary>
    /// 第一个m_NewWord为初始加载的
    /// 第二个m_NewWord+散字 共5个
    /// </summary>
    bool JuageGameResult() {
        bool isRight = false;
        StringBuilder builder = new StringBuilder();
        // Joins the slots in order and compares the result with NextWord. For NextWord "AB", slots
        // "A","B" give true, while "B","A" or an empty slot give false.
        for (int i = 0; i < allAnwer.Count; i++) {
            builder.Append(allAnwer[i].SetWord);
        }
        isRight = m_words.NextWord.Equals(builder.ToString());
        return isRight;
    }

    #region ==游戏模式==

    //初始化分类
    private void ResetClassIndex() {
        classIndex.Clear();
        // Ids 1 to cells.Count, so level ids are expected to be consecutive from 1.
        for (int i = 1; i <= cells.Count; i++) {
            classIndex.Add(i);
        }
    }

    private int GetClassIndex() {
        // The pool is refilled once fewer than five ids remain. Random.Range(0, 4) yields 0 to 3,
        // so the id always comes from the first four entries of the pool.
        if (classIndex.Count < 5) {
            ResetClassIndex();
        }
        int tempIndex = UnityEngine.Random.Range(0, 4);
        int id = classIndex[tempIndex];
        Debug.Log("当前：" + id);
        curIndex = id;
        return id;
    }

    private void RemoveClassIndex() {
        Debug.Log("移除：" + curIndex);
        // Only the id of the round just won is removed.
        if (classIndex.Contains(curIndex)) {
            classIndex.Remove(curIndex);
        }
    }

    #endregion
}
