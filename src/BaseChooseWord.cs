/*
 * Base screen for a fill-in-the-word round. Awake finds the child UI, wires the three buttons and
 * calls the overridable ReadConfig so a subclass can fill `cells`. A subclass then sets `m_words`
 * and calls SetNewState, which restarts the countdown and lays out three rows of SingleWord tiles:
 * the given text, empty answer slots kept in allAnwer, and shuffled choice tiles kept in `indexs`
 * by position. Choice clicks go to the overridable OnClickChooseWord, and the delete button
 * empties the rightmost filled slot. Update drains the timer bar and calls NextButtonClick when
 * time runs out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BaseChooseWord : MonoBehaviour
{

    /// <summary>
    /// Parents of the three tile rows: the given text, the answer slots, and the choice tiles.
    /// SetWordsInfo adds children under them when a row is too short.
    /// </summary>
    protected Transform m_ProWords;
    protected Transform m_NextWords;
    protected Transform m_Words;

    private Button btn_DelWord;

    private Button btn_Next;

    private Button btn_Return;

    private Text txt_Title;


    //总时间
    private float globaTime;

    /// <summary>
    /// Answer slots in left-to-right order. They are rebuilt on each layout, and subclasses join
    /// their SetWord values in this order to judge the answer.
    /// </summary>
    protected List<SingleWord> allAnwer = new List<SingleWord>();
    /// <summary>
    /// Choice tiles keyed by their position in the choice row. DelSingleWord uses a slot's stored
    /// index as the key to find and reset the matching tile's sprite.
    /// </summary>
    protected Dictionary<int, SingleWord> indexs = new Dictionary<int, SingleWord>();

    /// <summary>
    /// Levels keyed by id, filled by the subclass's ReadConfig.
    /// </summary>
    protected Dictionary<int, FillWords> cells = new Dictionary<int, FillWords>();

    protected SingleWord singleWord;

    /// <summary>
    /// Current level. It must be set before SetNewState, which reads its Title, ProWord, NextWord
    /// and Chiose.
    /// </summary>
    protected FillWords m_words;

    /// <summary>
    /// Seconds per round. It also serves as the divisor that turns the remaining time into the
    /// bar's fill amount.
    /// </summary>
    private float costTime = 30;
    private Image hpSlider;

    /// <summary>
    /// Every path searched here must exist under this object. ReadConfig runs here, so level data
    /// is loaded before any SetNewState call on this view.
    /// </summary>
    private void Awake()
    {
        m_ProWords = transform.Find("Up/ProWords");
        m_NextWords = transform.Find("Up/NextWords");
        m_Words = transform.Find("Down/Words");

        btn_Next = transform.Find("btn_Next").GetComponent<Button>();
        btn_DelWord = transform.Find("btn_Jump").GetComponent<Button>();
        btn_Return = transform.Find("btn_Return").GetComponent<Button>();
        txt_Title = transform.Find("Up/Title").GetComponent<Text>();
        hpSlider = transform.Find("Slider/Fill").GetComponent<Image>();

        btn_Next.onClick.AddListener(NextButtonClick);
        btn_DelWord.onClick.AddListener(DelSingleWord);
        btn_Return.onClick.AddListener(ClickReturn);
        ReadConfig();
    }


    #region ====公共函数=====

    /// <summary>
    /// 读取config表
    /// </summary>
    public virtual void ReadConfig()
    {
      
    }

    public virtual void NextButtonClick()
    {

      
    }

    //////初始化界面信息 配置初始表单+备选字
    public virtual  void SetNewState()
    {
        // Restarts the countdown and blanks the previous round's slots before the rows are
        // rebuilt.
        ResetGameState();
        txt_Title.text = m_words.Title;
        // Cleared so tiles keyed in a longer earlier round are not looked up in this one.
        indexs.Clear();
        SetWordsInfo(m_words.ProWord, m_ProWords, WordType.proWord);
        SetWordsInfo(m_words.NextWord, m_NextWords, WordType.NextWord);
        SetWordsInfo(m_words.Chiose, m_Words, WordType.ChooseWord);
    }

    /// <summary>
    /// 删除文字
    /// </summary>
    void DelSingleWord()
    {
        AudioManager.instance.PlayAudio(ConfigRead.Instance.GetSystemAudioName(AudioType.Cancel));

        // Walks backwards so that only the rightmost filled slot is emptied. For example, slots
        // "A","B","" lose "B". The break stops after that one slot.
        for (int i = allAnwer.Count - 1; i >= 0; i--)
        {
            if (allAnwer[i] != null && allAnwer[i].SetWord != string.Empty)
            {
                SingleWord single = null;
                // The slot's index points back to the choice tile that filled it. That tile gets
                // its normal sprite back so it reads as unselected again.
                if (indexs.TryGetValue(allAnwer[i].index, out single))
                {
                    Sprite normal = Resources.Load("Sprites/Normal", typeof(Sprite)) as Sprite;
                    Image img = single.GetComponent<Image>();
                    img.sprite = normal;
                }
                allAnwer[i].index = -1;
                allAnwer[i].SetWord = string.Empty;
                allAnwer[i].SetRightWord = string.Empty;
                break;
            }
        }
    }

    private void ClickReturn()
    {
        AudioManager.instance.PlayAudio(ConfigRead.Instance.GetSystemAudioName(AudioType.GoBackMain));
        // Leaves for the main page without judging the round.
        UIManager.Push(PageActor.MainPage);
    }

    private void ResetGameState()
    {
        SetNewSlideState();
        AudioManager.instance.PlayAudio(ConfigRead.Instance.GetSystemAudioName(AudioType.StartGame));
        // Works on the slots from the previous layout. SetWordsInfo rebuilds the list afterwards.
        for (int i = 0; i < allAnwer.Count; i++)
        {
            allAnwer[i].SetWord = string.Empty;
        }
    }

    /// <summary>
    /// Makes sure the row has at least one child per character, then fills the first chars.Length
    /// children according to the row type. Any extra children are hidden and get index -1.
    /// </summary>
    void SetWordsInfo(string words, Transform parent, WordType type, bool isNext = false)
    {
        if (type == WordType.NextWord)
        {
            allAnwer.Clear();
        }
        char[] chars = words.ToCharArray();
        // Example: ProWord "AB" under a row with five children creates nothing, and children 2 to
        // 4 are hidden below.
        if (parent.childCount < chars.Length)
        {
            int needCount = chars.Length - parent.childCount;
            for (int j = 0; j < needCount; j++)
            {
                NewGameObject<SingleWord>(parent);
            }
        }

        if (type == WordType.NextWord)
        {
            allAnwer.Clear();
        }
        // Shared by every choice tile in this row; filled on the first ChooseWord iteration.
        List<int> randomIndexs = new List<int>();
        for (int j = 0; j < parent.childCount; j++)
        {
            SingleWord singleWord = parent.GetChild(j).GetComponent<SingleWord>();
            if (j < chars.Length)
            {
                string word = string.Empty;
                singleWord._wordType = type;

                //设置文字内容
                switch (type)
                {
                    case WordType.proWord:
                        word = chars[j].ToString();
                        singleWord.SetWord = word;
                        break;
                    case WordType.NextWord:
                        word = chars[j].ToString();
                        allAnwer.Add(singleWord);
                        singleWord.SetRightWord = word;
                        singleWord.SetWord = string.Empty;
                        break;
                    case WordType.ChooseWord:
                        // Each call appends another full permutation. Because j stays below
                        // chars.Length, randomIndexs[j] always reads from the first one, so each
                        // character appears once. For example, "ABC" with permutation [2,0,1]
                        // shows C, A, B.
                        GetRandomIndex(chars.Length, ref randomIndexs);

                        word = chars[randomIndexs[j]].ToString();
                        Button btn = singleWord.transform.GetComponent<Button>();
                        // Tiles are reused between rounds, so old listeners are removed. Otherwise
                        // a click would also run closures from earlier rounds.
                        btn.onClick.RemoveAllListeners();
                        // The tile's position in the row. Answer slots store this value to
                        // remember which tile filled them.
                        singleWord.index = j;

                        Sprite normal = Resources.Load("Sprites/Normal", typeof(Sprite)) as Sprite;
                        Image img = singleWord.GetComponent<Image>();
                        img.sprite = normal;
                        // The closure captures this iteration's word and tile, so each button
                        // reports its own character.
                        btn.onClick.AddListener(
                            () =>
                            {
                                OnClickChooseWord(word, singleWord);
                            }
                        );
                        btn.interactable = true;
                        indexs[j] = singleWord;
                        singleWord.SetWord = word;
                        break;
                    default:
                        break;

                }
            }
            else
            {
                singleWord.index = -1;
            }
            // Only tiles holding a character stay visible.
            parent.GetChild(j).gameObject.SetActive(j < chars.Length);
        }
    }


    public virtual void OnClickChooseWord(string word, SingleWord choice)
    {

    }

    /// <summary>
    /// 散字随机排序
    /// </summary>
    void GetRandomIndex(int count, ref List<int> indexs)
    {
        // Draws without replacement from the pool 0..count-1 and appends each draw to `indexs`. A
        // count of 0 adds nothing.
        List<int> t_Index = new List<int>();
        for (int i = 0; i < count; i++)
        {
            t_Index.Add(i);
        }
        int tempValue = 0;
        for (int i = 0; i < count; i++)
        {
            tempValue = Random.Range(0, t_Index.Count);
            indexs.Add(t_Index[tempValue]);
            t_Index.RemoveAt(tempValue);
        }
    }

    /// <summary>
    /// 删除object
    /// </summary>
    public void DestroyAllChild(Transform theParent)
    {
        if (theParent == null)
        {
            return;
        }
        // Object.Destroy takes effect at the end of the frame, so childCount stays stable while
        // this loop runs.
        for (int i = 0; i < theParent.childCount; i++)
        {
            GameObject.Destroy(theParent.GetChild(i).gameObject);
        }
    }

    /////创建Object
    public T NewGameObject<T>(Transform theParent = null)
    {
        T t;
        // The SingleWord prefab is always loaded, whatever T is. T is then read from the new
        // instance with GetComponent.
        GameObject obj = Resources.Load("View/SingleWord") as GameObject;
        GameObject item = GameObject.Instantiate(obj) as GameObject;
        if (theParent != null && item != null)
        {
            item.transform.SetParent(theParent);
            // SetParent keeps the world position by default, so position and scale are reset to
            // sit inside the row's layout.
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
        }
        t = item.GetComponent<T>();
        return t;
    }

    /// <summary>
    /// 时间限制
    /// </summary>
    private void Update()
    {
        // Zero means the timer is stopped, both before the first round and after a timeout.
        if (globaTime == 0) 
        {
            return;
        }

        // Seconds left. With a 30 s round and 15 s left, the bar fills to 0.5.
        float timer = globaTime - Time.time;


        hpSlider.fillAmount = timer/costTime;



        // On timeout the timer stops and NextButtonClick judges the round as it stands.
        if (timer <= 0) 
        {
            ResetSlideState();
        }
    
    }


    void SetNewSlideState()
    {
        // Stores the deadline, not a duration. Update subtracts the current time from it.
        globaTime = Time.time + costTime;
        hpSlider.fillAmount = 1;
    }

    //时间重置
    void ResetSlideState()
    {
        // Zeroed before NextButtonClick so Update does not fire the timeout again on the next
        // frame.
        globaTime = 0;
        hpSlider.fillAmount = 0;
        NextButtonClick();
    }

    #endregion

}
