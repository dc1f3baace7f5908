/*
 * Extension that destroys a GameObject through Object.Destroy, which Unity carries out at the end
 * of the current frame.
 */
using UnityEngine;

namespace Entitas.Unity.VisualDebugging {

    public static class GameObjectDestroyExtension {
        
        public static void DestroyGameObject(this GameObject gameObject) {
            Object.Destroy(gameObject);
        }
    }
}
