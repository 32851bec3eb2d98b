/*
 * Loads the paper-doll table from the Config/PaperDollList resource in Awake. Each "ListData" row
 * belongs to one sheep, with its name in column 0 and part names in the other columns. "PRS" holds
 * nine-number transforms keyed by sheep and part. AddSOLtoPD copies a sheep's row into the next
 * free row of m_PDhave and adds its non-empty parts to the per-slot lists. The Get methods look
 * rows up by name and turn "None" or null cells into string.Empty.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class PaperDollForm : MonoBehaviour {
    public static PaperDollForm instance;
    /// <summary>
    /// Columns 1 to 7 feed these lists in order (foot, body, hairy, face, eye1, eye2, mouth), and
    /// each holds unique, non-empty names.
    /// </summary>
    public System.Collections.ArrayList m_SpFoot = new System.Collections.ArrayList();
	public System.Collections.ArrayList m_SpBody = new System.Collections.ArrayList();
	public System.Collections.ArrayList m_SpHairy = new System.Collections.ArrayList();
	public System.Collections.ArrayList m_SpFace = new System.Collections.ArrayList();
	public System.Collections.ArrayList m_SpEye1 = new System.Collections.ArrayList();
	public System.Collections.ArrayList m_SpEye2 = new System.Collections.ArrayList();
	public System.Collections.ArrayList m_SpMouth = new System.Collections.ArrayList();
	
	/// <summary>
	/// Columns 8 to 11 feed these lists as "part|sheepName" strings, with no duplicate check.
	/// </summary>
	public System.Collections.ArrayList m_SpFaceD = new System.Collections.ArrayList();
	public System.Collections.ArrayList m_SpHeadD = new System.Collections.ArrayList();
	public System.Collections.ArrayList m_SpBodyD = new System.Collections.ArrayList();
	public System.Collections.ArrayList m_SpFootD = new System.Collections.ArrayList();
	
	public string[,] m_PDdata;
	public JSONClass m_PDprs; 
	/// <summary>
	/// Same size as m_PDdata, and only its first m_PDCount rows are filled, in the order the sheep
	/// were added.
	/// </summary>
	public string[,] m_PDhave;
	private int m_PDCount;
    
	void Awake () {
		instance = this;

		LoadJSON();
	}

	void LoadJSON () {
		JSONClass _Data = (JSONClass)JSONNode.Parse((Resources.Load("Config/PaperDollList") as TextAsset).text);

		// The column count comes from row 0, so every row is expected to have that many entries.
		m_PDdata = new string[_Data["ListData"].Count,_Data["ListData"][0].Count];
		m_PDhave = new string[_Data["ListData"].Count,_Data["ListData"][0].Count];

		for (int i=0;i<_Data["ListData"].Count;i++)
			for (int ii=0;ii<_Data["ListData"][0].Count;ii++)
				m_PDdata[i,ii] = _Data["ListData"][i][ii];

		// Re-parses the PRS node so it can be indexed by sheep name and then by part name.
		m_PDprs = (JSONClass)JSONNode.Parse(_Data["PRS"].ToString());

	}

	public static void AddSOLtoPD (string i_SheepName) {
		bool _Check = false;
		// A sheep whose name already sits in column 0 of a filled row is skipped, so repeat calls
		// add nothing.
		for (int i=0;i<instance.m_PDCount;i++) {
			if (GetPDHave(i_SheepName,0) == i_SheepName) {
				_Check = true;
				break;
			}
		}
		if (!_Check) {
			// Fills row m_PDCount, which must stay below the table's row count or the write
			// throws.
			for (int i=0;i<instance.m_PDdata.GetLength(1);i++) {
				instance.m_PDhave[instance.m_PDCount,i] = GetPDData(i_SheepName,i);

				if (i == 1) {
					if (!instance.m_SpFoot.Contains(GetPDData(i_SheepName,i)) && GetPDData(i_SheepName,i) != string.Empty)
						instance.m_SpFoot.Add(GetPDData(i_SheepName,i));
				} else if (i == 2) {
					if (!instance.m_SpBody.Contains(GetPDData(i_SheepName,i)) && GetPDData(i_SheepName,i) != string.Empty)
						instance.m_SpBody.Add(GetPDData(i_SheepName,i));
				} else if (i == 3) {
					if (!instance.m_SpHairy.Contains(GetPDData(i_SheepName,i)) && GetPDData(i_SheepName,i) != string.Empty)
						instance.m_SpHairy.Add(GetPDData(i_SheepName,i));
				} else if (i == 4) {
					if (!instance.m_SpFace.Contains(GetPDData(i_SheepName,i)) && GetPDData(i_SheepName,i) != string.Empty)
						instance.m_SpFace.Add(GetPDData(i_SheepName,i));
				} else if (i == 5) {
					if (!instance.m_SpEye1.Contains(GetPDData(i_SheepName,i)) && GetPDData(i_SheepName,i) != string.Empty)
						instance.m_SpEye1.Add(GetPDData(i_SheepName,i));
				} else if (i == 6) {
					if (!instance.m_SpEye2.Contains(GetPDData(i_SheepName,i)) && GetPDData(i_SheepName,i) != string.Empty)
						instance.m_SpEye2.Add(GetPDData(i_SheepName,i));
				} else if (i == 7) {
					if (!instance.m_SpMouth.Contains(GetPDData(i_SheepName,i)) && GetPDData(i_SheepName,i) != string.Empty)
						instance.m_SpMouth.Add(GetPDData(i_SheepName,i));
				} else if (i == 8) {
					// For example, part "X" on sheep "A" is stored as "X|A", which
					// PaperDollItem.SetOpen splits back on '|'.
					if (GetPDData(i_SheepName,i) != string.Empty)
						instance.m_SpFaceD.Add(GetPDData(i_SheepName,i)+"|"+i_SheepName);
				} else if (i == 9) {
					if (GetPDData(i_SheepName,i) != string.Empty)
						instance.m_SpHeadD.Add(GetPDData(i_SheepName,i)+"|"+i_SheepName);
				} else if (i == 10) {
					if (GetPDData(i_SheepName,i) != string.Empty)
						instance.m_SpBodyD.Add(GetPDData(i_SheepName,i)+"|"+i_SheepName);
				} else if (i == 11) {
					if (GetPDData(i_SheepName,i) != string.Empty)
						instance.m_SpFootD.Add(GetPDData(i_SheepName,i)+"|"+i_SheepName);
				}
			}
			instance.m_PDCount ++;
		}
	}

	/// <summary>
	/// Searches column 0 in order. An unknown name leaves order at 0, so the cell comes from row 0.
	/// </summary>
	public static string GetPDData (string i_SheepName, int i_Content) {
		int order = 0;
		for (int i=0;i<instance.m_PDdata.GetLength(0);i++) {
			if (instance.m_PDdata[i,0] == i_SheepName) {
				order = i;
				break;
			}
		}

		if (instance.m_PDdata[order,i_Content] == "None" || instance.m_PDdata[order,i_Content] == null)
			return string.Empty;
		else 
			return instance.m_PDdata[order,i_Content];
	}

	/// <summary>
	/// This overload takes the row index directly and does no name lookup.
	/// </summary>
	public static string GetPDData (int i_SheepName, int i_Content) {
		if (instance.m_PDdata[i_SheepName,i_Content] == "None" || instance.m_PDdata[i_SheepName,i_Content] == null)
			return string.Empty;
		else 
			return instance.m_PDdata[i_SheepName,i_Content];
	}

	/// <summary>
	/// The entry must hold at least nine numbers: 0 to 2 are the local position, 3 to 5 the local
	/// Euler angles and 6 to 8 the local scale.
	/// </summary>
	public static void GetPDTransform (string i_SheepName, string i_PDName, Transform i_PDObj) {
		i_PDObj.localPosition = new Vector3(instance.m_PDprs[i_SheepName][i_PDName][0].AsFloat,instance.m_PDprs[i_SheepName][i_PDName][1].AsFloat,instance.m_PDprs[i_SheepName][i_PDName][2].AsFloat);
		i_PDObj.localEulerAngles = new Vector3(instance.m_PDprs[i_SheepName][i_PDName][3].AsFloat,instance.m_PDprs[i_SheepName][i_PDName][4].AsFloat,instance.m_PDprs[i_SheepName][i_PDName][5].AsFloat);
		i_PDObj.localScale = new Vector3(instance.m_PDprs[i_SheepName][i_PDName][6].AsFloat,instance.m_PDprs[i_SheepName][i_PDName][7].AsFloat,instance.m_PDprs[i_SheepName][i_PDName][8].AsFloat);
	}

	/// <summary>
	/// Searches only the first m_PDCount rows of m_PDhave. A name that is not found falls back to
	/// row 0.
	/// </summary>
	public static string GetPDHave (string i_SheepName, int i_Content) {
		int order = 0;
		for (int i=0;i<instance.m_PDCount;i++) {
			if (instance.m_PDhave[i,0] == i_SheepName) {
				order = i;
				break;
			}
		}
		
		if (instance.m_PDhave[order,i_Content] == "None" || instance.m_PDhave[order,i_Content] == null)
			return string.Empty;
		else 
			return instance.m_PDhave[order,i_Content];
	}
	
	/// <summary>
	/// Number of sheep added so far, which is also the next free row in m_PDhave.
	/// </summary>
	public static int GetPDCount {
		get { return instance.m_PDCount; }
	}
}
