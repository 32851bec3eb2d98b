/*
 * Builds a layered figure from sprite renderers and copies one figure's look onto another. Both
 * SetDecorate overloads load a sprite by name from Resources under "SheepTexture/" and assign it
 * to the renderer or renderers for one slot. They also set the draw order for face and head
 * decorations. The int overload additionally places decoration slots through
 * PaperDollForm.GetPDTransform, keyed by sheep name and decoration name. CopySkin copies sprite,
 * transform and sorting order renderer by renderer from another instance.
 */
using UnityEngine;

public class PaperDollObj : MBehaviour
{
	/// <summary>
	/// Member values run 0 to 10 and match the integer cases of the int overload, so reordering or
	/// inserting members changes which renderer a given int selects.
	/// </summary>
	public enum Decorate
	{
		Foot = 0,
		Body,
		Hairy,
		Face,
		Eye1,
		Eye2,
		Mouth,
		FaceDecorate,
		HeadDecorate,
		BodyDecorate,
		FootDecorate,
	}
	/// <summary>
	/// For the Foot slot, every element receives the same sprite.
	/// </summary>
	public SpriteRenderer[] m_Foots;
	public SpriteRenderer m_Body;
	public SpriteRenderer m_Face;
	public SpriteRenderer m_EyeOp;
	public SpriteRenderer m_EyeCs;
	public SpriteRenderer m_Mouth;
	public SpriteRenderer m_Head;
	public SpriteRenderer m_FD;
	public SpriteRenderer m_HD;
	public SpriteRenderer m_BD;
	/// <summary>
	/// SetDecorate indexes elements 0 and 1 directly, so this array needs at least two entries;
	/// CopySkin walks its whole length instead.
	/// </summary>
	public SpriteRenderer[] m_FtD;

	public void SetDecorate(Decorate i_Decorate, string i_DecorateName)
	{
		// Resources.Load returns null when no sprite exists at that path, and the chosen renderer
		// is then left with no sprite.
		Sprite l_Sprite = Resources.Load<Sprite>("SheepTexture/" + i_DecorateName);
		switch (i_Decorate)
		{
			case Decorate.Foot:
				foreach (SpriteRenderer SR in m_Foots)
				{
					SR.sprite = l_Sprite;
				}
				break;
			case Decorate.Body:
				m_Body.sprite = l_Sprite;
				break;
			case Decorate.Hairy:
				m_Head.sprite = l_Sprite;
				break;
			case Decorate.Face:
				m_Face.sprite = l_Sprite;
				break;
			case Decorate.Eye1:
				m_EyeOp.sprite = l_Sprite;
				break;
			case Decorate.Eye2:
				m_EyeCs.sprite = l_Sprite;
				break;
			case Decorate.Mouth:
				m_Mouth.sprite = l_Sprite;
				break;
			case Decorate.FaceDecorate:
				m_FD.sprite = l_Sprite;
				// "158b" and "157a" raise the face decoration to order 19, and any other name gets
				// 15. For example, "158b" gives 19 and "200" gives 15.
				if (i_DecorateName == "158b" || i_DecorateName == "157a")
				{
					m_FD.sortingOrder = 19;
				}
				else
				{
					m_FD.sortingOrder = 15;
				}
				break;
			case Decorate.HeadDecorate:
				m_HD.sprite = l_Sprite;
				// The head decoration normally draws at 20, above the face decoration's 15 or 19;
				// "157b" lowers it to 15, so it ties with an ordinary face decoration.
				if(i_DecorateName == "157b")
				{
					m_HD.sortingOrder = 15;
				}
				else
				{
					m_HD.sortingOrder = 20;
				}
				break;
			case Decorate.BodyDecorate:
				m_BD.sprite = l_Sprite;
				break;
			case Decorate.FootDecorate:
				// Both foot decoration renderers share one sprite; this overload leaves their
				// transforms as they are.
				m_FtD[0].sprite = l_Sprite;
				m_FtD[1].sprite = l_Sprite;
				break;
		}
	}

