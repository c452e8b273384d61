/*
 * Shows a word pair by revealing each word one character at a time while playing the two words'
 * teach sounds back to back. SetBalanceInfo starts both coroutines together. The buttons go back
 * to the main page or open the teach page for a new round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using UnityEngine.UI;
using System.Text;

public class BalanceView : MonoBehaviour{
    private Button btn_Jump;
    private Button btn_Next;

    private Text txt_ProWords;
    private Text txt_NextWords;

    private FillWords fillWords;
    void Awake()
    {
        btn_Jump = transform.Find("btn_Jump").GetComponent<Button>();
        btn_Next = transform.Find("btn_Next").GetComponent<Button>();

        txt_ProWords = transform.Find("Word/ProWords/Text").GetComponent<Text>();
        txt_NextWords = transform.Find("Word/NextWords/Text").GetComponent<Text>();
    }
    void Start () {
        btn_Jump.onClick.AddListener(ClickJump);
        btn_Next.onClick.AddListener(ClickNext);
    }

    void ResetInfo()
    {
        txt_ProWords.text = string.Empty;
        txt_NextWords.text = string.Empty;
    }

    public void SetBalanceInfo(FillWords words)
    {
        this.fillWords = words;
        StartCoroutine(LightWords(words.ProWord, words.NextWord));
        StartCoroutine(PlayAudio());
    }

    /// <summary>
    /// Timing example: for a two-character pro word, the first character shows after one frame and
    /// the second 0.2 s later. The next word begins 1.4 s after the first character appeared (0.2 +
    /// 0.2 + 1).
    /// </summary>
    IEnumerator LightWords(string pro, string next) {
        
        yield return null;
        StringBuilder sb1 = new StringBuilder();

        for (int i = 0; i < pro.Length; i++)
        {
            sb1.Append(pro.Substring(i, 1));
            txt_ProWords.text = sb1.ToString();
            yield return new WaitForSeconds(0.2f);
        }

        yield return new WaitForSeconds(1);

        StringBuilder sb2 = new StringBuilder();
        for (int i = 0; i < next.Length; i++)
        {
            sb2.Append(next.Substring(i, 1));
            txt_NextWords.text = sb2.ToString();
            yield return new WaitForSeconds(0.2f);
        }

    }

    IEnumerator PlayAudio()
    {
        yield return null;
        AudioManager.instance.PlayTeach(fillWords.ProWordSound);
        // The wait uses the clip just assigned, so the second sound starts 0.2 s after the first
        // would end. If the first clip was missing, the length comes from whatever clip was set
        // before.
        yield return new WaitForSeconds(AudioManager.instance.GetClipLengh() + 0.2f);
        AudioManager.instance.PlayTeach(fillWords.NextWordSound);
    }

    void ClickJump()
    {
        ResetInfo();
        // The sound name is picked at random by ConfigRead from the speech entries whose Type
        // matches GoBackMain.
        AudioManager.instance.PlayAudio(ConfigRead.Instance.GetSystemAudioName(AudioType.GoBackMain));
        UIManager.Push(PageActor.MainPage);
    }
    void ClickNext()
    {
        ResetInfo();
        // Push with hide true deactivates every other cached page, this one included, before
        // SetNewState runs. Deactivating this object also stops its running coroutines.
        UIManager.Push<ChooseWordsView>(PageActor.Teach, true).SetNewState();
    }

    void ClickQuit()
    {
        Application.Quit();
    }
   
}
