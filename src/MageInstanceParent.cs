/*
 * Each time this object is enabled, it asks MageController to move the mage to this object's
 * transform.
 */
using UnityEngine;

public class MageInstanceParent : MonoBehaviour 
{

	private void OnEnable () {
		MageController.MoveMageTo (transform);
	}
		
}
