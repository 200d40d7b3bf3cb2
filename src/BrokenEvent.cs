/*
 * Reacts when this object's trigger touches something tagged Floor: it fires the inspector event
 * and marks itself broken, after which every public helper below returns without acting.
 */
using UnityEngine;
using UnityEngine.Events;

public class BrokenEvent : MonoBehaviour
{
    public UnityEvent unityEvent;

    /// <summary>
    /// 是否破碎
    /// </summary>
    private bool isBroke;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Floor")
        {
            // The event runs before isBroke is set, so helpers wired to this same event still do
            // their work on the first floor hit.
            unityEvent?.Invoke();
            isBroke = true;
        }
    }

    public void EnableTween()
    {
        if (isBroke)
        {
            return;
        }
        // Plays the first DOTweenAnimation found on this object or its children.
        GetComponentInChildren<DG.Tweening.DOTweenAnimation>().DOPlay();
    }

    public void SetActiveFalse(GameObject obj)
    {
        if (isBroke)
        {
            return;
        }
        obj.SetActive(false);
    }

    public void PlaySound(AudioClip audioClip)
    {
        if (isBroke)
        {
            return;
        }
        GameFreamwork.GameManager.Instance.soundManager.Play(audioClip);
    }

    public void InitAnts(Level_3_YeWai level_3_YeWai)
    {
        if (isBroke)
        {
            return;
        }

        level_3_YeWai.HaveMeat = true;
        level_3_YeWai.CreateAnts();
    }
}
