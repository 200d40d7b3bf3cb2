/*
 * A falling UI ribbon. On wake it picks a random sprite and randomly jitters, flips and rotates
 * itself. Each frame it falls and spins in unscaled time, and restarts its tween once when it
 * drops below bottom. Reborn puts it back at its start position.
 */
using UnityEngine;
using UnityEngine.UI;
using GameFreamwork;
using DG.Tweening;

public class UI_KnifeShop_Ribbon : MonoBehaviour
{
    public float moveSpeed = 100;
    public float rotateSpeed = 3;
    public float bottom = -1000;
    public Sprite[] sprs;

    private float _moveSpeed;
    private float _rotateSpeed;
    private Image img;
    private bool isReborned;
    private Vector2 startPosition;


    private void Awake()
    {
        img = GetComponent<Image>();

        isReborned = true;

        // Moves it to its grandparent while keeping its world position, before the random offsets
        // are applied.
        transform.SetParent(transform.parent.parent);

        img.sprite = sprs[Random.Range(0, sprs.Length)];
        img.SetNativeSize();
        transform.localPosition = (Vector2)transform.localPosition + new Vector2(Random.Range(-50, 50), Random.Range(-50, 50));
        transform.localScale = new Vector2(transform.localScale.x * (Random.Range(0, 2) == 0 ? -1 : 1), transform.localScale.y);
        transform.Rotate(Vector3.forward, Random.Range(0, 360));

        // Gives each instance its own speed: the default 100 becomes 50 to 150 units per second.
        _moveSpeed = moveSpeed * Random.Range(0.5f, 1.5f);
        _rotateSpeed = rotateSpeed * (Random.Range(0, 2) == 0 ? -1 : 1);

        startPosition = transform.localPosition;
    }

    private void OnEnable()
    {
        Reborn();
    }

    void Update()
    {
        // Unscaled time keeps it falling even when the time scale is zero.
        transform.localPosition = (Vector2)transform.localPosition + Vector2.down * _moveSpeed * Time.unscaledDeltaTime;
        // Rotation is applied per frame, not per second, so spin speed follows the frame rate.
        transform.Rotate(Vector3.forward,_rotateSpeed);
        // isReborned limits the tween restart to once per fall until Reborn is called.
        if (isReborned && transform.localPosition.y < bottom)
        {
            isReborned = false;
            GetComponent<DOTweenAnimation>().DORestart();
        }

    }

    public void Reborn()
    {
        isReborned = true;
        transform.localPosition = startPosition;
        img.color = Color.white;
    }
}
