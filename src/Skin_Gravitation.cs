/*
 * While a Food object stays inside the trigger, this skin pulls it toward the hole on each physics
 * step. Once the object is close to the centre, it drives the object straight down instead.
 */
using Demo.HoleCore;
using Demo.Levels;
using UnityEngine;

public class Skin_Gravitation : MonoBehaviour
{
    [Tooltip("牵引力")]
    public float gravitationForce = 500;

    void OnTriggerStay(Collider other)
    {
        if (other.GetComponent<Demo.HoleCore.Food>() == null) return;
        if (other.GetComponent<Rigidbody>().mass > 15)
        {
            return;
        }

        // Height is ignored in this distance; at 0.3 or less a fixed downward force of 5 × 1800 =
        // 9000 replaces the pull.
        if (Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(other.transform.position.x, 0, other.transform.position.z)) <= 0.3f)
        {
            other.GetComponent<Rigidbody>().AddForce(new Vector3(0, -5, 0) * 1800);
        }
        else
        {
            // The offset is not normalised, so the pull grows with distance: 2 units away gives
            // 1000 with the default force of 500.
            other.GetComponent<Rigidbody>().AddForce((transform.position - other.transform.position) * gravitationForce);
        }
    }
}