	/**
	 * enum Decorate
	{
		Foot = 0,	m_Foots
		Body,		m_Body
		Hairy,		m_Head
		Face,		m_Face
		Eye1,		m_EyeOp
		Eye2,		m_EyeCs
		Mouth,		m_Mouth
		FaceDecorate,	m_FD
		HeadDecorate,	m_HD
		BodyDecorate,	m_BD
		FootDecorate,	m_FtD[0\1]
	}
	 */
	public void SetDecorate(int i_Decorate, string i_DecorateName, string i_SheepName="")
	{
		Sprite l_Sprite = Resources.Load<Sprite>("SheepTexture/" + i_DecorateName);
		// An int outside 0 to 10 matches no case, so the sprite is loaded but nothing is assigned.
		switch (i_Decorate)
		{
			case 0:
				foreach (SpriteRenderer SR in m_Foots)
				{
					SR.sprite = l_Sprite;
				}
				break;
			case 1:
				m_Body.sprite = l_Sprite;
				break;
			case 2:
				m_Head.sprite = l_Sprite;
				break;
			case 3:
				m_Face.sprite = l_Sprite;
				break;
			case 4:
				m_EyeOp.sprite = l_Sprite;
				break;
			case 5:
				m_EyeCs.sprite = l_Sprite;
				break;
			case 6:
				m_Mouth.sprite = l_Sprite;
				break;
			case 7:
				m_FD.sprite = l_Sprite;
				// Only slots 7 to 10 call GetPDTransform, so decorations get placement per sheep
				// and decoration name while the base parts keep their current transforms.
				PaperDollForm.GetPDTransform(i_SheepName, i_DecorateName, m_FD.transform);

				if (i_DecorateName == "158b" || i_DecorateName == "157a")
				{
					m_FD.sortingOrder = 19;
				}
				else
				{
					m_FD.sortingOrder = 15;
				}
				break;
			case 8:
				m_HD.sprite = l_Sprite;
				PaperDollForm.GetPDTransform(i_SheepName, i_DecorateName, m_HD.transform);

				if(i_DecorateName == "157b")
				{
					m_HD.sortingOrder = 15;
				}
				else
				{
					m_HD.sortingOrder = 20;
				}
				break;
			case 9:
				m_BD.sprite = l_Sprite;
				PaperDollForm.GetPDTransform(i_SheepName, i_DecorateName, m_BD.transform);

				break;
			case 10:
				m_FtD[0].sprite = l_Sprite;
				m_FtD[1].sprite = l_Sprite;

				PaperDollForm.GetPDTransform(i_SheepName, i_DecorateName, m_FtD[0].transform);
				// The second foot decoration is looked up under the name with "1" appended, so
				// "157a" becomes "157a1". This lets each foot have its own placement entry.
				PaperDollForm.GetPDTransform(i_SheepName, i_DecorateName+"1", m_FtD[1].transform);

				break;
		}
	}

