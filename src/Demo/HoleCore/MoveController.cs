/*
 * Turns a mouse or touch drag into a velocity for the hole and shows an on-screen joystick at the
 * drag start. Update tracks press and release; FixedUpdate smooths the screen drag vector, maps
 * screen y to world z, scales it by a curve of its length over maxDistance, turns it by the
 * camera's yaw and hands it to MoveHole. After release the direction eases back to zero.
 */
using DG.Tweening;
using UnityEngine;

namespace Demo.HoleCore
{
    public class MoveController : MonoBehaviour
    {
        public HoleController holeController;
        public float maxDistance = 2;
        public float smooth = 5;

        [Header("UI")]
        public GameObject joystick;
        public Transform joystickPoint;

        private bool isDrag;

        private Vector3 dragPosition;

        private Vector3 direction;

        [SerializeField] AnimationCurve ac;
        // Start is called before the first frame update
        void Start()
        {
            // Replaces any inspector value with the first HoleController found in the scene.
            holeController = FindObjectOfType<HoleController>();
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                isDrag = true;
                dragPosition = Input.mousePosition;
            }
            if (Input.GetMouseButtonUp(0))
            {
                isDrag = false;
            }

            if (Input.GetKeyDown(KeyCode.A))
            {
                // SetHoleRadius adds its argument to the target, so this key raises the target by
                // the current radius plus 0.1.
                holeController.SetHoleRadius(holeController.holeRadius + 0.1f);
            }
        }
        private void FixedUpdate()
        {
            var nextDragPosition = Input.mousePosition;
            if (isDrag)
            {
                direction = Vector3.Lerp(direction, nextDragPosition - dragPosition, smooth * Time.deltaTime);
                var y = direction.y;
                // Swaps y and z so an upward screen drag becomes forward movement on the ground
                // plane.
                direction.y = direction.z;
                direction.z = y;
                // Length is in pixels divided by maxDistance; Mathf.Lerp clamps the curve output
                // to 0 to 1, so the speed factor never exceeds 1.
                direction = direction.normalized * Mathf.Lerp(0, 1, ac.Evaluate(direction.magnitude / maxDistance));

                // Turning by the camera's yaw makes an upward drag move away from the camera
                // whatever way it faces.
                direction = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0) * direction;

                holeController.MoveHole(direction);

                var jsDir = nextDragPosition - dragPosition;
                joystick.SetActive(true);
                joystick.transform.position = dragPosition;
                // The knob follows the drag but stays within maxDistance pixels of the joystick
                // center.
                joystickPoint.transform.position = dragPosition + Vector3.ClampMagnitude(jsDir, maxDistance);

            }
            else
            {
                joystick.SetActive(false);
                direction = Vector3.Lerp(direction, Vector3.zero, smooth * Time.deltaTime);
                holeController.MoveHole(direction);


            }
        }
    }
}

public enum Gender
{
    UNKNOW,
    MALE,
    FEMALE
}

/// <summary>
/// The listed values skip from 6 to 11.
/// </summary>
public enum ProfileType
{
    ANONYMOUS = 0,
    REGISTERED = 1,
    SINA_WEIBO = 2,
    QQ = 3,
    QQ_WEIBO = 4,
    ND91 = 5,
    WEIXIN = 6,
    TYPE1 = 11,
    TYPE2 = 12,
    TYPE3 = 13,
    TYPE4 = 14,
    TYPE5 = 15,
    TYPE6 = 16,
    TYPE7 = 17,
    TYPE8 = 18,
    TYPE9 = 19,
    TYPE10 = 20
}

public enum FoodEnum
{
    Common,
    Fire,
    Windonw,
    Electric,
    Water,
}
