/*
 * Level-passed panel kept across unloads. Enabling it plays a sound, refreshes the level label and
 * freezes game time through the menu; disabling or destroying it restores time. Its buttons reload
 * the level, open level select or move to the next scene.
 */
using Demo.HoleCore;
using Demo.Manager;
using GameFreamwork;
using GameFreamwork.UISystem;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIPanel_Pass : UIPanel
{
    public static string path = "UI/Panel_Pass";

    public AudioClip audioClip;
    public AudioClip starAudioClip;

    public Button selectBtn;
    public Button reloadBtn;
    public Button nextBtn;

    public Text levelText;
    public Image[] starImages;
    private Animator animator;

    public override int layer => 12;

    public override bool dontDestroyOnUnload => true;

    private UIPanel_Menu uIPanel_Menu;

    public override void Awake()
    {
        base.Awake();

        animator = GetComponentInChildren<Animator>();

        // Found in Awake because OnEnable, which runs before Start, already uses the menu to set
        // the time scale.
        uIPanel_Menu = FindObjectOfType<UIPanel_Menu>();
    }

    private void Start()
    {
        // Listeners run in the order added: reload closes the panel before reloading, while next
        // loads the next scene before closing.
        reloadBtn.onClick.AddListener(Close);
        reloadBtn.onClick.AddListener(() => LevelDeubg.Instance.ReloadScene());

        selectBtn.onClick.AddListener(() => Demo.Levels.LevelManager.Instance.SetSeletctLevelView());

        nextBtn.onClick.AddListener(() => LevelDeubg.Instance.NextScene());
        nextBtn.onClick.AddListener(Close);

        // The label is set here and again on each enable, so it matches the current level every
        // time the panel reappears.
        SetLevelText();

        // The time scale is zero while the panel is open, so the animator has to run on unscaled
        // time to play at all.
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
    }

    private void OnEnable()
    {
        GameManager.Instance.soundManager.Play(audioClip);
        SetLevelText();
        StarAnimation();

        uIPanel_Menu.SetTimeScale(0.0f);
    }

    private void OnDisable()
    {
        uIPanel_Menu.SetTimeScale(1.0f);
    }

    public override void OnDestroy()
    {
        uIPanel_Menu.SetTimeScale(1.0f);
    }

    /// <summary>
    /// 触发star动画
    /// </summary>
    private void StarAnimation()
    {
        foreach (var item in starImages)
        {
            item.transform.GetChild(0).gameObject.SetActive(false);
        }

        StartCoroutine(StarAnimator());
    }

    public void SetLevelText()
    {
        int level = uIPanel_Menu.levelBase.level;
        // Same 第 N 关 format as the menu label, read from the menu's current level.
        levelText.text = $"第 {level} 关";
    }

    IEnumerator StarAnimator()
    {
        int starIndex = 0;
        yield return new WaitForSecondsRealtime(0.5f);
        while (starIndex < starImages.Length)
        {
            yield return new WaitForSecondsRealtime(0.5f);
            GameObject star = starImages[starIndex++].transform.GetChild(0).gameObject;
            star.SetActive(true);
            star.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
            GameManager.Instance.soundManager.Play(starAudioClip);
        }
    }
}
