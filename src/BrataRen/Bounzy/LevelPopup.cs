/*
 * Shows the level-up popup, plays the "levelup" sound, sets the stored "hasleveledup" flag to
 * false and hides the popup again after three seconds through LeanTween.
 */
using UnityEngine;
using BrataRen.Bounzy;
using BrataRen.Framework.Services.Database;

namespace BrataRen.Bounzy
{
	public class LevelPopup : MonoBehaviour {

		public void Appear() {
			gameObject.SetActive (true);
	        GameServices.GetAudioService().PlayEffect("levelup");
			GameServices.GetDB().SetBool("hasleveledup", false, true);
			LeanTween.delayedCall (3.0f, Disappear);

		}

		public void Disappear() {
			gameObject.SetActive (false);
		}
	}
}
