/*
 * Drives a map gate's visuals. ResetGateState starts the wall and gate particles and shows the
 * image. AnimateHideGate clears the wall particles and fades the image out over 0.5 s, then stops
 * the gate particles. MoveGateTop places the gate above the items and resets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapGateAnimator : MonoBehaviour {

	#region Initialize
	[SerializeField] ParticleSystem[] wallParticles;  // Particles follow the wall
	[SerializeField] ParticleSystem gateParticle;  // Particles follow the gate image
	[SerializeField] RectTransform itemsParent;
	[SerializeField] Image gateImage;
	const float ANIMATE_TIME = 0.5f;

	#endregion

	private void OnEnable() {
		ResetGateState();
	}

	public void MoveGateTop() {
		RectTransform t = GetComponent<RectTransform>();
		// Setting Y to the items' rect height puts the gate at the top edge of that content.
		t.anchoredPosition = new Vector2(t.anchoredPosition.x, itemsParent.rect.height);
		t.SetSiblingIndex(1);
		ResetGateState();
	}

	public void AnimateHideGate() {
		ClearParticles();
		gateImage.CrossFadeAlpha(0f, ANIMATE_TIME, true);
		LeanTween.delayedCall(ANIMATE_TIME, () => gateParticle.Stop());
	}

	public void ClearParticles() {
		for(int i=0; i<wallParticles.Length; i++) {
			wallParticles[i].Stop();
			wallParticles[i].Clear();
		}
		gateParticle.Stop();
	}

	public void ResetGateState() {
		for(int i=0; i<wallParticles.Length; i++) {
			wallParticles[i].Play();
		}
		gateImage.color = Color.white;
		gateImage.enabled = false;
		gateImage.enabled = true;
		gateParticle.Play();
	}
}
