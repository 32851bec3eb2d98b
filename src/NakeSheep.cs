/*
 * Plays a one-shot walk-off. Open places and shows the object at full opacity. The Move coroutine
 * then waits, sets the animator to walking, and lerps the object toward the boss exit point while
 * fading every child sprite along m_AlphaCurve. Finally it deactivates the object, so Open can
 * reuse it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NakeSheep : MonoBehaviour {

	SpriteRenderer[] m_Renderer;

	bool m_isInit;

	public Animator m_SA;
	public AnimationCurve m_AlphaCurve;

	public string m_layerName;

	public void Open(Vector3 i_Pos,Vector3 i_Scale) {
		
		// Renderers are cached, and their sorting layer set, only on the first Open.
		if (!m_isInit) {
			m_isInit = true;
			m_Renderer = GetComponentsInChildren<SpriteRenderer> ();
			for (int i = 0; i < m_Renderer.Length; i++) {
				m_Renderer [i].sortingLayerName = m_layerName;
			}
			transform.localEulerAngles = new Vector3 (-0.3626709f, -2.748718f, 0.07971191f);
		}

		foreach (SpriteRenderer mSprite in m_Renderer) {
			mSprite.color = new Color(1f,1f,1f,1f);
		}
		transform.position = i_Pos;
		transform.localScale = i_Scale;
		m_SA.SetBool ("walk", false);
		// Activation must come before StartCoroutine, because Unity does not start coroutines on
		// an inactive object.
		gameObject.SetActive (true);
		StartCoroutine (Move ());
	}

	IEnumerator Move () {
		yield return new WaitForSeconds (0.6f);
		m_SA.SetBool ("walk", true);
		yield return new WaitForSeconds (0.1f);
		Vector3 _JibunPos = transform.position;
		float timer = 0;
		while (timer <= 1f) {
			transform.position = Vector3.Lerp (_JibunPos, PxTapGameControl.instance.m_BossExitPos.transform.position, timer);
			for (int i = 0; i < m_Renderer.Length; i++) {
				m_Renderer[i].color = new Color (1f, 1f, 1f, m_AlphaCurve.Evaluate (timer));
			}
			yield return new WaitForFixedUpdate ();
			// At 0.3 per second, timer passes 1 after about 3.3 s of accumulated delta time.
			timer += Time.deltaTime * 0.3f;
		}
		gameObject.SetActive (false);
	}

}
