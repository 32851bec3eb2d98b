/*
 * Holds scene-placed waypoint lists for four areas and answers whether a position lies inside the
 * polygon each list outlines. Reset fills the four Transform arrays in the editor from tagged,
 * numbered scene objects. Awake publishes the component as the static instance that every static
 * member reads, so none of them work before Awake. The Get*Point methods return a vertex position,
 * and the Is*Polygon methods run one even-odd crossing test on an array, treated as a closed
 * polygon in the x-y plane.
 */
using UnityEngine;

public class MovePath : MonoBehaviour {

	public static MovePath instance;

	/// <summary>
	/// Entry order is vertex order: consecutive entries, plus the last back to the first, form the
	/// polygon edges.
	/// </summary>
	public Transform[] m_PetSheepMovePoints;
	public Transform[] m_PastureRange;

	public Transform[] m_BakemonoRange;

	public Transform[] m_HeroSheepMovePoints;

	public bool m_ShowPath = true;
	public bool m_Loop = true;

	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor. Sizes come from tag
	/// counts, but elements are found by the name "Prefix (n)" for n from 1, so names must run from
	/// 1 to N without gaps. A missing name makes Find return null, and .transform then throws.
	/// </summary>
	void Reset () {
		m_PetSheepMovePoints = new Transform[GameObject.FindGameObjectsWithTag("MovePoint0").Length];
		m_PastureRange = new Transform[GameObject.FindGameObjectsWithTag("MovePoint1").Length];
		m_BakemonoRange = new Transform[GameObject.FindGameObjectsWithTag("MovePoint2").Length];
		m_HeroSheepMovePoints = new Transform[GameObject.FindGameObjectsWithTag("MovePoint3").Length];

		for (int i = 0; i < m_PetSheepMovePoints.Length; i++) {
			m_PetSheepMovePoints [i] = GameObject.Find ("SheepMovePoint (" + (i + 1) + ")").transform;
		}

		for (int i = 0; i < m_PastureRange.Length; i++) {
			m_PastureRange [i] = GameObject.Find ("EmDecorativeRange (" + (i + 1) + ")").transform;
		}

		for (int i = 0; i < m_BakemonoRange.Length; i++) {
			m_BakemonoRange [i] = GameObject.Find ("SolSheepMovePoint (" + (i + 1) + ")").transform;
		}

		for (int i = 0; i < m_HeroSheepMovePoints.Length; i++) {
			m_HeroSheepMovePoints [i] = GameObject.Find ("HeroSheepMovePoint (" + (i + 1) + ")").transform;
		}
	}


	void Awake () {
		instance = this;
	}

	//SheepMoveRange
	public static int SheepMoveLength {
		get { return instance.m_PetSheepMovePoints.Length; }
	}

	/// <summary>
	/// An index equal to the length is clamped to the last point, so 5 of 5 returns element 4;
	/// larger or negative indexes throw.
	/// </summary>
	public static Vector3 GetSheepMovePoint (int i_index) {
		if (i_index == SheepMoveLength) {
			return instance.m_PetSheepMovePoints [SheepMoveLength - 1].position;
		}
		return instance.m_PetSheepMovePoints [i_index].position;
	}

	/// <summary>
	/// Counts the edges crossed by a ray from i_Pos toward negative x, and an odd count means
	/// inside; z is ignored. For the square (0,0),(2,0),(2,2),(0,2) and the point (1,1), the left
	/// edge from (0,2) to (0,0) crosses at x=0&lt;1, which flips the flag to true. The right edge
	/// also straddles y=1 but lies at x=2&gt;1, so the result stays true. An empty array returns
	/// false.
	/// </summary>
	public static bool IsObjPosInSPPolygon (Vector3 i_Pos) {
		bool c = false;
		// Starting j at the last vertex makes the first edge checked the closing edge back to
		// vertex 0.
		int j = SheepMoveLength - 1;
		for (int i = 0; i < SheepMoveLength; i++) {
			// One endpoint must be strictly below the point's y and the other at or above it. A
			// shared vertex then counts once, and horizontal edges are skipped, which keeps the
			// division below from dividing by zero.
			if ((instance.m_PetSheepMovePoints [i].position.y < i_Pos.y && instance.m_PetSheepMovePoints [j].position.y >= i_Pos.y)
				|| (instance.m_PetSheepMovePoints [j].position.y < i_Pos.y && instance.m_PetSheepMovePoints [i].position.y >= i_Pos.y)) {
				// When both endpoints lie right of the point, any crossing is to its right, so the
				// division is skipped.
				if (instance.m_PetSheepMovePoints [i].position.x <= i_Pos.x
				    || instance.m_PetSheepMovePoints [j].position.x <= i_Pos.x) {
					// This is the x where the edge meets the point's height; a crossing left of
					// the point flips the flag.
					if (instance.m_PetSheepMovePoints [i].position.x + (i_Pos.y - instance.m_PetSheepMovePoints [i].position.y) 
						/ (instance.m_PetSheepMovePoints [j].position.y - instance.m_PetSheepMovePoints [i].position.y)
						* (instance.m_PetSheepMovePoints [j].position.x - instance.m_PetSheepMovePoints [i].position.x) < i_Pos.x) {
						c = !c;
					}
				}
			}
			j = i;
		}
		return c;
	}



