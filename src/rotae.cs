using UnityEngine;

public class rotae : MonoBehaviour {
    public GameObject rote;
	// Update is called once per frame
	void Update () {
        // One full clockwise turn per second, independent of frame rate.
        rote.transform.Rotate(0,0,-360 * Time.deltaTime );

	}
}
