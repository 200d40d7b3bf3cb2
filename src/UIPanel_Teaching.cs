/*
 * Tutorial panel on layer 30 whose start button hides its own parent, starts the current level and
 * puts the menu into its started state.
 */
using GameFreamwork.UISystem;
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_Teaching : UIPanel
{
    public Button startBtn;

    private UIPanel_Menu menu;

    public override int layer => 30;

    public override bool dontDestroyOnUnload => false;

    private void Start()
    {

        startBtn.onClick.AddListener(StartBtn);

        menu = FindObjectOfType<UIPanel_Menu>();
    }

    private void StartBtn()
    {
        startBtn.transform.parent.gameObject.SetActive(false);
        Demo.Levels.LevelManager.Instance.curLevel.StartGame();
        menu.StartGame();
    }
}
