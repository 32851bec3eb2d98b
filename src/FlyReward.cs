/*
 * Moves a clickable reward creature through a state machine held in m_State. Show places it at
 * m_InPos and a coroutine fades it in (-1 to 0). Update then walks it to m_OutPos (0), around the
 * MovePath sheep points (1) and back to m_InPos (2), and a fade-out returns it to -1 (3). A click
 * in any state from 0 up calls OnOpenReward, which hides the creature and rolls a weighted reward.
 * While PxTapGameControl.m_isReward is false, Update only hides the creature.
 */
using UnityEngine;

public class FlyReward : MonoBehaviour
{
	private enum MoveDirection
	{
		Left,
		Right
	}

	/// <summary>
	/// A value of 0 gives a left walk in double mode and enables BuffBall; a value of 2 or more
	/// keeps the creature on the path with no lap counting.
	/// </summary>
	public int m_RWNumber;

	public GameObject m_Bakemono;

	public Transform m_OutPos;

	public Transform m_InPos;

	public Animator m_BA;

	public HeroSkill[] m_HeroSkill;

	/// <summary>
	/// Weights of the reward bands: a roll in [0, sum] is split into skill, coin and (BuffBall
	/// only) gem ranges, in that order.
	/// </summary>
	public float m_addSkill;

	public float m_addCoin;

	public float m_addGem;

	private bool m_DoubleRW;

	private int m_RingCount;

	private int m_PosIndex;

	private MoveDirection m_Direction;

	private SpriteRenderer[] m_Renderers;

	/// <summary>
	/// Number of laps walked before the creature returns; Show sets m_RingCount to points per lap
	/// times this value.
	/// </summary>
	public int m_Ring = 2;

	/// <summary>
	/// -1 also covers the fade-in, so clicks are ignored until it ends, while state 3 (fade-out)
	/// still accepts them.
	/// </summary>
	private int m_State = -1;

	private float m_Speed = 3f;

	public void Init()
	{
		m_Bakemono.SetActive(false);
		m_Renderers = new SpriteRenderer[m_Bakemono.GetComponentsInChildren<SpriteRenderer>().Length];
		m_Renderers = m_Bakemono.GetComponentsInChildren<SpriteRenderer>();
	}

	private void Update()
	{
		if (!PxTapGameControl.instance.m_isReward)
		{
			m_Bakemono.SetActive(false);
		}
		else
		{
			if (m_State < 0)
			{
				return;
			}
			if (m_State == 0)
			{
				if (Vector3.Distance(m_Bakemono.transform.position, m_OutPos.position) > 0f)
				{
					// Faces the target by flipping horizontally: x scale is -1 when the target
					// lies to the right.
					if (m_Bakemono.transform.position.x < m_OutPos.position.x)
					{
						m_Bakemono.transform.localScale = new Vector3(-1f, 1f, 1f);
					}
					else
					{
						m_Bakemono.transform.localScale = new Vector3(1f, 1f, 1f);
					}
					m_Bakemono.transform.position = Vector3.MoveTowards(m_Bakemono.transform.position, m_OutPos.position, Time.deltaTime * m_Speed);
				}
				else
				{
					// In double mode, m_RWNumber 0 walks left from index 1 and any other value
					// walks right from the last index; otherwise the direction is random.
					if (m_DoubleRW)
					{
						if (m_RWNumber == 0)
						{
							m_Direction = MoveDirection.Left;
							m_PosIndex = 1;
						}
						else
						{
							m_Direction = MoveDirection.Right;
							m_PosIndex = MovePath.SheepMoveLength - 1;
						}
					}
					else
					{
						m_Direction = (MoveDirection)Random.Range(0, 2);
						m_PosIndex = ((m_Direction != 0) ? (MovePath.SheepMoveLength - 1) : 1);
					}
					m_State = 1;
				}
			}
			else if (m_State == 1)
			{
				if (m_Bakemono.transform.position.x < MovePath.GetSheepMovePoint(m_PosIndex).x)
				{
					m_Bakemono.transform.localScale = new Vector3(-1f, 1f, 1f);
				}
				else
				{
					m_Bakemono.transform.localScale = new Vector3(1f, 1f, 1f);
				}
				m_Bakemono.transform.position = Vector3.MoveTowards(m_Bakemono.transform.position, MovePath.GetSheepMovePoint(m_PosIndex), Time.deltaTime * m_Speed);
				if (Vector3.Distance(m_Bakemono.transform.position, MovePath.GetSheepMovePoint(m_PosIndex)) <= 0f)
				{
					// Each point reached counts m_RingCount down, so with 10 points and m_Ring 2
					// the creature leaves after 20 points.
					if (m_RWNumber < 2)
					{
						m_RingCount--;
					}
					m_PosIndex += ((m_Direction != 0) ? (-1) : 1);
					if (m_PosIndex < 0)
					{
						m_PosIndex = MovePath.SheepMoveLength - 1;
					}
					else if (m_PosIndex >= MovePath.SheepMoveLength)
					{
						m_PosIndex = 0;
					}
					if (m_RWNumber < 2 && m_RingCount <= 0)
					{
						m_State = 2;
					}
				}
			}
			else if (m_State == 2)
			{
				if (Vector3.Distance(m_Bakemono.transform.position, m_InPos.position) > 0f)
				{
					if (m_Bakemono.transform.position.x < m_InPos.position.x)
					{
						m_Bakemono.transform.localScale = new Vector3(-1f, 1f, 1f);
					}
					else
					{
						m_Bakemono.transform.localScale = new Vector3(1f, 1f, 1f);
					}
					m_Bakemono.transform.position = Vector3.MoveTowards(m_Bakemono.transform.position, m_InPos.position, Time.deltaTime * m_Speed);
				}
				else
				{
					m_State = 3;
					StartCoroutine(RWAplhaAnimator());
				}
			}
		}
	}

