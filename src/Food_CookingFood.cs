/*
 * A cooked Food that launches itself upward with a sound as soon as it starts. It tumbles randomly
 * every frame until it enters a trigger tagged Floor.
 */
using UnityEngine;
using GameFreamwork;
using Demo.HoleCore;

public class Food_CookingFood : Food
{
    public float expForce = 5000;//爆炸力
    public AudioClip expAudio;
    public Vector2 offset;
    public Vector2 rotateValue;

    bool isToGround;
    private void Start()
    {
        Explode();
    }

    void Update()
    {
        // isToGround is never reset, so spinning stops for good after the first floor contact.
        if (!isToGround)
        {
            transform.Rotate(new Vector3(Random.Range(rotateValue.x, rotateValue.y), Random.Range(rotateValue.x, rotateValue.y), Random.Range(rotateValue.x, rotateValue.y)));
        }
    }

    public void Explode()
    {
        // The + 1 raises the upper end of the sideways range by one unit, for example offset (-2,
        // 2) draws from -2 to 3.
        rig.AddForce(new Vector3(Random.Range(offset.x, offset.y + 1), expForce, Random.Range(offset.x, offset.y + 1)));
        GameManager.Instance.soundManager.Play(expAudio);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Floor")
        {
            isToGround = true;
        }
    }
}
