/*
 * Panel on layer 10 whose fire button calls Fire on the Skin_Gun found in the scene at Start; it
 * is not kept when the scene unloads.
 */
using Demo.HoleCore;
using GameFreamwork.UISystem;
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_Fire : UIPanel
{
    public static string path = "UI/Panel_Fire";

    public Button fireBtn;

    public override int layer => 10;

    public override bool dontDestroyOnUnload => false;

    private Skin_Gun gun;

    private void Start()
    {
        gun = FindObjectOfType<Skin_Gun>();

        fireBtn.onClick.AddListener(Fire);
    }

    private void Fire()
    {
        gun.Fire();
    }
}
