/*
 * In-game menu kept across scene unloads. The start button or any drag starts the current level
 * from LevelManager and plays the start animation. The reload and return buttons reload the scene
 * or open the pause panel, and Init resets the menu for a new level.
 */
using Demo.Levels;
using Demo.Manager;
using GameFreamwork.UISystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIPanel_Menu : UIModule, IDragHandler
{
    public static string path = "UI/Panel_Menu";
    public Button startBtn;
    public Button reloadBtn;
    public Button nextSceneBtn;
    public Button returnBtn;

    /// <summary>
    /// 第几关
    /// </summary>
    private Text levelTxt;
	private Image startImage;

    private Animator menu_Animator;

    public override int layer => 10;

    public override bool dontDestroyOnUnload => true;

    public LevelBase levelBase { get => LevelManager.Instance.curLevel; }

    public override void Awake()
    {
        base.Awake();
        levelTxt = nextSceneBtn.GetComponentInChildren<Text>();
  		startImage = startBtn.GetComponent<Image>();
        menu_Animator = GetComponentInChildren<Animator>();
    }

    private void Start()
    {
        // Both listeners run in order on one click: the level starts first, then the menu hides
        // the start button and sets BoolStart.
        startBtn.onClick.AddListener(() => levelBase.StartGame());
        startBtn.onClick.AddListener(StartGame);

        reloadBtn.onClick.AddListener(() => LevelDeubg.Instance.ReloadScene());

        returnBtn.onClick.AddListener(() => UIManager.Instance.LoadModule<UIPanel_Pause>(UIPanel_Pause.path).Open());
    }

    public void StartGame()
    {
        startImage.enabled = false;
        startBtn.enabled = false;
        menu_Animator.SetBool("BoolStart", true);
    }

    public void Init()
    {
        menu_Animator.Play("Menu_01", 0, 0.0f);
        menu_Animator.SetBool("BoolStart", false);
        startImage.enabled = true;
        startBtn.enabled = true;
        // The label shows the current level number, so level 3 reads 第 3 关.
		levelTxt.text = "第 " + levelBase.level + " 关";
    }

    public void SetTimeScale(float value)
    {
        Time.timeScale = value;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // BoolStart doubles as the started flag, so a drag starts the game only once until Init
        // clears it.
        if (menu_Animator.GetBool("BoolStart") == false)
        {
            StartGame();
            levelBase.StartGame();
        }
    }
}
