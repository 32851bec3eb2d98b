/*
 * Enlarges its UIWidget once at start by how far the screen aspect ratio is from 0.5625 (9:16),
 * e.g. 1080x2340 gives 0.5625 / 0.4615, about 1.22.
 */
using UnityEngine;

public class UIFixedScal : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        float scaleFactor = (float)Screen.width/(float)Screen.height;
        UIWidget widget = GetComponent<UIWidget>();
		if(scaleFactor >= 0.5625f)
		{
			scaleFactor = scaleFactor / 0.5625f;
		}else
		{
			scaleFactor = 0.5625f / scaleFactor;
		}
		
		widget.SetDimensions(Mathf.CeilToInt(widget.localSize.x * scaleFactor) , Mathf.CeilToInt(widget.localSize.y * scaleFactor));
    }

   
}
