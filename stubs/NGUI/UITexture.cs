// Stand-in for NGUI's UITexture: keeps the texture it is given.
using UnityEngine;

public class UITexture : UIWidget
{
	Texture m_Texture;

	public override Texture mainTexture
	{
		get { return m_Texture; }
		set { m_Texture = value; }
	}
}
