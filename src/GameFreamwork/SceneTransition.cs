/*
 * Base for load transitions: Enter clears isFinished and Exit or Finish set it, and SceneLoader
 * waits on that flag after both Enter and Exit.
 */
namespace GameFreamwork {
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;

	public abstract class SceneTransition : MonoBehaviour {

		public bool isFinished { get; private set; }

		public virtual void Enter() {
			isFinished = false;
		}

		public virtual void Exit() {
			isFinished = true;
		}

		public virtual void Execute(float rate ) {
			print("loading " + rate);
		}

		public void Finish() {
			isFinished = true;
		}

	}
}
