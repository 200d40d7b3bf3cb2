// Helpers that build scenes and prefabs in code, as the game's scene and prefab files would hold them.
// Art and audio are blank placeholders: sprites, materials and clips that hold nothing but a name.
using System;
using System.Reflection;
using Demo.HoleCore;
using Demo.Levels;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Build
    {
        /// <summary>
        /// Creates the object with the given component types and parents it without keeping its
        /// world position. The position is then set as a local position, so with no parent it is
        /// the world position.
        /// </summary>
        public static GameObject Obj(string name, Transform parent = null, Vector3 position = default, params Type[] components)
        {
            var go = new GameObject(name, components);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = position;
            return go;
        }

        /// <summary>
        /// Makes a new object for each call and adds T to it, rather than adding to an existing
        /// object.
        /// </summary>
        public static T Add<T>(string name, Transform parent = null, Vector3 position = default) where T : Component =>
            Obj(name, parent, position).AddComponent<T>();

        // Sets a serialized field that the class keeps private.
        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>
        /// Mono, 1000 samples a second, so the clip lasts `length` seconds: 0.2 gives 200 samples.
        /// The cast drops any fraction of a sample.
        /// </summary>
        public static AudioClip Clip(string name, float length = 1) => AudioClip.Create(name, (int)(length * 1000), 1, 1000, false);

        public static Material Mat(Color color) => new Material { color = color };

        /// <summary>
        /// Output equals input over 0..1, so a switch or easing that uses it moves at an even pace.
        /// </summary>
        public static AnimationCurve Linear() => AnimationCurve.Linear(0, 0, 1, 1);

        /// <summary>
        /// Returns the component it was given, so callers can keep chaining on it, for example
        /// setting a RectTransform's scale. Only the vector end value is set, so this suits move
        /// and scale tweens.
        /// </summary>
        public static T Tween<T>(T component, DOTweenAnimationType type, Vector3 end, float duration = 0.5f, bool autoPlay = false, bool isIndependentUpdate = false) where T : Component
        {
            var tween = component.gameObject.AddComponent<DOTweenAnimation>();
            tween.animationType = type;
            tween.endValueV3 = end;
            tween.duration = duration;
            tween.autoPlay = autoPlay;
            tween.isIndependentUpdate = isIndependentUpdate;
            return component;
        }

        // A food: a ball resting on the ground, with its body, collider, renderer and food class.
        public static T Food<T>(string name, Vector3 position, float value = 0.1f, float size = 0.4f, Transform parent = null) where T : Food
        {
            // The default SphereCollider radius of 0.5, scaled by size, gives a ball of radius
            // size/2. Raising the centre by that much rests the ball on y = 0; a size of 0.4 puts
            // its centre at y 0.2.
            var go = Obj(name, parent, position + Vector3.up * size / 2, typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer));
            go.transform.localScale = Vector3.one * size;
            // Two white materials in place of art.
            go.GetComponent<MeshRenderer>().materials = new[] { Mat(Color.white), Mat(Color.white) };
            var food = go.AddComponent<T>();
            food.value = value;
            return food;
        }

        // A food under the level that, like most, plays the eat sound and leaves smoke when eaten.
        public static T Dish<T>(Component level, string name, Vector3 position, float value = 0.1f, float size = 0.4f) where T : Food
        {
            // Parented under the level, so the foods move with the level object.
            var food = Food<T>(name, position, value, size, level.transform);
            food.audioClip = Clip("sound_吃");
            food.eatEffect = Effect("烟雾");
            return food;
        }

        /// <summary>
        /// The built object comes from Host.Asset, which receives the builder rather than an object
        /// built here.
        /// </summary>
        public static T Prefab<T>(Func<T> build) where T : UnityEngine.Object => Host.Asset(build);

        /// <summary>
        /// The pool type name is the effect's own name, and a child holds the particle system.
        /// </summary>
        public static Effect Effect(string name, float delay = 1) => Prefab(() =>
        {
            var effect = Add<Effect>(name);
            Obj("Particles", effect.transform, default, typeof(ParticleSystem));
            effect.destroyDelay = delay;
            effect.poolTypeName = name;
            return effect;
        });

        public static RectTransform Ui(string name, Transform parent, Vector3 position = default)
        {
            var go = Obj(name, parent, position);
            // The RectTransform is added after the object is made.
            return go.AddComponent<RectTransform>();
        }

        /// <summary>
        /// The Image is the button's graphic. UIButton is added unless uiButton is false, and
        /// Prefabs' Toggle relies on it being there.
        /// </summary>
        public static Button Button(string name, Transform parent, bool uiButton = true)
        {
            var go = Ui(name, parent).gameObject;
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            if (uiButton) go.AddComponent<UIButton>();
            return button;
        }

        public static Text Text(string name, Transform parent, string text = "")
        {
            var label = Ui(name, parent).gameObject.AddComponent<Text>();
            label.text = text;
            return label;
        }

        // The ground: a wide disc with a ring of vertices around its centre, where HoleController cuts the hole.
        public static Mesh GroundMesh(float radius = 30)
        {
            // An annulus of 24 segments. Vertices 0..23 form an inner ring of radius 0.2 and
            // 24..47 the outer rim. Each segment i has two triangles, (i, 24+i, 24+j) and (i,
            // 24+j, j). Because j wraps, segment 23 joins back to 0. There is no centre vertex, so
            // the middle stays open.
            const int n = 24;
            var vertices = new Vector3[n * 2];
            var triangles = new int[n * 6];
            for (int i = 0; i < n; i++)
            {
                float a = i * Mathf.PI * 2 / n;
                var dir = new Vector3(Mathf.Cos(a), 0, Mathf.Sin(a));
                vertices[i] = dir * 0.2f;
                vertices[n + i] = dir * radius;
                int j = (i + 1) % n;
                new[] { i, n + i, n + j, i, n + j, j }.CopyTo(triangles, i * 6);
            }
            return new Mesh { name = "Ground", vertices = vertices, triangles = triangles };
        }

        /// <summary>
        /// Returned so that a scene can hang objects on the hole, as Level_2_YeWai does with its
        /// collider.
        /// </summary>
        public class Scene
        {
            public HoleController hole;
        }

        // What every level scene holds: the managers, the camera, the ground with the hole, the steering and the level.
        public static Scene Level(Vector3 cameraPosition = default)
        {
            var scene = new Scene();
            Obj("Level Manager", null, default, typeof(LevelManager), typeof(LevelDeubg), typeof(UIManagement));

            var ground = Obj("Ground", null, default, typeof(MeshFilter), typeof(MeshCollider));
            // Tagged Floor so that triggers which test for the floor recognise the ground.
            ground.tag = "Floor";
            var mesh = GroundMesh();
            // The filter, the collider and the source filter below all share this one mesh.
            ground.GetComponent<MeshFilter>().sharedMesh = mesh;
            ground.GetComponent<MeshCollider>().sharedMesh = mesh;
            var hole = scene.hole = ground.AddComponent<HoleController>();
            hole.sourceMeshFilter = Add<MeshFilter>("Ground Source", ground.transform);
            hole.sourceMeshFilter.sharedMesh = mesh;
            // The hole's size goes from 1 up to 1.15 at the halfway point and back to 1.
            hole.holePunchCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 1.15f), new Keyframe(1, 1));
            hole.holeRadius = 0.5f;
            hole.moveSpeed = 3;
            hole.holeCenter = Obj("Hole Center", ground.transform).transform;
            // One unit below the hole centre; the magnet uses it as its eat point.
            hole.holeDeep = Obj("Hole Deep", hole.holeCenter, Vector3.down).transform;
            hole.holeRig = Add<Rigidbody>("Hole Rig", ground.transform);
            hole.holeRig.useGravity = false;
            // No gravity and a frozen Y, so the hole's body only slides across the ground plane.
            hole.holeRig.constraints = RigidbodyConstraints.FreezePositionY;
            // Left at the scene root, not under the ground.
            hole.holeSkinTsf = Obj("Hole Skin").transform;
            hole.effectPoint = Obj("Effect Point", hole.holeSkinTsf).transform;

            // One trigger of radius 1.2 serves as both the touch trigger and the magnet. As a
            // child of the hole's body, it follows the hole.
            var touch = Obj("Food Touch Trigger / Magnet", hole.holeRig.transform, default, typeof(SphereCollider), typeof(FoodTrigger), typeof(HoleMagnet));
            touch.GetComponent<SphereCollider>().isTrigger = true;
            touch.GetComponent<SphereCollider>().radius = 1.2f;
            hole.foodTouchTrigger = touch.GetComponent<FoodTrigger>();
            var magnet = touch.GetComponent<HoleMagnet>();
            magnet.centerPoint = hole.holeCenter;
            magnet.eatPoint = hole.holeDeep;

            // The centre is at -102 and the radius is 100, so the trigger's top is at y = -2. A
            // food counts as eaten once it has fallen two units below the ground.
            var eat = Obj("Food Eat Trigger", null, new Vector3(0, -102, 0), typeof(SphereCollider), typeof(FoodTrigger));
            eat.GetComponent<SphereCollider>().isTrigger = true;
            eat.GetComponent<SphereCollider>().radius = 100;
            hole.foodEatTrigger = eat.GetComponent<FoodTrigger>();

            // With no position given, the camera sits at (0, 6, -6). The 45° pitch aims it 6 down
            // over 6 forward, onto the origin. A caller cannot ask for the origin itself, since
            // that is the default.
            var camera = Obj("Main Camera", null, cameraPosition == default ? new Vector3(0, 6, -6) : cameraPosition, typeof(Camera));
            camera.tag = "MainCamera";
            camera.transform.rotation = Quaternion.Euler(45, 0, 0);
            var follow = camera.AddComponent<LevelCameraController>();
            follow.target = hole.holeCenter;
            // Limits of ±100 on every axis.
            follow.limitMin = Vector3.one * -100;
            follow.limitMax = Vector3.one * 100;
            follow.switchPosCurve = Linear();
            follow.switchRotCurve = Linear();

            var move = Add<MoveController>("Move Controller");
            // The joystick and its point are plain UI objects at the root.
            move.joystick = Ui("Joystick", null).gameObject;
            move.joystickPoint = Ui("Joystick Point", move.joystick.transform);
            // The curve is stored in a private field through reflection.
            Set(move, "ac", Linear());
            return scene;
        }
    }
}
