/*
 * Trigger volume that reports each Food once per stay: entering adds it to the list and fires
 * triggerEnter only if it was not already listed, and leaving removes it so a later re-entry fires
 * again.
 */
namespace Demo.HoleCore {
	using System.Collections.Generic;
	using UnityEngine;

	public class FoodTrigger : MonoBehaviour {
		public List<Food> foodTriggeredList = new List<Food>();
		public System.Action<Food> triggerEnter;

		private void OnTriggerEnter(Collider other) {
			
			Food food = other.GetComponent<Food>();
			if (!food) {
				return;
			}
			
			if (IsTriggered(food)) {

				triggerEnter?.Invoke(food);
			}
		}

		private void OnTriggerExit(Collider other) {
			Food food = other.GetComponent<Food>();
			if (!food) {
				return;
			}
			foodTriggeredList.Remove(food);
		}

		private bool IsTriggered(Food food) {
			if (!foodTriggeredList.Contains(food)) {
				foodTriggeredList.Add(food);
				return true;
			}
			return false;
		}
	}
}
