/*
 * Reparents a transform and resets its local position, rotation and scale to identity.
 */
using UnityEngine;

namespace SolitaireGame {
    public static class CommonTools {
		public static void SetParent(Transform child, Transform parent) {
			child.SetParent(parent);
			child.localPosition = Vector3.zero;
			child.localScale = Vector3.one;
			child.localRotation = Quaternion.identity;
		}
	}
}
