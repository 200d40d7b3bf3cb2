/*
 * Edible object swallowed by the hole: Awake caches the Rigidbody and applies the impacted flag.
 * Afterwards, callers toggle physics or gravity, play the eat sound, spawn a pooled effect at the
 * hole's effect point and destroy the object after a delay.
 */
namespace Demo.HoleCore {
	using GameFreamwork;
	using UnityEngine;
	using Levels;

	public class Food : MonoBehaviour {
		public float value;
		public bool impacted = true;
		public bool isDestroy = true;

		public Effect eatEffect;
		public AudioClip audioClip;

		public Rigidbody rig { get; set; }

		public virtual void Awake() {
			rig = GetComponent<Rigidbody>();
			SetImpacted(impacted);
		}

		/// <summary>
		/// 设置物理碰撞
		/// </summary>
		public void SetImpacted(bool value) {
			// Impacted means physics-driven: false makes the body kinematic, so collisions and
			// forces stop moving it.
			rig.isKinematic = !value;
		}

		/// <summary>
		/// 设置重力
		/// </summary>
		public void SetGravity(bool value) {
			rig.useGravity = value;
		}

		public void PlaySound() {
			if (audioClip) {
				GameManager.Instance.soundManager.Play(audioClip);
			}
		}
		
		public void IniEffect() {
			if (!eatEffect) {
				return;
			}

			var effect = ObjectPool.Create(eatEffect, eatEffect.poolTypeName, LevelManager.Instance.holeController.effectPoint.position, Quaternion.identity, LevelManager.Instance.holeController.effectPoint);

			effect.transform.localScale = Vector3.one;
		}

		public void DestroyMe(float value) {
			if (!isDestroy) {
				return;
			}
			Destroy(gameObject, value);
		}
	}
}
