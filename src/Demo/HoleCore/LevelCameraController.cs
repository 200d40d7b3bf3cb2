/*
 * Moves a camera after a target at an offset captured at Start, easing position and rotation
 * toward it in FixedUpdate and clamping the position to a box. SwitchView sets a new offset and
 * rotation and animates to them with curves over a duration, pausing the follow through
 * isSWitching while Update keeps toPos current. Shake jitters the x and y position with strength
 * that fades out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.HoleCore
{
    public class LevelCameraController : MonoBehaviour
    {
        public Transform target;
        public float smooth = 2f;
        public Vector3 limitMin;
        public Vector3 limitMax;
        public AnimationCurve switchPosCurve;
        public AnimationCurve switchRotCurve;

        private Vector3 posOffset;
        private Quaternion rotation;
        private bool isSWitching;
        private Vector3 toPos;

        // Start is called before the first frame update
        void Start()
        {
            posOffset = GetOffset();
        }

        // Update is called once per frame
        void Update()
        {
            if (target == null) return;

            // Recomputed every frame so a view switch aims at where the target is now.
            toPos = target.position + posOffset;

        }

        void FixedUpdate()
        {
            if (target == null || isSWitching) return;


            // The lerp factor is a fraction of the remaining distance per step, e.g. smooth 2 with
            // a 0.02 step closes 4 percent of the gap.
            Vector3 pos = Vector3.Lerp(transform.position, target.position + posOffset, Time.deltaTime * smooth);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * smooth);

            // Clamping comes after smoothing, so the camera stays inside the limits even when the
            // target leaves them.
            transform.position = new Vector3(Mathf.Clamp(pos.x, limitMin.x, limitMax.x), Mathf.Clamp(pos.y, limitMin.y, limitMax.y), Mathf.Clamp(pos.z, limitMin.z, limitMax.z));
        }

        public Vector3 GetOffset()
        {
            return transform.position - target.position;
        }

        public void SwitchView(Vector3 posOffset, Vector3 rotation, float duration)
        {
            this.posOffset = posOffset;
            this.rotation = Quaternion.Euler(rotation);
            StartCoroutine(ISwitchView(duration));
        }

        private IEnumerator ISwitchView(float duration)
        {
            isSWitching = true;
            Vector3 fromPos = transform.position;
            Quaternion fromRot = transform.rotation;
            float t = 0;
            // The switch is not clamped and ends by snapping exactly to toPos and the new rotation
            // before following resumes.
            while ((t += Time.deltaTime) <= duration)
            {
                transform.position = Vector3.Lerp(fromPos, toPos, switchPosCurve.Evaluate(t / duration));
                transform.rotation = Quaternion.Lerp(fromRot, rotation, switchRotCurve.Evaluate(t / duration));
                yield return null;
            }
            transform.position = toPos;
            transform.rotation = rotation;
            isSWitching = false;
        }

        public void SetLimit(Vector3 limitMin, Vector3 limitMax)
        {
            this.limitMin = limitMin;
            this.limitMax = limitMax;
        }

        public void Shake(float duration, float distance, float strength)
        {
            StartCoroutine(IShake(duration, distance, strength));
        }

        private IEnumerator IShake(float duration, float distance, float strength)
        {
            Vector3 startPos = transform.position;
            float t = duration;
            while ((t -= Time.deltaTime) > 0)
            {
                // The lerp factor falls from strength to 0 as t counts down, with a new random
                // point each frame, so the shake fades out.
                SetPosition(Vector3.Lerp(startPos, startPos + Random.insideUnitSphere * distance, t / duration * strength));
                yield return null;
            }
        }

        /// <summary>
        /// Only x and y are taken from the argument; z keeps the camera's current value.
        /// </summary>
        private void SetPosition(Vector2 pos)
        {
            transform.position = new Vector3(pos.x, pos.y, transform.position.z);
        }
    }
}
