using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mall; it names the buff items that PXSave.FetchItem looks for.
/// </summary>
public class P5UI_210_Mall : MonoBehaviour {

	// Which items raise coins or experience is not known yet.
	public static List<string> coinUp {
		get { throw new NotImplementedException(); }
	}

	public static List<string> xpUp {
		get { throw new NotImplementedException(); }
	}
}
