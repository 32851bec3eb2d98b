/*
 * Fills in and shows one list entry. OpenItem stores the name and level values, loads an icon
 * texture from Resources using a shortened form of the name, and turns the level into a frame
 * sprite and a grade sprite. It also lights the new marker when the shared SoulEquipmentForm list
 * contains the name. CloseItem only hides the object.
 */
using UnityEngine;

public class SoulEquipmentItem : MonoBehaviour {
    public UITexture Icon;
    public UISprite Form;
    public UISprite LevelSp;
    public GameObject NewMask;

    public string Name;
    public int Level;
    public int Lv;

    public void OpenItem(string i_Name, int i_Level,int i_Lv)
    {
        Name = i_Name;
        Level = i_Level;
        Lv = i_Lv;
		Icon.mainTexture = SetIcon (i_Name);
        Form.spriteName = SetForm(Level);
        LevelSp.spriteName = SetLevel(Level);
        // NewMask is optional; when it is unset, the shared SoulEquipmentForm list is never read.
        if (NewMask != null) {
	        NewMask.SetActive (SoulEquipmentForm.instance.m_NewSolEmItem.Contains (Name));
		}
		gameObject.SetActive (true);
    }
    public void CloseItem()
    {
		gameObject.SetActive (false);
    }
    Texture SetIcon(string i_Name)
    {
        // Example: "SOL12345" becomes "SP12345", then "SP123". A name shorter than five characters
        // after the swap makes Substring throw.
        i_Name = i_Name.Replace ("SOL", "SP").Substring (0, 5);
		Texture Sprite = Resources.Load<Texture2D>("SVN_Art_PNG/"+i_Name);
        return Sprite;
    }
    public void SetColor(Color i_color)
    {
        NguiUtil.SetColor(Icon,i_color);
    }

    /// <summary>
    /// Levels 1 and 2 share a frame, as do 3, 4 and any other value, including negatives.
    /// </summary>
    string SetForm(int i_level)
    {
        switch (i_level)
        {
            case 0:
                return "Level1";
            case 1:
                return "Level2";
            case 2:
                return "Level2";
            case 3:
                return "Level3";
            case 4:
                return "Level3";
            default:
                return "Level3";
        }
    }

    string SetLevel(int i_level)
    {
        switch (i_level)
        {
            case 0:
                return "N";
            case 1:
                return "R";
            case 2:
                return "SR";
            case 3:
                return "SSR";
            case 4:
                return "UR";
            default:
                return "LG";
        }
    }
}
