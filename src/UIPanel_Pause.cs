/*
 * Pause panel kept across unloads: opening it restarts its tween and sets the time scale to zero,
 * and disabling it restores the scale to one. Its buttons close it, toggle music, sound and
 * vibration through the game managers, open level select or return to the start scene. Init,
 * called from Start, matches each toggle's selection image to the flags stored in SaveManager.
 */
using Demo.Levels;
using Demo.Manager;
using GameFreamwork;
using GameFreamwork.UISystem;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIPanel_Pause : UIPanel
{
    public static string path = "UI/Panel_Pause";

    public Button closeBtn;
    public Button musicBtn;
    public Button soundBtn;
    public Button vibrateBtn;
    public Button selectLevelBtn;
    public Button continueBtn;
    public Button menuBtn;

    private LevelDeubg levelDeubg;

    private DOTweenAnimation tweenAnimation;

    public override int layer => 11;

    public override bool dontDestroyOnUnload => true;

    public override void Awake()
    {
        base.Awake();
        levelDeubg = FindObjectOfType<LevelDeubg>();
        tweenAnimation = GetComponentInChildren<DOTweenAnimation>();
    }

    private void Start()
    {
        // Close and continue behave the same; time resumes through OnDisable once the panel is
        // disabled.
        closeBtn.onClick.AddListener(Close);

        continueBtn.onClick.AddListener(Close);

        musicBtn.onClick.AddListener(SetMusicEnable);

        soundBtn.onClick.AddListener(SetSoundEnable);

        vibrateBtn.onClick.AddListener(SetVibrateEnable);

        selectLevelBtn.onClick.AddListener(() => LevelManager.Instance.SetSeletctLevelView());

        menuBtn.onClick.AddListener(ReturnStartScene);

        Init();
    }

    private void OnEnable()
    {
        tweenAnimation.DORestart();
        // With timeScale at 0, anything driven by scaled game time stops until OnDisable sets it
        // back to 1.
        Time.timeScale = 0.0f;
    }

    private void OnDisable()
    {
        Time.timeScale = 1.0f;
    }

    private void Init()
    {
        // Each toggle's image mirrors its SaveManager flag: true shows it, false hides it.
        if (SaveManager.soundEnable)
        {
            soundBtn.GetComponent<UIButton>().SetSelectImageEnable(true);
        }
        else
        {
            soundBtn.GetComponent<UIButton>().SetSelectImageEnable(false);
        }

        if (SaveManager.musicEnabled)
        {
            musicBtn.GetComponent<UIButton>().SetSelectImageEnable(true);
        }
        else
        {
            musicBtn.GetComponent<UIButton>().SetSelectImageEnable(false);
        }

        if (SaveManager.vibrateEnable)
        {
            vibrateBtn.GetComponent<UIButton>().SetSelectImageEnable(true);
        }
        else
        {
            vibrateBtn.GetComponent<UIButton>().SetSelectImageEnable(false);
        }
    }

    private void ReturnStartScene()
    {
        GameManager.Instance.sceneLoader.LoadScene("UITransition_2", null, 0, LoadSceneMode.Single);
        // The UIManager's game object is destroyed right after the transition scene load is
        // requested.
        Destroy(UIManager.Instance.gameObject);
    }

    private void SetSoundEnable()
    {
        // Each toggle reads the stored flag and asks the manager for the opposite value, so a
        // second click flips back only if the manager has updated the SaveManager flag.
        if (SaveManager.soundEnable)
        {
            GameManager.Instance.soundManager.SetSoundEnabled(false);
            soundBtn.GetComponent<UIButton>().SetSelectImageEnable(false);
        }
        else
        {
            GameManager.Instance.soundManager.SetSoundEnabled(true);
            soundBtn.GetComponent<UIButton>().SetSelectImageEnable(true);
        }
    }

    private void SetMusicEnable()
    {
        if (SaveManager.musicEnabled)
        {
            GameManager.Instance.musicManager.SetMusciEnabled(false);
            musicBtn.GetComponent<UIButton>().SetSelectImageEnable(false);
        }
        else
        {
            GameManager.Instance.musicManager.SetMusciEnabled(true);
            musicBtn.GetComponent<UIButton>().SetSelectImageEnable(true);
        }
    }

    private void SetVibrateEnable()
    {
        if (SaveManager.vibrateEnable)
        {
            GameManager.Instance.vibrateManager.SetViberateEnable(false);
            vibrateBtn.GetComponent<UIButton>().SetSelectImageEnable(false);
        }
        else
        {
            GameManager.Instance.vibrateManager.SetViberateEnable(true);
            vibrateBtn.GetComponent<UIButton>().SetSelectImageEnable(true);
        }
    }
}
