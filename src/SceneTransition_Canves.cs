/*
 * Scene transition that fades an Image from one colour to another after the base Enter.
 */
using GameFreamwork;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SceneTransition_Canves : SceneTransition
{
    public Image fadeImage;
    public Color fromeColor;
    public Color toColor;
    public override void Enter()
    {
        base.Enter();   
        StopAllCoroutines();
        StartCoroutine(IEFadeAnimator());
    }

    /// <summary>
    /// Calls Exit at once, then fades alongside it. t grows by half the unscaled delta each frame,
    /// so the fade takes about two seconds and ignores timeScale. The loop ends once Lerp clamps t
    /// at 1 and the colour equals toColor.
    /// </summary>
    IEnumerator IEFadeAnimator()
    {
        fadeImage.color = fromeColor;
        Exit();
        float t = 0;
        while (fadeImage.color != toColor)
        {
            t += Time.unscaledDeltaTime*0.5f;
            fadeImage.color = Color.Lerp(fromeColor,toColor,t);
            yield return null;
        }
    }
}
