/*
 * Turns a copy of a source mesh into a surface with a movable, resizable hole: vertices near the
 * mesh origin form a ring whose offsets are set to the hole radius and which follows a
 * physics-driven hole center. InitMeshData picks those vertices and sizes their offsets.
 * UpdateVertices, run every FixedUpdate, moves them and pushes the mesh to both the filter and the
 * collider. Food triggers report to LevelManager, and eaten food with a nonzero value grows the
 * target radius through an animating coroutine that rebuilds the mesh data when it ends. The
 * MeshFilter and MeshCollider on the same object, plus the source mesh and holeCenter, must exist
 * before InitMeshData runs.
 */
using Demo.Levels;
using Demo.Manager;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.HoleCore
{
    public class HoleController : MonoBehaviour
    {
        [Header("Source")]
        public MeshFilter sourceMeshFilter;

        /// <summary>
        /// Shown in the inspector only; InitMeshData rewrites it with the number of vertices it
        /// selected.
        /// </summary>
        [SerializeField, Unity.Collections.ReadOnly]
        private int holeVertexCount;

        public AnimationCurve holePunchCurve;
        public AnimationCurve holeHideCurve;
        public FoodTrigger foodTouchTrigger;
        public FoodTrigger foodEatTrigger;
        public Transform holeCenter;
        public Transform holeDeep;
        public Transform holeSkinTsf;
        public Transform effectPoint;
        public Rigidbody holeRig;

        /// <summary>
        /// Distance in the mesh's local space from its origin below which a vertex becomes part of
        /// the hole ring.
        /// </summary>
        public float holeDetectRadius = 0.255f;

        private List<HoleVertex> holeVertexList = new List<HoleVertex>();
        public float holeRadius = 0.1f;
        /// <summary>
        /// Target radius that SetHoleRadius accumulates, while holeRadius is the current, possibly
        /// mid-animation value.
        /// </summary>
        private float toHoleRadius;

        public float moveSpeed = 1;
        public float punchDuration = 0.3f;
        public float hideDuration = 0.5f;
        private MeshFilter meshFilter;
        private MeshCollider meshCollider;
        private Mesh mesh;

        /// <summary>
        /// One ring vertex: its index into mesh.vertices, its last written position and its offset
        /// from the hole center.
        /// </summary>
        [Serializable]
        public class HoleVertex
        {
            public HoleVertex(int index, Vector3 position, Vector3 offset)
            {
                this.index = index;
                this.position = position;
                this.offset = offset;
            }
            public int index;
            public Vector3 position;
            public Vector3 offset;
            public Vector3 UpdatePosition(Vector3 position)
            {
                return this.position = position + offset;
            }
            public void SetRadius(float radius)
            {
                // Normalizing keeps only the direction from the origin, so a vertex at (0.2, 0, 0)
                // with radius 0.1 gets offset (0.1, 0, 0); its original y is then put back so the
                // rim keeps its height.
                offset = offset.normalized * radius;
                offset.y = position.y;
            }
            /// <summary>
            /// Divides out the object's x and z scale so the ring has the requested radius in world
            /// units, e.g. offset x 0.1 with scale x 2 becomes 0.05.
            /// </summary>
            public void AjustScale(Vector3 scale)
            {
                offset.x /= scale.x;
                offset.z /= scale.z;
            }
        }

        private Coroutine setHoleRadiusCoro;

        /// <summary>
        /// Runs in the editor when inspector values change, so edits to the radius or detection
        /// range rebuild the preview mesh.
        /// </summary>
        private void OnValidate()
        {
            InitMeshData();
        }

        private void Start()
        {
            toHoleRadius = holeRadius;
            foodTouchTrigger.triggerEnter += OnFoodTouch;
            foodEatTrigger.triggerEnter += OnFoodEat;
            holeRig.position = holeCenter.position;
            InitMeshData();


        }

        private void FixedUpdate()
        {
            // The rigidbody is what MoveHole drives; the center and the skin are copied from it so
            // the mesh ring follows the physics body.
            holeCenter.transform.localPosition = holeRig.transform.localPosition;
            holeSkinTsf.transform.position = holeCenter.transform.position;

            UpdateVertices();

        }

        public void InitMeshData()
        {
            holeVertexList.Clear();
            // Each rebuild clones the source mesh again so ring vertices start from their original
            // positions, and destroys the previous clone so clones do not pile up.
            if (mesh) DestroyImmediate(mesh);
            mesh = Instantiate(sourceMeshFilter.sharedMesh);
            Vector3[] vertices = mesh.vertices;
            for (int i = 0; i < vertices.Length; i++)
            {
                Vector3 v = vertices[i];
                if (Vector3.Distance(v, Vector3.zero) < holeDetectRadius)
                {
                    HoleVertex holeVertex = new HoleVertex(i, v, v - Vector3.zero);
                    holeVertexList.Add(holeVertex);
                }
            }

            holeVertexCount = holeVertexList.Count;

            meshFilter = GetComponent<MeshFilter>();
            meshCollider = GetComponent<MeshCollider>();

            foreach (HoleVertex hv in holeVertexList)
            {
                hv.SetRadius(holeRadius);
                hv.AjustScale(transform.localScale);
            }
            UpdateVertices();
        }

        private void UpdateVertices()
        {
            // mesh.vertices hands back an array, so the edited array must be assigned back for the
            // change to take effect.
            Vector3[] vertices = mesh.vertices;

            foreach (HoleVertex hv in holeVertexList)
            {
                vertices[hv.index] = hv.UpdatePosition(holeCenter.transform.localPosition);
            }
            mesh.vertices = vertices;
            meshFilter.mesh = mesh;

            // Gives the center and rigidbody a world size of holeRadius; with holeRadius 0.2 and
            // localScale (2, 1, 2) the local scale is (0.1, 0.2, 0.1). During a radius animation
            // only this scale follows holeRadius, while the ring offsets change at the next
            // InitMeshData.
            var scale = new Vector3(holeRadius / transform.localScale.x, holeRadius / transform.localScale.y, holeRadius / transform.localScale.z);
            holeCenter.transform.localScale = scale;
            holeRig.transform.localScale = scale;

            // Reassigning the collider's mesh makes it pick up the moved vertices.
            meshCollider.sharedMesh = mesh;
        }

        public void MoveHole(Vector3 dir)
        {
            holeRig.velocity = dir * moveSpeed;

        }

        public void SetHolePosition(Vector2 pos)
        {
            // The Vector2 widens to a Vector3 with z set to 0.
            holeRig.position = pos;
        }

        /// <summary>
        /// The argument is a change, not a final value: holeRadius first jumps to the previous
        /// target, then the target moves by the argument and is kept at 0 or more. Example: target
        /// 0.1, argument 0.05 gives holeRadius 0.1 and target 0.15.
        /// </summary>
        public void SetHoleRadius(float radius)
        {
            holeRadius = toHoleRadius;
            toHoleRadius += radius;
            if (toHoleRadius < 0)
            {
                toHoleRadius = 0;
            }
            if (setHoleRadiusCoro != null)
            {
                StopCoroutine(setHoleRadiusCoro);
            }
            setHoleRadiusCoro = StartCoroutine(ISetHoleRadius(toHoleRadius));
        }

        private IEnumerator ISetHoleRadius(float toRadius)
        {
            float time = 0;
            float fromRadius = holeRadius;
            while ((time += Time.deltaTime) <= punchDuration)
            {
                float t = time / punchDuration;
                // The curve multiplies the interpolated radius, so the radius can dip or overshoot
                // during the punch depending on its shape.
                holeRadius = Mathf.Lerp(fromRadius, toRadius, t) * holePunchCurve.Evaluate(t);
                yield return null;
            }

            // After the animation the radius is set to the target, the ring is rebuilt at that
            // size, and LevelManager is told 0.1 seconds later.
            holeRadius = toHoleRadius;
            InitMeshData();
            yield return new WaitForSeconds(0.1f);
            OnHoleRadiusChanged();
        }

        public void AddHoleRadius(float value)
        {
            SetHoleRadius(value);
        }

        public void HideHole()
        {
            StartCoroutine(IHideHole());
        }

        /// <summary>
        /// By default the skin goes under holeSkinTsf, which FixedUpdate keeps on the hole center.
        /// </summary>
        public GameObject SetHoleSkin(GameObject obj, Transform parTransform = null)
        {
            if (parTransform == null) parTransform = holeSkinTsf;
            return GameObject.Instantiate(obj, parTransform);
        }

        private IEnumerator IHideHole()
        {
            float time = 0;
            float fromRadius = holeRadius;
            // Unsubscribing stops further eating while the hole closes; unscaled time lets the
            // shrink run even when the time scale is 0, and the loop keeps going past hideDuration
            // while the radius is above 0.
            foodEatTrigger.triggerEnter -= OnFoodEat;
            while ((time += Time.unscaledDeltaTime) <= hideDuration || holeRadius > 0)
            {
                var t = time / hideDuration;
                holeRadius = Mathf.Lerp(fromRadius, 0, t) * holePunchCurve.Evaluate(t);
                yield return null;
                
            }
            InitMeshData();
            
        }

        public void OnFoodTouch(Food food)
        {
            LevelManager.Instance.OnFoodTouch(food);
        }

        public void OnFoodEat(Food food)
        {
            LevelManager.Instance.OnFoodEat(food);

            // Food with value 0 is still reported, played and destroyed but leaves radius and
            // speed unchanged.
            if (food.value != 0)
            {
                AddHoleRadius(food.value);
                SetMoveSpeed(food);
            }

            food.PlaySound();
            food.IniEffect();
            food.DestroyMe(1f);

            if (SaveManager.vibrateEnable) Vibration.Vibrate(30);
        }

        public void OnHoleRadiusChanged()
        {
            LevelManager.Instance.OnHoleRadiusChanged(this);
        }

        public void SetMoveSpeed(Food food)
        {
            // A food value of 0.02 raises the speed by 0.07.
            moveSpeed += food.value * 3.5f;
        }

    }
}