	/// <summary>
	/// Loops use this instance's array lengths to index i_obj, so i_obj's m_Foots and m_FtD must be
	/// at least as long.
	/// </summary>
	public void CopySkin(PaperDollObj i_obj)
	{
		//脚
		for (int i = 0; i < m_Foots.Length; i++)
		{
			// Feet copy only sprite and draw order, not their transforms.
			m_Foots[i].sprite = i_obj.m_Foots[i].sprite;
			m_Foots[i].sortingOrder = i_obj.m_Foots[i].sortingOrder;
		}

		//脚装饰
		for (int i = 0; i < m_FtD.Length; i++)
		{
			m_FtD[i].sprite = i_obj.m_FtD[i].sprite;
			// Transforms are copied here because the int SetDecorate may have moved these
			// renderers.
			m_FtD[i].transform.localPosition = i_obj.m_FtD[i].transform.localPosition;
			m_FtD[i].transform.eulerAngles = i_obj.m_FtD[i].transform.eulerAngles;
			m_FtD[i].transform.localScale = i_obj.m_FtD[i].transform.localScale;
			m_FtD[i].sortingOrder = i_obj.m_FtD[i].sortingOrder;
		}

		//身体
		m_Body.sprite = i_obj.m_Body.sprite;
		// Position and scale are copied in local space but rotation through eulerAngles in world
		// space. Under parents with different rotations, the copied local rotation will differ.
		m_Body.transform.localPosition = i_obj.m_Body.transform.localPosition;
		m_Body.transform.eulerAngles = i_obj.m_Body.transform.eulerAngles;
		m_Body.transform.localScale = i_obj.m_Body.transform.localScale;
		m_Body.sortingOrder = i_obj.m_Body.sortingOrder;

		//脸部
		m_Face.sprite = i_obj.m_Face.sprite;
		m_Face.transform.localPosition = i_obj.m_Face.transform.localPosition;
		m_Face.transform.eulerAngles = i_obj.m_Face.transform.eulerAngles;
		m_Face.transform.localScale = i_obj.m_Face.transform.localScale;
		m_Face.sortingOrder = i_obj.m_Face.sortingOrder;

		//眼睛开
		m_EyeOp.sprite = i_obj.m_EyeOp.sprite;
		m_EyeOp.transform.localPosition = i_obj.m_EyeOp.transform.localPosition;
		m_EyeOp.transform.eulerAngles = i_obj.m_EyeOp.transform.eulerAngles;
		m_EyeOp.transform.localScale = i_obj.m_EyeOp.transform.localScale;
		m_EyeOp.sortingOrder = i_obj.m_EyeOp.sortingOrder;

		//眼睛闭	
		m_EyeCs.sprite = i_obj.m_EyeCs.sprite;
		m_EyeCs.transform.localPosition = i_obj.m_EyeCs.transform.localPosition;
		m_EyeCs.transform.eulerAngles = i_obj.m_EyeCs.transform.eulerAngles;
		m_EyeCs.transform.localScale = i_obj.m_EyeCs.transform.localScale;
		m_EyeCs.sortingOrder = i_obj.m_EyeCs.sortingOrder;

		//嘴巴
		m_Mouth.sprite = i_obj.m_Mouth.sprite;
		m_Mouth.transform.localPosition = i_obj.m_Mouth.transform.localPosition;
		m_Mouth.transform.eulerAngles = i_obj.m_Mouth.transform.eulerAngles;
		m_Mouth.transform.localScale = i_obj.m_Mouth.transform.localScale;
		m_Mouth.sortingOrder = i_obj.m_Mouth.sortingOrder;

		//头
		m_Head.sprite = i_obj.m_Head.sprite;
		m_Head.transform.localPosition = i_obj.m_Head.transform.localPosition;
		m_Head.transform.eulerAngles = i_obj.m_Head.transform.eulerAngles;
		m_Head.transform.localScale = i_obj.m_Head.transform.localScale;
		m_Head.sortingOrder = i_obj.m_Head.sortingOrder;

		//脸部装饰
		m_FD.sprite = i_obj.m_FD.sprite;
		m_FD.transform.localPosition = i_obj.m_FD.transform.localPosition;
		m_FD.transform.eulerAngles = i_obj.m_FD.transform.eulerAngles;
		m_FD.transform.localScale = i_obj.m_FD.transform.localScale;
		// Copying sortingOrder carries over the 15, 19 or 20 values that SetDecorate chose by
		// decoration name.
		m_FD.sortingOrder = i_obj.m_FD.sortingOrder;

		//头装饰
		m_HD.sprite = i_obj.m_HD.sprite;
		m_HD.transform.localPosition = i_obj.m_HD.transform.localPosition;
		m_HD.transform.eulerAngles = i_obj.m_HD.transform.eulerAngles;
		m_HD.transform.localScale = i_obj.m_HD.transform.localScale;
		m_HD.sortingOrder = i_obj.m_HD.sortingOrder;

		//身体装饰
		m_BD.sprite = i_obj.m_BD.sprite;
		m_BD.transform.localPosition = i_obj.m_BD.transform.localPosition;
		m_BD.transform.eulerAngles = i_obj.m_BD.transform.eulerAngles;
		m_BD.transform.localScale = i_obj.m_BD.transform.localScale;
		m_BD.sortingOrder = i_obj.m_BD.sortingOrder;
	}
}