	public void Show(int i_a)
	{
		m_RingCount = MovePath.SheepMoveLength * m_Ring;
		// An i_a above 1 makes m_RWNumber fix the walk direction.
		m_DoubleRW = ((i_a > 1) ? true : false);
		if (m_Renderers == null)
		{
			Init();
		}
		for (int i = 0; i < m_Renderers.Length; i++)
		{
			m_Renderers[i].color = new Color(1f, 1f, 1f, 0f);
		}
		m_Bakemono.transform.position = m_InPos.position;
		// Starts fully transparent. The coroutine fades in only when m_State is -1; otherwise it
		// only clears the run flag.
		StartCoroutine(RWAplhaAnimator());
	}

	private System.Collections.IEnumerator RWAplhaAnimator()
	{
		// "run" stays off during either fade and is turned on only after the fade-in completes.
		m_BA.SetBool("run", false);
		if (m_State == -1)
		{
			m_Bakemono.SetActive(true);
			// Alpha rises with Time.deltaTime over about one second; the pass after the loop sets
			// exactly 1, since the loop stops short of it.
			for (float i = 0f; i < 1f; i += Time.deltaTime)
			{
				int x = 0;
				while (x < m_Renderers.Length)
				{
					m_Renderers[x].color = new Color(1f, 1f, 1f, i);
					x++;
				}
				yield return new WaitForEndOfFrame();
			}
			{
				int x2 = 0;
				while (x2 < m_Renderers.Length)
				{
					m_Renderers[x2].color = new Color(1f, 1f, 1f, 1f);
					x2++;
				}
			}
			m_State = 0;
			m_BA.SetBool("run", true);
		}
		else if (m_State == 3)
		{
			for (float i2 = 1f; i2 >= 0f; i2 -= Time.deltaTime)
			{
				int x3 = 0;
				while (x3 < m_Renderers.Length)
				{
					m_Renderers[x3].color = new Color(1f, 1f, 1f, i2);
					x3++;
				}
				yield return new WaitForEndOfFrame();
			}
			{
				int x4 = 0;
				while (x4 < m_Renderers.Length)
				{
					m_Renderers[x4].color = new Color(1f, 1f, 1f, 0f);
					x4++;
				}
			}
			m_Bakemono.SetActive(false);
			m_State = -1;
		}
	}

