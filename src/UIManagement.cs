/*
 * Loads the menu module when the scene awakes and initialises it in Start, once Awake has run on
 * the scene's objects.
 */
using GameFreamwork.UISystem;
using UnityEngine;

public class UIManagement : MonoBehaviour
{

    private UIPanel_Menu uIPanel_Menu;

    private void Awake()
    {
        uIPanel_Menu = UIManager.Instance.LoadModule<UIPanel_Menu>(UIPanel_Menu.path);
    }

    private void Start()
    {
        uIPanel_Menu.Init();
    }
}
