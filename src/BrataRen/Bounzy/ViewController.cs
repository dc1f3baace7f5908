/*
 * Base MonoBehaviour linking an Entitas entity to its GameObject and giving systems one interface
 * to show, hide, move and animate it. Awake and OnEnable cache and enable the 2D collider. The
 * animation helpers find the child Animator lazily and keep it. Reset drops that cached Animator
 * and unlinks the entity, so a pooled object can be linked to another entity later.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{

	public class ViewController : MonoBehaviour, IViewController {

		[HideInInspector]
		public Collider2D collider;

		[HideInInspector]
		public Rigidbody2D rigidbody;

		[HideInInspector]
		public Animator animator;

		private void Awake(){
			collider = GetComponent<Collider2D> ();
			rigidbody = GetComponent<Rigidbody2D> ();

			if (collider != null) {
				// Starts solid. Subclasses such as units switch it to a trigger when they are
				// shown.
				collider.isTrigger = false;
			}
		}

		private void OnEnable () {
			// Looked up again on every enable, so a pooled object that was disabled gets its
			// collider re-enabled.
			collider = GetComponent<Collider2D> ();

			if (collider != null) {
				collider.enabled = true;
			}
		}

		public virtual Vector3 position
		{
			// Local position, so the value is relative to the parent transform.
			get { return transform.localPosition; }
			set { this.transform.localPosition = value; }
		}

		public virtual Vector3 scale
		{
			get { return transform.localScale; }
			set { this.transform.localScale = value; }
		}


		public virtual void Link(Entity entity, Pool pool)
		{
			gameObject.Link(entity, pool);
		}

		public virtual void Show(bool animated)
		{
			gameObject.SetActive(true);

			collider = GetComponent<Collider2D>();

			if (collider != null)
			{
				collider.enabled = true;
			}
		}

		public virtual void Hide(bool animated)
		{
			gameObject.SetActive(false);
		}

		public virtual void Animate(string trigger)
		{
			// Found on first use and then cached. If there is no Animator the call does nothing.
			if (animator == null)
			{
				animator = GetComponentInChildren<Animator>();
			}

			if (animator != null)
			{
				animator.SetTrigger(trigger);
			}
		}

		public virtual void PlayAnimation(string ani)
		{
			if (animator == null)
			{
				animator = GetComponentInChildren<Animator>();
			}

			if (animator != null)
			{
				animator.Play(ani);
			}
		}

		public virtual void ResetTrigger(string trigger)
		{
			if (animator == null)
			{
				animator = GetComponentInChildren<Animator>();
			}

			if (animator != null)
			{
				animator.ResetTrigger(trigger);
			}
		}

		public virtual void Reset()
		{
			// Cleared so the next use searches the children again, in case the pooled object's
			// hierarchy has changed.
			animator = null;

			gameObject.Unlink();
		}

		GameObject IViewController.gameObject
		{
			get { return gameObject; }
		}
	}
}