	public void OnOpenReward()
	{
		if (m_State >= 0)
		{
			DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Touchmoney");
			PXSave instance = PXSave.instance;
			instance.TouchRewardCount = (GameSecurity.safeInt)((int)instance.TouchRewardCount + 1);
			PXSave instance2 = PXSave.instance;
			instance2.Daily_TouchRewardCount = (GameSecurity.safeDouble)((double)instance2.Daily_TouchRewardCount + 1.0);
			GFX obj = ObjectPool.instance.GetObj<GFX>("RewardBoom");
			obj.Setup(m_Bakemono.transform.position);
			m_State = -1;
			m_Bakemono.SetActive(false);
			// BuffBall, with its gem and panel rewards, is used only when m_VIPvodeo is false and
			// m_RWNumber is 0.
			if (!PxTapGameControl.instance.m_VIPvodeo)
			{
				if (m_RWNumber == 0)
				{
					BuffBall();
				}
				else
				{
					BuffBallNot();
				}
			}
			else
			{
				BuffBallNot();
			}
		}
	}

	private void BuffBallNot()
	{
		// Float Random.Range includes both ends. The skill band is (0, m_addSkill] and the coin
		// band runs up to m_addSkill + m_addCoin.
		float value = Random.Range(0f, m_addSkill + m_addCoin);
		int skill = 0;
		if (value > 0f && value <= m_addSkill)
		{
			// Integers 1 to 8364 split into four bands of 2091 values, so skills 1 to 4 are
			// equally likely.
			int roll = Random.Range(1, 8365);
			if (roll <= 2091)
			{
				skill = 1;
			}
			else if (roll > 2091 && roll <= 4182)
			{
				skill = 2;
			}
			else if (roll > 4182 && roll <= 6273)
			{
				skill = 3;
			}
			else if (roll > 6273 && roll <= 8364)
			{
				skill = 4;
			}
			int first = skill;
			// If the chosen skill is in state 2 or 4 it steps through 2..4 until a usable one is
			// found; returning to the start, or passing 4 when starting from 1, gives skill 0.
			while (HeroSkillForm.GetSkillState(skill) == 2 || HeroSkillForm.GetSkillState(skill) == 4)
			{
				if (skill == 4)
				{
					if (first == 1)
					{
						skill = 0;
						break;
					}
					skill = 2;
				}
				else
				{
					skill++;
				}
				if (skill == first)
				{
					skill = 0;
					break;
				}
			}
			if (skill == 0)
			{
				// Moves value just above the skill band so it is tested against the coin band; it
				// lands there only when m_addCoin is at least 1.
				value = m_addSkill + 1f;
			}
		}
		if (value > 0f && value <= m_addSkill)
		{
			m_HeroSkill[skill].BuffSkill();
			return;
		}
		if (value > m_addSkill && value <= m_addSkill + m_addCoin)
		{
			// The spray count is ceil(m_BossMoney * 10), capped at 6. The amount adds the pet and
			// server percentages, e.g. m_BossMoney 0.25 with 20 percent gives 3 × 1.2 = 3.6.
			int sprayCount = ((!(PxTapGameControl.instance.m_BossMoney * 10.0 < 6.0)) ? 6 : ((int)System.Math.Ceiling(PxTapGameControl.instance.m_BossMoney * 10.0)));
			SprayCGValue.instance.SetCoin(sprayCount, System.Math.Ceiling(PxTapGameControl.instance.m_BossMoney * 10.0) * (1.0 + (PetForm.GetPetSkillCoin() + (double)HeroForm.instance.m_AddCoinServerBuff) / 100.0), GetBakemonoPosition());
			FloatTextPanel.FloatShow(ACValue.instance.SetString(System.Math.Ceiling(PxTapGameControl.instance.m_BossMoney * 10.0)), 20, 1, m_Bakemono.transform.position / PxTapGameControl.instance.m_SheepCamera.orthographicSize, 3f, 2f, new Vector3(0f, 200f, 0f));
		}
	}

