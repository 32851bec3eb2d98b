using UnityEngine;

/// <summary>
/// A pooled lasting effect: it shows from SetOpen until SetClose.
/// </summary>
public class GFXS : MBehaviour
{
	public void SetOpen(Vector3 position)
	{
		transform.position = position;
		gameObject.SetActive(true);
	}

	public void SetClose()
	{
		gameObject.SetActive(false);
	}

	public void SetScale(Vector3 scale)
	{
		transform.localScale = scale;
	}
}
