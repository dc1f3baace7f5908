/*
 * Creates one mage from a resource prefab at (1000, 1000, 1000) on Awake and shares it statically.
 * MoveMageTo reparents it, resets its local transform and activates it.
 */
using yunCore;
using UnityEngine;

public class MageController : MonoBehaviour {

	private static Transform mageInstance;
	private static Animator mageAnimator;

	private void Awake() {
		mageInstance = Instantiate (Resources.Load<GameObject> ("Prefab/Mage"), Vector3.one * 1000, Quaternion.identity).transform;
		mageAnimator = mageInstance.GetChild (0).GetComponent<Animator> ();
	}

	public static void MoveMageTo(Transform parent){
		mageInstance.SetParent (parent, false);
		mageInstance.localPosition = Vector3.zero;
		mageInstance.localScale = Vector3.one;
		mageInstance.localRotation = Quaternion.identity;
		mageInstance.gameObject.SetActive(true);			
	}


	public static Animator GetMageAnimator(){
		return mageAnimator;
	}

	public static Transform GetMageInstance(){
		return mageInstance;
	}
}
