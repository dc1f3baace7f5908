/*
 * Extension that destroys a GameObject through Object.Destroy in play mode, which Unity carries out
 * at the end of the current frame, and through Object.DestroyImmediate outside play mode.
 */
using UnityEngine;

namespace Entitas.Unity.VisualDebugging {

    public static class GameObjectDestroyExtension {
        
        public static void DestroyGameObject(this GameObject gameObject) {
            if (Application.isPlaying) {
                Object.Destroy(gameObject);
            } else {
                Object.DestroyImmediate(gameObject);
            }
        }
    }
}
