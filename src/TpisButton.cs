/*
 * Opens the tips panel at the given resource path and pauses game time.
 */
using GameFreamwork.UISystem;
using UnityEngine;

public class TpisButton : MonoBehaviour
{
    public void OpenTips(string path)
    {
        UIManager.Instance.LoadModule<UIPanel_Tips>(path).Open();
        Time.timeScale = 0.0f;
    }
}
