/*
 * Wires the quit button found at btn_Return to close the application and play the button sound.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择的标题
/// </summary>
public class ChooseMode : MonoBehaviour {
    private Button btnClear;

    private void Awake()
    {
        btnClear = transform.Find("btn_Return").GetComponent<Button>();
    }

    private void Start()
    {
        btnClear.onClick.AddListener(() => {
            Application.Quit();
            AudioManager.instance.PlayAudio(ConfigRead.Instance.GetSystemAudioName(AudioType.Cancel));
        });
    }

}
