/*
 * Title panel on layer 1 that starts the looping title music. The start button triggers the camera
 * start, slides two images away and disables itself.
 */
using GameFreamwork;
using GameFreamwork.UISystem;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPanel_Title : UIPanel
{
    public AudioClip bgm;
    public CameraAnimator cameraAnimator;
    public Button startBtn;

    //开始游戏UI动画
    public GameObject image1;
    public GameObject image2;

    
    public override int layer
    {
        get { return 1; }
    }
    public override bool dontDestroyOnUnload
    {
        get { return false; }
    }
    private void Start()
    {
        // Plays from Start, so the music begins once the panel is active.
        GameManager.Instance.musicManager.PlayMusic(bgm,true);
        startBtn.onClick.AddListener(() =>
        {
            cameraAnimator.StartGame();
        });
        startBtn.onClick.AddListener(UIAnimator);
        // Listeners run in the order added, and disabling the button blocks repeated clicks from
        // starting the game again.
        startBtn.onClick.AddListener(() => { startBtn.enabled= false; });//禁用按钮
    }
    private void UIAnimator()
    {
         // Both moves set the world Y over one second, pushing image1 up and image2 down off
         // screen.
         image1.transform.DOMoveY(3000,1);
         image2.transform.DOMoveY(-1000, 1);
    }
}
