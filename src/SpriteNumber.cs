/*
 * Shows a number as a row of digit sprites. Every overload turns the value into text. The string
 * version fills sprites from the last character backward, hides unused sprites, shows one
 * separator per full group of three digits after the first, and asks the table or grid to
 * re-layout.
 */
using UnityEngine;

public class SpriteNumber : MonoBehaviour {
    public string m_HeadText;
    public UISprite[] m_Number;
    public GameObject[] m_Dot;
    public UITable m_Table;
    public UIGrid m_Grid;

	public void SetNumber(long i_num)
	{
        string NumText = i_num.ToString();
        SetNumber(NumText);
	}

    public void SetNumber(int i_num)
    {
        string NumText = i_num.ToString();
        SetNumber(NumText);
    }

    public void SetNumber(ulong i_num)
    {
        string NumText = i_num.ToString();
        SetNumber(NumText);
    }

    public void SetNumber(string i_numText)
    {
        for (int i = 0; i < m_Number.Length; i++)
        {
            if (i_numText.Length > i)
            {
                m_Number[i].gameObject.SetActive(true);
                // m_Number[0] holds the last character, so "1234" sets sprites 0 to 3 to
                // m_HeadText plus 4, 3, 2 and 1.
                m_Number[i].spriteName = m_HeadText + i_numText[i_numText.Length -1 -i];
            }
            else
            {
                m_Number[i].gameObject.SetActive(false);
            }
        }
        // For "1234567" (seven characters), (7 - 1) / 3 = 2 separators; "123" gives none.
        long DotCount = (i_numText.Length -1)/3;
        for (int i = 0; i < m_Dot.Length; i++)
        {
            m_Dot[i].SetActive(i < DotCount);
        }
        if (m_Table != null)
        {
            m_Table.repositionNow = true;
        }
        if (m_Grid != null)
        {
            m_Grid.repositionNow = true;
        }
    }
}
