/*
 * Shows one paper-doll part texture loaded from Resources by name and keeps the part and sheep
 * names it was opened with. Large textures are shrunk to fit, and SetClose clears the names and
 * hides the slot.
 */
using UnityEngine;

public class PaperDollItem : MonoBehaviour {
	public UITexture PDIcon;
    public string SheepName;
    public string PDname;

	public void SetClose () {
		PDname = string.Empty;
		SheepName = string.Empty;
		this.gameObject.SetActive(false);
	}
    public void SetOpen (string i_PDName) {
        // The input is "part|sheep" or just "part". Without a '|', SheepName is empty.
        string[] _SpName = i_PDName.Split('|');
        PDname = _SpName[0];
        SheepName = _SpName.Length > 1 ? _SpName[1] : string.Empty;
        Texture _Ima = Resources.Load<Texture>("SheepTexture/"+PDname);
		PDIcon.mainTexture = _Ima;
		PDIcon.height = _Ima.height;
		PDIcon.width = _Ima.width;
		// When either side is over 100, the longer side becomes 90 and the aspect ratio is kept. A
		// 200x100 texture becomes 90 by floor(90 * 0.5), which is 45.
		if (PDIcon.width > 100 || PDIcon.height > 100) {
			if (_Ima.height >= _Ima.width) {
				float _f = ((float)_Ima.width / (float)_Ima.height);
				PDIcon.height = 90;
				PDIcon.width = Mathf.FloorToInt(90 * _f);
			} else {
				float _f = ((float)_Ima.height / (float)_Ima.width);
				PDIcon.width = 90;
				PDIcon.height = Mathf.FloorToInt(90 * _f);
			}
		}
        this.gameObject.SetActive(true);
    }
}
