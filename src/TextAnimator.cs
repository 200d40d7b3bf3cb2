/*
 * Animates a UI label being eaten by the hole. After a real-time delay it repeatedly narrows the
 * label's width, nudges it toward the hole and punch-scales the hole. Once the width is used up,
 * the hole shrinks to nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TextAnimator : MonoBehaviour
{
    public GameObject hole;
    private RectTransform rectTransform;

    /// <summary>
    /// 延时
    /// </summary>
    public float delayTime = 5.0f;

    [Header("文字动画")]
    public float moveSpeed = 1.0f;

    public float eatSpeed = 5.0f;

    [Header("黑洞")]
    public float addScale = 0.1f;

    private float x;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    private void Start()
    {
        // Starting width is taken from the RectTransform cached in Awake.
        x = rectTransform.sizeDelta.x;
        StartCoroutine(IEateAnimator(delayTime, addScale));
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    IEnumerator IEateAnimator(float delayTime, float addScale)
    {
        yield return new WaitForSecondsRealtime(delayTime);
        // Each pass costs one frame plus one real second, so a 100-wide label with eatSpeed 5
        // takes 20 passes, roughly 20 seconds.
        while (x > 0)
        {
            x -= eatSpeed;
            rectTransform.sizeDelta = new Vector2(x, rectTransform.sizeDelta.y);
            transform.Translate((hole.transform.position - transform.position) * moveSpeed * Time.deltaTime);
            yield return null;
            yield return new WaitForSecondsRealtime(1);
            hole.transform.DOPunchScale(new Vector3(addScale, addScale), 0.2f, 10);
        }

        if (x <= 0)
        {
            hole.transform.DOScale(Vector3.zero, 0.5f);
        }
    }
}
