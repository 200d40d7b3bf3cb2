/*
 * One level button in the level panel. It shows its level number, and on click it moves the
 * highlight sprite from the previously selected element to itself, loads its level by number, and
 * closes the panel and the panel before it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameFreamwork;

public class LevelElement : MonoBehaviour
{
    public int level=1;
    public Image image;
    public Sprite unlockSprite;
    public Sprite selectSprite;

    public bool IsLock { get; set; }

    Button selectBtn;
    Text levelText;
    UIPanel_Level levelPanel;
    private void Awake()
    {
        IsLock =false;
        selectBtn = GetComponentInChildren<Button>();
        levelText = GetComponentInChildren<Text>();
        // Looks up the owning panel, which holds the selected element shared by all the buttons.
        levelPanel = GetComponentInParent<UIPanel_Level>();
    }

    void Start()
    {
        selectBtn.onClick.AddListener(SelectScene);
        levelText.text = level.ToString();
    }

    public void Unlock()
    {
        image.sprite = unlockSprite;
        IsLock = false;
    }

    public void SelectScene()
    {
        if (levelPanel.LevelElement)
        {
            // Gives the previously selected button this button's current sprite before this button
            // takes the selection.
            levelPanel.LevelElement.image.sprite = image.sprite;
        }
        levelPanel.LevelElement = this;
        levelPanel.LevelElement.image.sprite = selectSprite;
        LevelDeubg.Instance.SelectScene(level);
        levelPanel.previousPanel.Close();
        levelPanel.Close();
    }
}
