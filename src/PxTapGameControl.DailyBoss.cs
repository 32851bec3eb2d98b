/*
 * Coroutines and click handlers here stage the daily boss fight and the return to normal levels.
 * EnterDailyBoss grows a shadow effect, flings the current monster off screen, drops the selected
 * boss in, sets its HP, reward and timer, and starts BossTime. ExitDailyBoss, TimeOverBoss and
 * BossGo each fade the current monster toward m_BossExitPos. The first two then refresh the level
 * labels from m_isType and restart NextBakemono; BossGo calls OnNextLevel instead. Flags such as
 * m_isPlayBoss, m_DailyBossScene, m_isType and PXSave.instance.IsKillBoss carry state between
 * these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;


public partial class PxTapGameControl : MonoBehaviour {

	IEnumerator EnterDailyBoss(int i_type)
	{
		WoolControl.Set(0);

		// The boss is picked by DailyBoss modulo the array length, so DailyBoss 7 with three
		// bosses picks index 1.
		Bakemono _NowShowBoss = m_LevelBakemono.m_DailyBoss[(int)PXSave.instance.DailyBoss%m_LevelBakemono.m_DailyBoss.Length];

		m_isPlayBoss = true;

		_NowShowBoss.transform.localScale = _NowShowBoss.m_BossSize;
		_NowShowBoss.SetAnim (Bakemono.SheepState.Feed);
		_NowShowBoss.SetSheepAlphaCurve (1);

		GFXS _BossEffect = ObjectPool.instance.GetObj<GFXS> ("ShadowBoss");
		
		if (_BossEffect != null) {
			_BossEffect.SetScale(Vector3.zero);

			_BossEffect.SetOpen(m_NowBakemono.transform.position);
		}
		float _Size = _NowShowBoss.m_BossSize.x;
		
		// The effect scale grows by 0.65 per second of deltaTime, so a boss size of 2 takes about
		// 3.1 seconds to reach.
		for(float i =0; i <_Size; i+=Time.deltaTime*0.65f)
		{
			i = Mathf.Min(_Size, i);
			if (_BossEffect != null)
				_BossEffect.SetScale(new Vector3(i,i,i));
			yield return new WaitForFixedUpdate();
		}
		if (m_NowBakemono != null)
			m_NowBakemono.SetAnim (Bakemono.SheepState.Shock);

		if (m_NowBakemono != null)
			m_NowBakemono.SetPhiz (Bakemono.SheepPhiz.Phiz08);

		MasterAudio.PlaySoundAndForget ("BossShow");
	
		yield return new WaitForSeconds (0.9f);

		m_NowBakemono.SetAnim (Bakemono.SheepState.Idel);

		// The boss starts above the screen at y 25 and moves toward m_FixedPos at 45 units per
		// second. MoveTowards lands exactly on the target, so the distance reaches 0 and the loop
		// ends.
		_NowShowBoss.transform.position = new Vector3 (0,25f,0);
		_NowShowBoss.Open ();

		while (Vector3.Distance (_NowShowBoss.transform.localPosition, _NowShowBoss.m_FixedPos) > 0) {
			_NowShowBoss.transform.localPosition = Vector3.MoveTowards(_NowShowBoss.transform.position , _NowShowBoss.m_FixedPos , 45 * Time.deltaTime);
			yield return new WaitForEndOfFrame();		
		}

		MasterAudio.PlaySoundAndForget ("WeekBossShow");
		Wobble ();
		if (_BossEffect != null)
			_BossEffect.SetClose ();
		
		// _MaxSize is five times the starting scale. At the start the distance ratio is 1, so the
		// scale equals the original. On arrival it is _MaxSize/5 + _MaxSize - 1; a scale of 1 ends
		// at 5. The per-frame spin rises from 0 to 500 degrees as the monster nears (-25, 15, 0).
		// If it already sits there, the loop is skipped and _MaxDis is never used as a divisor.
		float _MaxSize = m_NowBakemono.transform.localScale.x * 5;
		float _MaxDis = Vector3.Distance (m_NowBakemono.transform.localPosition, new Vector3 (-25, 15, 0));

		while (Vector3.Distance (m_NowBakemono.transform.localPosition, new Vector3 (-25, 15, 0)) > 0) {
			float _nowSize = _MaxSize/5 + (_MaxSize-1) * (1 - Vector3.Distance (m_NowBakemono.transform.localPosition, new Vector3 (-25, 15, 0))/_MaxDis);
			m_NowBakemono.transform.localPosition = Vector3.MoveTowards(m_NowBakemono.transform.position , new Vector3(-25,15,0) , 40 * Time.deltaTime);
			m_NowBakemono.transform.localScale = new Vector3 (_nowSize,_nowSize,_nowSize);

			m_NowBakemono.transform.Rotate (new Vector3 (0, 0, 500 * (1 - Vector3.Distance (m_NowBakemono.transform.localPosition, new Vector3 (-25, 15, 0)) / _MaxDis)));

			yield return new WaitForEndOfFrame();		
		}
		m_NowBakemono.transform.localRotation = new Quaternion (0,0,0,0);

		yield return new WaitForEndOfFrame ();

		if (m_NowBakemono != null)
			m_NowBakemono.Close ();

		yield return new WaitForSeconds (0.5f);
		
		// From here m_NowBakemono refers to the boss, so all later hit and exit logic acts on it.
		m_NowBakemono = _NowShowBoss;
		
		// The timer base of 30 is scaled by 1 + m_BossTime_AD/100.
		m_BossTimeCount = 30 * (1 + ArtifactForm.instance.m_BossTime_AD/100);
		m_Clontrol.m_BossTimeBar.fillAmount = 1;
		m_Clontrol.m_BossTimeTxtObj.SetActive (true);

		m_Clontrol.m_BakemonoName.text = TextLocalization.Language.text (m_NowBakemono.name);

		// When the lookup returns the key unchanged, the multiplier defaults to 1; otherwise the
		// localized text is parsed as a double.
		if(TextLocalization.Language.text("MonsterHpX") != "MonsterHpX")
		{
			m_BakemonoHpX = double.Parse(TextLocalization.Language.text("MonsterHpX"));
		}
		else
		{
			m_BakemonoHpX = 1;}

		if(TextLocalization.Language.text("MonsterHpY") != "MonsterHpY")
			m_BakemonoHpY = double.Parse(TextLocalization.Language.text("MonsterHpY"));
		else
			m_BakemonoHpY = 1;

		if(TextLocalization.Language.text("MonsterHpZ") != "MonsterHpZ")
			m_BakemonoHpZ = double.Parse(TextLocalization.Language.text("MonsterHpZ"));
		else
			m_BakemonoHpZ = 1;

		// With level 0 and all multipliers at 1, this gives 18.5 * 1.57^11, about 2643 HP. The
		// first exponent caps at 156, which is reached at level 145. The 1.17 factor only applies
		// above level 145.
		m_BossHP = 18.5 * m_BakemonoHpX * System.Math.Pow (1.57 * m_BakemonoHpY, System.Math.Min (PXSave.instance.DailyBossHPLevel+11, 156)) *
			System.Math.Pow (1.17 * m_BakemonoHpZ, System.Math.Max (0, PXSave.instance.DailyBossHPLevel - 145));

		m_AllBossHP = m_BossHP;
		// The reward rate rises 0.00045 per level, capped at level 150. At level 0 it is ceil(2643
		// * 0.02045) = 55.
		m_BossMoney = System.Math.Ceiling(m_AllBossHP * (0.02 +0.00045 * (Mathf.Min(PXSave.instance.DailyBossHPLevel + 1, 150))));
		
		m_Clontrol.m_BakemonoHP.text = ACValue.instance.SetString (m_BossHP) + " HP";
		m_Clontrol.m_BakemonoHPBar.fillAmount = 1;
		_NowShowBoss.SetData (i_type, m_BossHP, m_BossMoney);
		
		m_Clontrol.m_LevelPointLabel.text = "Boss";
		m_Clontrol.m_LevelLabel.text ="Daily";
		
		m_BossAttackCount = 0;
		m_NewAttackSlideShowTime = 0;
		
		// BossTime starts before the HP bar, exit button and touch panel are shown 0.1 seconds
		// later.
		StartCoroutine (BossTime ());
		yield return new WaitForSeconds (0.1f);

		m_Clontrol.m_BakemonoHPUI.SetActive (true);
		m_Clontrol.m_ExitDailyBut.SetActive (true);
		if(!m_isEditEM)
			m_TouchPanel.SetActive (true);
	}
	void OnExitDailyClick(GameObject i_go)
	{
		// Outside the daily boss scene, the click only hides the exit button.
		if (m_DailyBossScene) {

			if((int)m_NewAttackSlideEffectMax > 0)
			{
				NewAttackSlideEffect AttackEffect = ObjectPool.instance.GetObj<NewAttackSlideEffect> ("SlideAttack1");
				AttackEffect.Close();
				m_NewAttackSlideEffectMax = 0;
				m_NewAttackSlideShowTime = 0;
			}
			
			m_isKillPet = false;
			
			m_DailyBossScene = false;
			
			m_TouchPanel.SetActive (false);
			
			m_isPlayBoss = false;

			m_Clontrol.m_BakemonoHPUI.GetComponent<UIWidget>().alpha = 0;


			m_Clontrol.m_ExitDailyBut.SetActive (false);
			
			// m_isType 2 means level points reached their maximum, so a level boss comes next; 0
			// means a normal monster. ExitDailyBoss and NextBakemono both read this.
			if((int)m_LevelPoint == (int)m_LevelPointMax)
			{
				m_isType = 2;
			}
			else
			{
				m_isType = 0;
			}

			int _level =(int)PXSave.instance.NowLevel+1;
			int _random =(int)PXSave.instance.NowLevel % 5;
			// The scene index cycles through 10 groups of 5 levels, so NowLevel 23 gives 4.
			int _scenes = ((int) PXSave.instance.NowLevel/5) %10;

			StopCoroutine(BossTime());
			StartCoroutine(ExitDailyBoss(_scenes));

		}else {
			m_Clontrol.m_ExitDailyBut.SetActive (false);
		}
	}
	IEnumerator ExitDailyBoss(int i_scenes)
	{
		m_NowBakemono.Nigero ();
		yield return new WaitForSeconds (0.1f);
		Vector3 _JibunPos = m_NowBakemono.transform.localPosition;

		float timer = 0;

		// timer grows 0.3 per second, so the slide to m_BossExitPos and the fade from alpha 1 to 0
		// take about 3.3 seconds.
		while (timer <= 1)
		{
			m_NowBakemono.transform.localPosition = Vector3.Lerp(_JibunPos, m_BossExitPos.transform.localPosition, timer);
			m_NowBakemono.SetSheepAlphaCurve (1 - timer);
			yield return new WaitForFixedUpdate();
			timer += Time.deltaTime * 0.3f;
			
		}
		if (m_NowBakemono != null)
			m_NowBakemono.Close ();

		// m_DailyBossUpdate at 1 or more plays the kill story, otherwise the fail story. The
		// coroutine then waits until no story is playing.
		if (m_DailyBossUpdate >= 1)
			StoryControl.instance.SheepBossKill();
		else
			StoryControl.instance.SheepBossFail();
		yield return new WaitWhile (() => StoryControl.GetIsPlayStory);
		
		if(PXSave.instance.IsKillBoss){
			m_Clontrol.m_BossBut.SetActive (true);
		}
		int _level = (int)PXSave.instance.NowLevel +1;

		if(m_isType != 2)
		{
			m_Clontrol.m_LevelPointLabel.text = m_LevelPoint + " / " +m_LevelPointMax;
			m_Clontrol.m_LevelLabel.text =((int)PXSave.instance.NowLevel+1).ToString ();
		}
		else{
			// A displayed level divisible by 5 shows the POWER boss label, any other the MINI
			// label. NowLevel 9 gives level 10 and therefore POWER.
			if(m_isType == 2 && _level%5 != 0)
			{
				m_Clontrol.m_LevelPointLabel.text = "BOSS";
				m_Clontrol.m_LevelLabel.text = "MINI";
			}
			else if(m_isType == 2 && _level%5 == 0)
			{
				m_Clontrol.m_LevelPointLabel.text = "BOSS" ;
				m_Clontrol.m_LevelLabel.text = "POWER";
			}
		}
		StartCoroutine (NextBakemono (m_isType));
		
		BeforeReportBattle ();
	}

	/// <summary>
	/// This sets m_LevelPoint one short of its maximum and m_isType to 0, so a normal monster
	/// follows. With IsKillBoss set, the boss button's next click takes the BossGo branch.
	/// </summary>
	void OverBoss()
	{
		PXSave.instance.IsKillBoss = true;
		m_TouchPanel.SetActive (false);
			
		if(m_Clontrol.m_BossBut.activeInHierarchy)
		{
			m_Clontrol.m_BossBut.SetActive (false);
		}

		m_LevelPoint = m_LevelPointMax - 1;
		m_isType = 0;

		int _level =(int)PXSave.instance.NowLevel +1;
		int _random =(int)PXSave.instance.NowLevel % 5;
		int _scenes = ((int) PXSave.instance.NowLevel/5) %10;

		StartCoroutine(TimeOverBoss(_scenes));
	}

	IEnumerator TimeOverBoss(int i_scenes)
	{
		// Only a boss gets the fade-out; a normal monster skips straight to the label refresh.
		if (m_NowBakemono.m_isBoss) {
			m_NowBakemono.Nigero ();
			yield return new WaitForSeconds (0.1f);
			
			Vector3 _JibunPos = m_NowBakemono.transform.localPosition;
			
			float timer = 0;
			
			while (timer <= 1) {
				m_NowBakemono.transform.localPosition = Vector3.Lerp (_JibunPos, m_BossExitPos.transform.localPosition, timer);
				m_NowBakemono.SetSheepAlphaCurve (1 - timer);
				yield return new WaitForFixedUpdate ();
				timer += Time.deltaTime * 0.3f;				
			}
			if (m_NowBakemono != null)
				m_NowBakemono.Close ();
		}

		int _level =(int)PXSave.instance.NowLevel+1;
		if(m_isType != 2)
		{
			m_Clontrol.m_LevelPointLabel.text = m_LevelPoint + " / " +m_LevelPointMax;
			m_Clontrol.m_LevelLabel.text =((int)PXSave.instance.NowLevel+1).ToString ();
		}
		else{
			if(m_isType == 2 && _level%5 != 0)
			{
				m_Clontrol.m_LevelPointLabel.text = "BOSS";
				m_Clontrol.m_LevelLabel.text = "MINI";
			}
			else if(m_isType == 2 && _level%5 == 0)
			{
				m_Clontrol.m_LevelPointLabel.text = "BOSS" ;
				m_Clontrol.m_LevelLabel.text = "POWER";
			}
		}
		StartCoroutine (NextBakemono (m_isType));

	}

	/// <summary>
	/// BossGo uses the same 3.3-second fade as ExitDailyBoss, then advances the level through
	/// OnNextLevel.
	/// </summary>
	IEnumerator BossGo()
	{
		m_NowBakemono.Nigero ();
		yield return new WaitForSeconds (0.1f);

		Vector3 _JibunPos = m_NowBakemono.transform.localPosition;
		
		float timer = 0;
		
		while (timer <= 1) {
			m_NowBakemono.transform.localPosition = Vector3.Lerp (_JibunPos, m_BossExitPos.transform.localPosition, timer);
			m_NowBakemono.SetSheepAlphaCurve (1 - timer);
			yield return new WaitForFixedUpdate ();
			timer += Time.deltaTime * 0.3f;				
		}
		if (m_NowBakemono != null)
			m_NowBakemono.Close ();

		OnNextLevel ();


	}


	void OnBossButClick(GameObject go)
	{
		m_TouchPanel.SetActive (false);
		m_Clontrol.m_BossBut.SetActive (false);
		
		m_Clontrol.m_BakemonoHPUI.GetComponent<UIWidget>().alpha = 0;
		// With IsKillBoss set, the click clears it and leaves through BossGo. Otherwise the
		// current monster is stored in m_NotKillBoss, the boss flags are cleared and OverBoss
		// runs.
		if(PXSave.instance.IsKillBoss)
		{
			m_isReturnBoss = true;
			PXSave.instance.IsKillBoss = false;
			StartCoroutine(BossGo());
		}
		else{
			if((int)m_NewAttackSlideEffectMax >= 1)
			{
				NewAttackSlideEffect AttackEffect = ObjectPool.instance.GetObj<NewAttackSlideEffect> ("SlideAttack1");
				if(AttackEffect != null)
				{
					AttackEffect.Close();
				}
				m_NewAttackSlideEffectMax = 0;
			}

			m_NotKillBoss = m_NowBakemono;
			m_isKillPet = false;
			m_isPlayBoss = false;
			m_isReturnBoss = false;
			OverBoss ();
		}

		
	}
	/// <summary>
	/// This waits until m_isEranBossSOL clears, resets the monster type to 0 and frees unused
	/// assets. It then rebuilds the monster set for i_scenes before spawning the next monster.
	/// </summary>
	IEnumerator ExChangeWait(int i_scenes, int i_level)
	{
		yield return new WaitWhile (() => m_isEranBossSOL);
		m_BakemonoType =0;
		Resources.UnloadUnusedAssets();
		m_LevelBakemono.BakamonoInit (i_scenes, m_BakemonoType);
		yield return new WaitForSeconds (0.2f);
		StartCoroutine (NextBakemono (m_isType));
	}
}
