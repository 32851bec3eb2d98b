/*
 * Holds the battle background: Init publishes the component as the static instance, LoadLevel
 * instantiates the map prefab under m_MapList at unit local scale and opens it, and ExitLevel
 * destroys it.
 */
using UnityEngine;


public class LevelSceneBG : MonoBehaviour
{

	public static LevelSceneBG instance;

	public BattleMapItem m_NowBGT;
	public Transform m_MapList;

	public UISprite m_Reflective;

	//boss出現前の警告
	public UISprite m_LevelMassageFrom;//文章が入る場所
	public UILabel m_LevelMassageTxt;
	public GameObject m_Warning;

	public SpriteRenderer m_SkillMask;//画面全体を覆う為のマスク

	public void Init ()
	{
		instance = this;
	}

	public void LoadLevel()
	{
		m_NowBGT = Instantiate(Resources.Load<BattleMapItem>("Map/SheepMap") ,Vector3.zero, Quaternion.identity, m_MapList);
		m_NowBGT.transform.localScale = Vector3.one;
		m_NowBGT.OpenMap();
	}

	public void ExitLevel()
	{
		if (m_NowBGT != null) {
			Destroy (m_NowBGT.gameObject);
		}
	}


}
