/*
 * Button helper that plays a click sound through the sound manager and enlarges the button while
 * the pointer is over it. It can also show or hide a selection image, and its scale is reset when
 * it is disabled.
 */
using GameFreamwork;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private Button button;

    //播放的音乐
    [Tooltip("按钮音效，没有的话播放默认音效")]
    public AudioClip audioClips;

    /// <summary>
    /// 是否选择
    /// </summary>
    private bool isSelect;

    private Vector3 oriSacle;

    [Tooltip("选择后显示的Image")]
    public Image selectImage;

    [Tooltip("是否禁用动画")]
    public bool isDisableAnimator;

    private AudioClip palyAudio;

    void Awake()
    {
        button = GetComponent<Button>();
        // The starting scale is stored once, so hover and disable always return to it; for
        // example, a scale of 1 grows to 1.1 and back.
        oriSacle = transform.localScale;
    }

    void Start()
    {
        button.onClick.AddListener(ButtonEvent);

        // Without an assigned clip, a default one is loaded from Resources when the button starts.
        if (audioClips == null)
        {
            palyAudio = Resources.Load<AudioClip>("Music/Sound/sound_按钮");
        }
        else
        {
            palyAudio = audioClips;
        }
    }

    void OnDisable()
    {
        transform.localScale = oriSacle;
    }

    private void ButtonEvent()
    {
        PlaySound();
    }

    void PlaySound()
    {
        GameManager.Instance.soundManager.Play(palyAudio);
    } 

    public void SetSelectImageEnable(bool value)
    {
        // The pause panel uses this to mark a toggle as on or off; selectImage must be assigned.
        selectImage.gameObject.SetActive(value);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (isDisableAnimator)
        {
            return;
        }
        transform.localScale = oriSacle * 1.1f;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (isDisableAnimator)
        {
            return;
        }
        transform.localScale = oriSacle;
    }
}
