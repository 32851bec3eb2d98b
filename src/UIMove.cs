/*
 * Fades its UILabel in, holds it for DelayTime seconds, then fades it out, each time Show is
 * called.
 */
using UnityEngine;
using System.Collections;

public class UIMove : MonoBehaviour {

	UIWidget myWidget;
	float fadeInTimer;
    public float fadeInSpeed;
	public float DelayTime = 3; 
    public void Show()
    {
		fadeInTimer = 0;
		StartCoroutine (Move());
    }


	// Use this for initialization
	void Start () {
		myWidget = GetComponent<UILabel>();
	}
	



	IEnumerator Move()
	{
		// The clamp makes the timer land exactly on 1, which ends this loop; with fadeInSpeed 2
		// the fade takes about half a second.
		while (fadeInTimer != 1)
		{
			fadeInTimer += Time.deltaTime * fadeInSpeed;
			fadeInTimer = Mathf.Clamp(fadeInTimer, 0, 1);
			myWidget.alpha = Mathf.Lerp(0,1, fadeInTimer);
			yield return new WaitForSeconds(Time.deltaTime);
		}
		myWidget.alpha = 1;
		fadeInTimer = 1;
		yield return new WaitForSeconds(DelayTime);
		while (fadeInTimer != 0)
		{
			fadeInTimer -= Time.deltaTime * fadeInSpeed;
			fadeInTimer = Mathf.Clamp(fadeInTimer, 0, 1);
			// This works out to alpha equal to the timer, so alpha falls with it to 0.
			myWidget.alpha = 1 - Mathf.Lerp(1,0, fadeInTimer);
			yield return new WaitForSeconds(Time.deltaTime);
		}
		myWidget.alpha = 0;


	}



}
