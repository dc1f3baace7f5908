/*
 * Drives an enemy's on-screen parts: a pooled body visual, health bar and text, shield, and a
 * floating damage or heal number. Show caches the damage text's font size, which the pulse tween
 * and Reset use as the baseline. Pooled pieces taken by SetVisual, AddChestFx and
 * AddParticleToList are held here and handed back by Reset, so the view can be reused for another
 * enemy.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

namespace BrataRen.Bounzy {
	public class EnemyViewController : ViewController {
		public HealthBarFilledSpriteRenderer healthBarFill;
		public TextMeshPro healthText;
		public TextMeshPro damageText;
		public SpriteRenderer healthBarBorder;
		public GameObject visualContainer;
		public GameObject shield;
		public GameObject UnHitBuff;

		[HideInInspector]
		public bool hasShield;

		private GameObject visual;
		private List<GameObject> particles;
		private Vector3 initialScale;
		private float initialFontSize;
		private GameObject chestFx;
		/// <summary>
		/// Running total shown in the damage text; hits landing during one pulse add up, and it
		/// returns to zero when the pulse completes.
		/// </summary>
		private int damageToShow;
		private int? tweenId;

		private LTDescr textTween;

		void Start() {
			particles = new List<GameObject>();
		}

		public override void Show(bool animated) {
			base.Show(animated);

			// Read here, before any tween changes the size, so later pulses and Reset start from
			// the unscaled size.
			initialFontSize = damageText.fontSize;
			this.damageText.gameObject.SetActive(false);
			if(UnHitBuff != null) {
				UnHitBuff.SetActive(false);
			}

			if(healthBarBorder != null) {
				healthBarBorder.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Hands the visual, particles and chest effect back to the pool, clears the damage number
		/// and restores the font size, leaving the view ready for the next SetVisual.
		/// </summary>
		public override void Reset() {
			ObjectPool.GetInstance()
				.ReturnObject(visual);
			visual = null;
			shield.gameObject.SetActive(false);
			this.ReturnParticles();
			this.ReturnChestFx();
			base.Reset();
			damageText.gameObject.SetActive(false);
			damageToShow = 0;
			CancelTween();
			damageText.fontSize = initialFontSize;

			if(UnHitBuff != null) {
				UnHitBuff.SetActive(false);
			}

			if(healthBarBorder != null) {
				healthBarBorder.gameObject.SetActive(true);
			}
		}

		public void SetHealthBarColor(Color color) {
			healthBarFill.GetComponent<SpriteRenderer>()
				.color = color;
		}

		public void SetHealthVisible(bool b) {
			if(healthBarBorder != null) {
				healthBarBorder.gameObject.SetActive(b);
			}
		}

		public void SetVisual(string key, EnemyData enemyData) {
			this.visual = ObjectPool.GetInstance()
				.GetObject(key);
			this.visual.transform.SetParent(visualContainer.transform, true);
			this.visual.transform.localPosition = Vector3.zero;
			this.healthBarBorder.color = EnemyVisualFactory.Instance.GetEnemyHealthBarBorderColor(enemyData.type);
			this.healthText.fontMaterial = EnemyVisualFactory.Instance.GetEnemyHealthBarTextMeshMaterial(enemyData.type);
			this.healthText.fontSize = EnemyVisualFactory.Instance.GetEnemyHealthTextSize(enemyData.type);

			// Visual scale grows with the enemy width: width 2 gives 0.75 × 2 = 1.5.
			this.visual.transform.localScale = Vector3.one * 0.75f * (float)enemyData.size.width;
			this.visual.gameObject.SetActive(true);

			if(key.Equals("shitou")) {
				SetHealthVisible(false);
			}
		}

		public void SetUnHit(bool b) {
			if(UnHitBuff != null) {
				UnHitBuff.SetActive(b);
			}
		}

		public void PlayDamageAnimation(int value) {
			// Accumulates rather than replaces: a hit of 5 followed by a hit of 3 before the pulse
			// ends shows "-8".
			this.damageToShow += value;
			this.damageText.color = new Color(0, 0, 0);
			this.damageText.text = "-" + this.damageToShow;
			this.damageText.gameObject.SetActive(true);
			AddTween();
		}

		public void AddShield() {
            this.hasShield = true;
			this.shield.gameObject.SetActive(true);
		}

		public void AddChestFx() {
			this.chestFx = ObjectPool.GetInstance()
				.GetObject("EnemyChestFX");
			this.chestFx.transform.position = this.gameObject.transform.position;
			this.chestFx.transform.SetParent(this.gameObject.transform);
			this.chestFx.SetActive(true);
		}

		public void ReturnChestFx() {
			if(this.chestFx != null) {
				ObjectPool.GetInstance()
					.ReturnObject(chestFx);
				this.chestFx = null;
			}
		}

		void OnFontSizeChanged(float value) {
			damageText.fontSize = value;
		}

		public void AddParticleToList(GameObject obj) {
			this.particles.Add(obj);
		}

		public void ReturnParticles() {
			foreach(GameObject particle in this.particles) {
				ObjectPool.GetInstance()
					.ReturnObject(particle);
			}

			// Clearing after returning keeps a later call from returning the same objects again.
			particles.Clear();
		}

		void CancelTween() {
			if(textTween != null) {
				LeanTween.cancel(damageText.gameObject, textTween.id);
			}
		}

		void AddTween() {
			if(textTween != null) {
				CancelTween();
			}
			// Font grows from the cached size to 1.5 times it in 0.3 s, then plays back once, e.g.
			// 4 → 6 → 4; completion hides the text and zeroes the total.
			textTween = LeanTween.value(damageText.gameObject, OnFontSizeChanged, initialFontSize,
				initialFontSize * 3f / 2f, 0.3f)
				.setLoopPingPong(1)
				.setOnComplete(OnTweenComplete);
		}

		void OnTweenComplete() {
			damageText.gameObject.SetActive(false);
			this.damageToShow = 0;
			textTween = null;
		}

		public void SetGhostMode(bool isGhost) {
			this.Animate(isGhost ? "special" : "idle");
			// Ghost mode plays "special" and disables the collider so nothing collides with it;
			// leaving it restores "idle" and the collider.
			collider = GetComponent<Collider2D>();
			if(collider != null) {
				collider.enabled = !isGhost;
			}
		}

		public void SetHealText(int value) {
			this.damageText.text = "+" + value;
			// Heal numbers show the given value alone in green and do not add to the damage total.
			this.damageText.color = new Color(93f / 255, 163f / 255, 0);
			this.damageText.gameObject.SetActive(true);
			AddTween();
		}
	}
}