	private void BuffBall()
	{
		float value = Random.Range(0f, m_addSkill + m_addGem + m_addCoin);
		int skill = 0;
		if (value > 0f && value <= m_addSkill)
		{
			// Integers 1 to 9998: skills 1 to 4 get 2091 values each, and skill 5 gets the last
			// 1634, which opens the reward panel instead of a buff.
			int roll = Random.Range(1, 9999);
			if (roll <= 2091)
			{
				skill = 1;
			}
			else if (roll > 2091 && roll <= 4182)
			{
				skill = 2;
			}
			else if (roll > 4182 && roll <= 6273)
			{
				skill = 3;
			}
			else if (roll > 6273 && roll <= 8364)
			{
				skill = 4;
			}
			else if (roll > 8364 && roll <= 9998)
			{
				skill = 5;
			}
			int first = skill;
			// Same skip loop as in BuffBallNot, but wrapping at 5. For example, starting at 3 with
			// 3, 4, 5 and 2 all blocked, it comes back to 3 and gives 0.
			while (HeroSkillForm.GetSkillState(skill) == 2 || HeroSkillForm.GetSkillState(skill) == 4)
			{
				if (skill == 5)
				{
					if (first == 1)
					{
						skill = 0;
						break;
					}
					skill = 2;
				}
				else
				{
					skill++;
				}
				if (skill == first)
				{
					skill = 0;
					break;
				}
			}
			if (skill == 0)
			{
				// Pushes value past the skill band, into the coin band, or into the gem band when
				// m_addCoin is below 1, provided the weights reach that far.
				value = m_addSkill + 1f;
			}
		}
		if (value > 0f && value <= m_addSkill)
		{
			if (skill == 5)
			{
				PxTapGameControl.instance.m_RewardPanelUI.OpenUI("skill", 0.0);
			}
			else
			{
				m_HeroSkill[skill].BuffSkill();
			}
		}
		else if (value > m_addSkill && value <= m_addSkill + m_addCoin)
		{
			// Rolls 1 to 7685 spray coins as in BuffBallNot; 7686 to 9998 open the coin panel with
			// m_BossMoney × 50 plus the same percentage bonus.
			int roll = Random.Range(1, 9999);
			if (roll <= 7685)
			{
				int sprayCount = ((!(PxTapGameControl.instance.m_BossMoney * 10.0 < 6.0)) ? 6 : ((int)System.Math.Ceiling(PxTapGameControl.instance.m_BossMoney * 10.0)));
				SprayCGValue.instance.SetCoin(sprayCount, System.Math.Ceiling(PxTapGameControl.instance.m_BossMoney * 10.0) * (1.0 + (PetForm.GetPetSkillCoin() + (double)HeroForm.instance.m_AddCoinServerBuff) / 100.0), GetBakemonoPosition());
				FloatTextPanel.FloatShow(ACValue.instance.SetString(System.Math.Ceiling(PxTapGameControl.instance.m_BossMoney * 10.0) * (1.0 + (PetForm.GetPetSkillCoin() + (double)HeroForm.instance.m_AddCoinServerBuff) / 100.0)), 20, 1, m_Bakemono.transform.position / PxTapGameControl.instance.m_SheepCamera.orthographicSize, 3f, 2f, new Vector3(0f, 200f, 0f));
			}
			else if (roll > 7685 && roll <= 9999)
			{
				PxTapGameControl.instance.m_RewardPanelUI.OpenUI("coin", PxTapGameControl.instance.m_BossMoney * 50.0 * (1.0 + (PetForm.GetPetSkillCoin() + (double)HeroForm.instance.m_AddCoinServerBuff) / 100.0));
			}
		}
		else if (value > m_addSkill + m_addCoin && value <= m_addSkill + m_addCoin + m_addGem)
		{
			PxTapGameControl.instance.m_RewardPanelUI.OpenUI("gem", 0.0);
		}
	}

	private Vector3 GetBakemonoPosition()
	{
		Vector3 result = m_Bakemono.transform.position;
		// Divides x and y by the sheep camera's orthographic size and keeps z: size 5 turns (2.5,
		// -1, 0) into (0.5, -0.2, 0).
		result.x /= PxTapGameControl.instance.m_SheepCamera.orthographicSize;
		result.y /= PxTapGameControl.instance.m_SheepCamera.orthographicSize;
		return result;
	}

	private void OnDrawGizmos()
	{
	}
}