	//EMDecorativeRange
	public static int EMDecorativeRange {
		get { return instance.m_PastureRange.Length; }
	}

	/// <summary>
	/// Clamps an index equal to the length the same way as GetSheepMovePoint.
	/// </summary>
	public static Vector3 GetEMDecorativeRangePoint (int i_index) {
		if (i_index == EMDecorativeRange) {
			return instance.m_PastureRange [EMDecorativeRange - 1].position;
		}
		return instance.m_PastureRange [i_index].position;
	}


	/// <summary>
	/// Same crossing test as IsObjPosInSPPolygon, over m_PastureRange.
	/// </summary>
	public static bool IsObjPosInEMPolygon (Vector3 i_Pos) {
		bool c = false;
		int j = EMDecorativeRange - 1;
		for (int i = 0; i < EMDecorativeRange; i++) {
			if ((instance.m_PastureRange [i].position.y < i_Pos.y && instance.m_PastureRange [j].position.y >= i_Pos.y)
				|| (instance.m_PastureRange [j].position.y < i_Pos.y && instance.m_PastureRange [i].position.y >= i_Pos.y)) {
				if (instance.m_PastureRange [i].position.x <= i_Pos.x
				    || instance.m_PastureRange [j].position.x <= i_Pos.x) {
					if (instance.m_PastureRange [i].position.x + (i_Pos.y - instance.m_PastureRange [i].position.y) 
						/ (instance.m_PastureRange [j].position.y - instance.m_PastureRange [i].position.y)
						* (instance.m_PastureRange [j].position.x - instance.m_PastureRange [i].position.x) < i_Pos.x) {
						c = !c;
					}
				}
			}
			j = i;
		}
		return c;
	}

	//SOLSheepMoveRange
	public static int SolSheepMoveLength {
		get { return instance.m_BakemonoRange.Length; }
	}


	/// <summary>
	/// Same crossing test as IsObjPosInSPPolygon, over m_BakemonoRange.
	/// </summary>
	public static bool IsObjPosInSOLPolygon (Vector3 i_Pos) {
		bool c = false;
		int j = SolSheepMoveLength - 1;
		for (int i = 0; i < SolSheepMoveLength; i++) {
			if ((instance.m_BakemonoRange [i].position.y < i_Pos.y && instance.m_BakemonoRange [j].position.y >= i_Pos.y)
				|| (instance.m_BakemonoRange [j].position.y < i_Pos.y && instance.m_BakemonoRange [i].position.y >= i_Pos.y)) {
				if (instance.m_BakemonoRange [i].position.x <= i_Pos.x
				    || instance.m_BakemonoRange [j].position.x <= i_Pos.x) {
					if (instance.m_BakemonoRange [i].position.x + (i_Pos.y - instance.m_BakemonoRange [i].position.y) 
						/ (instance.m_BakemonoRange [j].position.y - instance.m_BakemonoRange [i].position.y)
						* (instance.m_BakemonoRange [j].position.x - instance.m_BakemonoRange [i].position.x) < i_Pos.x) {
						c = !c;
					}
				}
			}
			j = i;
		}
		return c;
	}

	//HeroSheepMoveRange

	public static int HSDecorativeRange {
		get { return instance.m_HeroSheepMovePoints.Length; }
	}

	public static Vector3 GetHeroSheepPoint (int i_index) {
		if (i_index == HSDecorativeRange) {
			return instance.m_HeroSheepMovePoints [HSDecorativeRange - 1].position;
		}
		return instance.m_HeroSheepMovePoints [i_index].position;
	}

	/// <summary>
	/// Same crossing test as IsObjPosInSPPolygon, over m_HeroSheepMovePoints.
	/// </summary>
	public static bool IsObjPosInHSPolygon (Vector3 i_Pos) {
		bool c = false;
		int j = HSDecorativeRange - 1;
		for (int i = 0; i < HSDecorativeRange; i++) {
			if ((instance.m_HeroSheepMovePoints [i].position.y < i_Pos.y && instance.m_HeroSheepMovePoints [j].position.y >= i_Pos.y)
				|| (instance.m_HeroSheepMovePoints [j].position.y < i_Pos.y && instance.m_HeroSheepMovePoints [i].position.y >= i_Pos.y)) {
				if (instance.m_HeroSheepMovePoints [i].position.x <= i_Pos.x
				    || instance.m_HeroSheepMovePoints [j].position.x <= i_Pos.x) {
					if (instance.m_HeroSheepMovePoints [i].position.x + (i_Pos.y - instance.m_HeroSheepMovePoints [i].position.y) 
						/ (instance.m_HeroSheepMovePoints [j].position.y - instance.m_HeroSheepMovePoints [i].position.y)
						* (instance.m_HeroSheepMovePoints [j].position.x - instance.m_HeroSheepMovePoints [i].position.x) < i_Pos.x) {
						c = !c;
					}
				}
			}
			j = i;
		}
		return c;
	}

	void OnDrawGizmos () {
	}
}
