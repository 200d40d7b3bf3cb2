/*
 * Focusable UI module: Open focuses it through UIManager and shows it, and Close unfocuses and
 * hides it. Pausing or resuming toggles interactivity via a CanvasGroup added on first use.
 */
namespace GameFreamwork.UISystem {
	using UnityEngine;
	using UnityEngine.UI;

	public abstract class UIPanel : UIModule {

		public UIPanel previousPanel;

		public bool isPausing { get; private set; }

		public override void Awake() {
			base.Awake();
		}
		
		public virtual void Open() {
			UIManager.Instance.FocusPanel(this);
			gameObject.SetActive(true);
		}


		public virtual void Close() {
			UIManager.Instance.UnfocusPanel(this);
			gameObject.SetActive(false);
		}

		public virtual void OnPause() {
			isPausing = true;
			GetOrAddComponent<CanvasGroup>().interactable = false;
		}

		public virtual void OnResume() {
			isPausing = false;
			GetOrAddComponent<CanvasGroup>().interactable = true;
		}
	}
}
