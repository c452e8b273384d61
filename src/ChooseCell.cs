/*
 * Menu tile that starts a game mode through its Toggle. Each time it is enabled it unticks itself
 * and refreshes its label and lock icon. When ticked and not locked, it records itself in
 * UIManager.chooseCell, pushes the teaching or endless view and starts a round. Teaching tiles are
 * never locked; endless tiles take their lock state from UIManager.GetNoLessState.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择单元
/// </summary>
public class ChooseCell : MonoBehaviour {
    public CellType cellType;

    private Image img;
    private Text txt_Name;
    private Toggle tgl_sec;
    private GameObject obj_Lock;
    private GameObject obj_Sec;

    private void Awake()
    {
        txt_Name = transform.Find("Text").GetComponent<Text>();
        obj_Lock = transform.Find("Lock").gameObject;
        obj_Sec =  transform.Find("Sec").gameObject;
        tgl_sec = transform.GetComponent<Toggle>();
        img = transform.GetComponent<Image>();
    }

    /// <summary>
    /// Start runs after the first OnEnable, so that first reset of isOn happens before this
    /// listener exists. Later resets to false reach ClickToggle, which ignores false.
    /// </summary>
    void Start() {
        tgl_sec.onValueChanged.AddListener(ClickToggle);
    }

    private void OnEnable()
    {
        tgl_sec.isOn = false;
        ResetSetInfo();
    }

    void ClickToggle(bool b) {
        if (b)
        {
            AudioManager.instance.PlayAudio(ConfigRead.Instance.GetSystemAudioName(AudioType.Cancel));
            UIManager.chooseCell = this;
            if (cellType == CellType.Teaching && (!GetLockState()))
            {
                UIManager.Push<ChooseWordsView>(PageActor.Teach,true).SetNewState();
            }
            else if (cellType == CellType.Chanllenge && (!GetLockState()))
            {
                UIManager.Push<ChallengeView>(PageActor.Challenge,true).SetNewState();
            }
        }
      
    }

    /// /是否解锁
    bool GetLockState() {
        // Besides returning the state, it switches off raycasts on a locked tile so clicks cannot
        // reach it.
        bool isLock;
        if (cellType == CellType.Teaching)
        {
            isLock = false;
        }
        else
        {
            isLock = UIManager.GetNoLessState();
        }
   
        img.raycastTarget =  !isLock;
        return isLock;
    }

    //根据类型设置信息
    void ResetSetInfo() {

        // None only clears the label and leaves the lock icon as it was.
        switch (cellType)
        {
            case CellType.None:
                txt_Name.text = string.Empty;
                break;
            case CellType.Teaching:
                txt_Name.text = "教学";
                obj_Lock.SetActive(GetLockState());
                break;
            case CellType.Chanllenge:
                txt_Name.text = "无尽";
                obj_Lock.SetActive(GetLockState());
                break;
            default:
                break;
        }
    }
}
