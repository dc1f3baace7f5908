/*
 * View contract for an entity's game object: linked to an entity and pool, it exposes position and
 * scale, shows or hides with optional animation, and sets or resets named triggers.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public interface IViewController
    {
        GameObject gameObject { get; }
        Vector3 position { get; set; }

        /// <summary>
        /// Sets the scale.
        /// </summary>
        /// <value>The scale.</value>
        Vector3 scale { get; set; }

        void Link(Entity entity, Pool pool);

        void Show(bool animated);

        void Hide(bool animated);

        void Animate(string trigger);

        void ResetTrigger(string trigger);

        void Reset();
    }
}
