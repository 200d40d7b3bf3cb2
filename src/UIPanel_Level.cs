/*
 * Level panel on layer 20 that survives scene unloads, carries a settable LevelElement and closes
 * itself from its return button.
 */
using Demo.Levels;
using GameFreamwork.UISystem;
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_Level : UIPanel
{
    public static string path = "UI/Panel_Level";

    public Button returnBtn;

    public override int layer => 20;

    public override bool dontDestroyOnUnload => true;

    public LevelElement LevelElement { get; set; }

    private void Start()
    {
        returnBtn.onClick.AddListener(Close);
    }
}
