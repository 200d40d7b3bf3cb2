/*
 * Modal tip panel on layer 35 that pauses the game while it is shown. OnEnable sets timeScale to
 * 0, locks the close button and starts a fade-in. The button unlocks once the panel is fully
 * opaque. Closing restores timeScale to 1.
 */
using DG.Tweening;
using GameFreamwork;
using GameFreamwork.UISystem;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_Tips : UIPanel
{
    public DOTweenAnimation tweenAnimation;
    public Animator animator;
    public Button closeBtn;
    private CanvasGroup canvasGroup;
    public override int layer
    {
        get { return 35; }
    }
    public override bool dontDestroyOnUnload
    {
        get { return false; }
    }
    public override void Awake()
    {
        base.Awake();
        canvasGroup= this.GetOrAddComponent<CanvasGroup>();
        closeBtn.onClick.AddListener(ColseTips);
        if (animator == null) { animator = transform.GetComponentInChildren<Animator>(); }
        // Unscaled time keeps the Animator running while timeScale is 0.
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
    }
    private void OnEnable()
    {
        Time.timeScale = 0;
        // The button stays locked until IEAppear finishes, so the tip cannot be closed
        // mid-animation.
        closeBtn.enabled = false;
        // Stopping old coroutines first means re-enabling the panel restarts the fade cleanly.
        StopAllCoroutines();
        StartCoroutine(IEAppear());
    }
    private void OnDisable()
    {
        StopAllCoroutines();
    }
    //关闭弹窗
    private void ColseTips()
    {
        Close();
        // Time resumes only after Close, so the game never runs while the panel is still open.
        Time.timeScale = 1;
    }
    /// <summary>
    /// Resets the position and restarts the tween. Alpha then rises from 0.2 by 0.03 per frame,
    /// taking about 27 frames, and yield return null still advances while paused.
    /// </summary>
    IEnumerator IEAppear()
    {
        transform.localPosition = new Vector3(0, 100, 0);
        tweenAnimation.DORestart(); 
        canvasGroup.alpha = 0.2f;
        while (canvasGroup.alpha < 1)
        {
            canvasGroup.alpha += 0.03f;
            yield return null;
        }
        closeBtn.enabled = true;
    }
}
