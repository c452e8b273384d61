/*
 * A single character tile. It shows a character, can hold the expected character when used as an
 * answer slot, and keeps a position index that links answer slots to the choice tiles that filled
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 创建单独文字
/// </summary>
public class SingleWord : MonoBehaviour
{
    //设置文字
    private string setWord;


    /// <summary>
    /// Expected character. It is set only for answer slots.
    /// </summary>
    private string setRightWord;

    private Text mWord;

    //会被修改
    public int index = -1;

  
    public WordType _wordType = WordType.ChooseWord;
    public string SetWord
    {
        set
        {
            setWord = value;
            // The lazy lookup lets the setter work even if it runs before Awake has cached the
            // Text.
            if (mWord == null)
            {
                mWord = transform.Find("Text").GetComponent<Text>();
            }

            mWord.text = value;
        }
        get
        {
            return setWord;
        }
    }

    public string SetRightWord
    {
        set
        {
            setRightWord = value;
        }
        get
        {
            return setRightWord;
        }
    }
    /// <summary>
    /// //是否回答正确
    /// </summary>
    public bool IsRightAnwer()
    {
        // Plain string equality. An empty slot against "A" gives false.
        return SetRightWord == SetWord;
    }

    private void Awake()
    {
        mWord = transform.Find("Text").GetComponent<Text>();
    }
}
