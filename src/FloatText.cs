/*
 * Animates one NGUI label that fades from opaque to clear while it slides by a given offset, then
 * switches itself off. Show sets the text, style and speeds, and turning the object on starts the
 * tween through OnEnable.
 */
using UnityEngine;

public class FloatText : MonoBehaviour
{
	private UIWidget myWidget;

	private Vector3 m_ShowPostiton;

	private float fadeInTimer;

	private float flyInTimer;

	private Vector3 origPos;

	private Vector3 startPos;

	private float m_AlphaSpeed = 1f;

	private float m_MoveSpeed = 1f;

	public void Show(string i_Text, int i_Size, Color i_Color, Vector3 i_Position, float i_AlphaSpeed, float i_MoveSpeed, Vector3 i_ShowPos, bool i_isOutline = true)
	{
		UILabel uILabel = GetComponent<UILabel>();
		uILabel.text = i_Text;
		uILabel.fontSize = i_Size;
		uILabel.gradientBottom = i_Color;
		uILabel.effectStyle = ((!i_isOutline) ? UILabel.Effect.None : UILabel.Effect.Outline8);
		myWidget.cachedTransform.localPosition = i_Position;
		m_ShowPostiton = i_ShowPos;
		m_AlphaSpeed = i_AlphaSpeed;
		m_MoveSpeed = i_MoveSpeed;
		// Turning the object on runs OnEnable. If the object is already active, OnEnable does not
		// run again, so the running tween keeps its earlier start and end points.
		base.gameObject.SetActive(true);
	}

	private void Init()
	{
		myWidget = GetComponent<UIWidget>();
	}

	private void OnEnable()
	{
		if (myWidget == null)
		{
			Init();
		}
		startPos = myWidget.cachedTransform.localPosition;
		origPos = startPos + m_ShowPostiton;
		StartCoroutine(tween());
	}

	private System.Collections.IEnumerator tween()
	{
		fadeInTimer = (flyInTimer = 0f);
		// Runs until both timers pass 1, and Lerp clamps, so whichever part finishes first holds
		// its end value. With alpha speed 3 and move speed 2, the text is clear after about 0.33 s
		// and stops moving at 0.5 s. Unscaled time keeps it running when timeScale is 0.
		while (fadeInTimer <= 1f || flyInTimer <= 1f)
		{
			fadeInTimer += Time.unscaledDeltaTime * m_AlphaSpeed;
			flyInTimer += Time.unscaledDeltaTime * m_MoveSpeed;
			myWidget.alpha = Mathf.Lerp(1f, 0f, fadeInTimer);
			myWidget.cachedTransform.localPosition = Vector3.Lerp(startPos, origPos, flyInTimer);
			yield return new WaitForEndOfFrame();
		}
		base.gameObject.SetActive(false);
	}
}
