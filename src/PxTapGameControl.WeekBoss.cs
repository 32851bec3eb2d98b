/*
 * Runs the weekly and activity boss fight inside the tap game controller. EnterWeekBoss clears
 * attack effects and pets, loads the selected boss's HP and plays one of two entrances. The
 * server's draw reply reaches OnKillWeekBoss, which may spend the HP item and then opens the
 * results screen, offering a retry prompt on network errors. m_WeekOrActivity picks whether every
 * step reads m_WeekBossUI (0) or m_ActivityBossUI (1), and m_WBKill decides whether the boss is
 * destroyed or runs off. Leaving goes through OnExitWeekClick and the ExitWeekBoss fade, which
 * restores buttons and pets and resumes normal levels.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using System.Collections;
using System.Collections.Generic;
using System;
using ElbeTix;

public partial class PxTapGameControl : MonoBehaviour {

	/// <summary>
	/// Coroutine that sets up and stages the boss; i_type is passed straight to the boss's SetData.
	/// The boss and HP fields it sets are read later by OnKillWeekBoss and the exit path.
	/// </summary>
	IEnumerator EnterWeekBoss(int i_type)
	{
		WoolControl.Set(0);
		// The pooled slide effect is fetched only so it can be closed, and its counters are reset
		// so no attack visuals carry into the boss fight.
		if(m_NewAttackSlideEffectMax>0)
		{
			NewAttackSlideEffect _newAttackEffect = ObjectPool.instance.GetObj<NewAttackSlideEffect>("SlideAttack1");
			_newAttackEffect.Close();
			m_NewAttackSlideEffectMax = 0;
			m_NewAttackSlideShowTime = 0;
		}
		if(m_NewAttackTouchEffectMax>0)
		{
			// Ten fetches of each touch effect kind are closed; the count is fixed and does not
			// depend on m_NewAttackTouchEffectMax.
			for(int i=0;i<10;i++)
			{
				NewAttackTouchEffect _newAttackEffect = ObjectPool.instance.GetObj<NewAttackTouchEffect>("TouchAttack1");
				_newAttackEffect.Close();
				
				NewAttackTouchEffect _newAttackEffect2 = ObjectPool.instance.GetObj<NewAttackTouchEffect>("TouchAttack2");
				_newAttackEffect2.Close();
			}
			m_NewAttackTouchEffectMax = 0;
		}
		// Only active pets are closed, and each close is followed by one frame wait, so inactive
		// pets cost no frame.
		for(int i=0;i<m_Pet.Length;i++)
		{
			if(m_Pet[i].gameObject.activeSelf)
				m_Pet[i].Close();
			else
				continue;
			yield return new WaitForEndOfFrame();
		}
		if(m_WeekBossResultsUI.gameObject.activeInHierarchy)
		{
			m_WeekBossResultsUI.Close();
		}
		// With m_WBKill the boss is a new instance loaded from resources under the first five
		// characters of its name; otherwise the current monster is reused as the boss.
		Bakemono _NowWeekliBoss = null;
		if(m_WeekOrActivity==0)
		{
			m_WeekBossUI.transform.parent.gameObject.SetActive(false);
			m_BossTimeCount = m_WeekBossUI.m_ChallengeBossTime;
			if(m_WBKill)
			{
				yield return new WaitForEndOfFrame();
				// Substring(0,5) needs a boss name of at least five characters, or it throws
				// ArgumentOutOfRangeException.
				_NowWeekliBoss = Instantiate(Resources.Load<Bakemono>("Parfeb/Sheep/"+m_WeekBossUI.m_WBBossDate[m_WeekBossUI.m_SelectBoss].BossName.Substring(0,5)));
				_NowWeekliBoss.transform.parent = m_LevelBakemono.transform;
				_NowWeekliBoss.Init();
			}
			else
				_NowWeekliBoss = m_NowBakemono;
			// The display name is a localization key built by replacing "SP" with "SOL" in the
			// boss name.
			m_Clontrol.m_BakemonoName.text = TextLocalization.Language.text(m_WeekBossUI.m_WBBossDate[m_WeekBossUI.m_SelectBoss].BossName.Replace("SP","SOL"));
			// m_BossHP is the remaining HP and m_AllBossHP is the full HP from the info JSON. The
			// bar fill is remaining over full, so 300 left of 1200 gives 0.25.
			m_BossHP = m_WeekBossUI.GetWeekBossHP(m_WeekBossUI.m_WBBossDate[m_WeekBossUI.m_SelectBoss].BossName);
			m_AllBossHP = m_WeekBossUI.m_WBInfoJSON["wbInfo"][m_WeekBossUI.m_SelectBoss]["bossHP"].AsDouble;
			// The boss is given zero money for this fight.
			m_BossMoney = 0;
			_NowWeekliBoss.SetData(i_type,m_BossHP,m_BossMoney);

			m_Clontrol.m_BakemonoHP.text = ACValue.instance.SetString(m_BossHP)+" HP";
			m_Clontrol.m_BakemonoHPBar.fillAmount = (float)(m_BossHP/(double)m_WeekBossUI.m_WBInfoJSON["wbInfo"][m_WeekBossUI.m_SelectBoss]["bossHP"].AsDouble);
		}
		else if(m_WeekOrActivity==1)
		{
			m_ActivityBossUI.transform.parent.gameObject.SetActive(false);
			m_BossTimeCount = m_ActivityBossUI.m_ChallengeBossTime;
			if(m_WBKill)
			{
				yield return new WaitForEndOfFrame();
				_NowWeekliBoss = Instantiate(Resources.Load<Bakemono>("Parfeb/Sheep/"+m_ActivityBossUI.m_ABBossDate[m_ActivityBossUI.m_SelectBoss].BossName.Substring(0,5)));
				_NowWeekliBoss.transform.parent = m_LevelBakemono.transform;
				_NowWeekliBoss.Init();
			}
			else
				_NowWeekliBoss = m_NowBakemono;
			m_Clontrol.m_BakemonoName.text = TextLocalization.Language.text(m_ActivityBossUI.m_ABBossDate[m_ActivityBossUI.m_SelectBoss].BossName.Replace("SP","SOL"));
			m_BossHP = m_ActivityBossUI.GetActivityBossHP(m_ActivityBossUI.m_ABBossDate[m_ActivityBossUI.m_SelectBoss].BossName);
			m_AllBossHP = m_ActivityBossUI.m_ABInfoJSON["wbInfo"][m_ActivityBossUI.m_SelectBoss]["bossHP"].AsDouble;
			m_BossMoney = 0;
			_NowWeekliBoss.SetData(i_type,m_BossHP,m_BossMoney);

			m_Clontrol.m_BakemonoHP.text = ACValue.instance.SetString(m_BossHP)+" HP";
			m_Clontrol.m_BakemonoHPBar.fillAmount = (float)(m_BossHP/(double)m_ActivityBossUI.m_ABInfoJSON["wbInfo"][m_ActivityBossUI.m_SelectBoss]["bossHP"].AsDouble);
		}
		// Marks the boss fight as running and resets the damage and attack counters it
		// accumulates.
		m_isPlayBoss = true;

		// 秀出Boss時間
		m_TotalDMG = 0;
		m_Clontrol.m_BossTimeBar.fillAmount = 1;
		m_Clontrol.m_BossTimeTxtObj.SetActive(true);
		// Both modes show the "Boss" and "Week" labels.
		m_Clontrol.m_LevelPointLabel.text = "Boss";
		m_Clontrol.m_LevelLabel.text = "Week";
		m_BossAttackCount = 0;
		// Dramatic entrance: a shadow grows from zero to the boss's x scale, the old monster
		// reacts, and the new boss drops in from above.
		if(m_WBKill)
		{
			_NowWeekliBoss.transform.localScale = _NowWeekliBoss.m_BossSize;
			_NowWeekliBoss.SetAnim(Bakemono.SheepState.Feed);

			GFXS _BossEffect = ObjectPool.instance.GetObj<GFXS>("ShadowBoss");
			if(_BossEffect!=null)
			{
				_BossEffect.SetScale(Vector3.zero);
				if(m_NowBakemono!=null)
				{
					_BossEffect.SetOpen(m_NowBakemono.transform.position);
				}
				else _BossEffect.SetOpen(_NowWeekliBoss.m_FixedPos);
			}

			float _Size = _NowWeekliBoss.m_BossSize.x;
			// Each step grows the shadow by Time.deltaTime*0.65, so a boss size of 3 needs about
			// 4.6 seconds of accumulated delta time.
			for(float i=0;i<_Size;i+=Time.deltaTime*0.65f)
			{
				i = Mathf.Min(_Size,i);
				if(_BossEffect!=null)
					_BossEffect.SetScale(new Vector3(i,i,i));
				yield return new WaitForFixedUpdate();
			}
			// The old monster, if any, shows shock for 0.9 seconds before going idle; without one
			// the wait is skipped.
			if(m_NowBakemono!=null)
				m_NowBakemono.SetAnim(Bakemono.SheepState.Shock);
			if(m_NowBakemono!=null)
				m_NowBakemono.SetPhiz(Bakemono.SheepPhiz.Phiz08);
			DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("BossShow");
			if(m_NowBakemono!=null)
			{
				yield return new WaitForSeconds(0.9f);
				m_NowBakemono.SetAnim(Bakemono.SheepState.Idel);
			}
			// The boss starts at world height 25 and moves toward m_FixedPos at 45 units per
			// second. The loop ends on an exact zero distance, which MoveTowards reaches on the
			// final step.
			_NowWeekliBoss.transform.position = new Vector3(0,25,0);
			_NowWeekliBoss.Open();
			while(Vector3.Distance(_NowWeekliBoss.transform.localPosition,_NowWeekliBoss.m_FixedPos)>0)
			{
				_NowWeekliBoss.transform.localPosition = Vector3.MoveTowards(_NowWeekliBoss.transform.position,_NowWeekliBoss.m_FixedPos,45*Time.deltaTime);
				yield return new WaitForEndOfFrame();
			}
			DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("WeekBossShow");
			Wobble();
			if(_BossEffect!=null)
				_BossEffect.SetClose();
			if(m_NowBakemono!=null)
			{
				// The old monster flies to (-25,15,0) at 40 units per second while it grows and
				// spins faster. Progress is 1 minus remaining over starting distance, and scale is
				// MaxSize/5 + (MaxSize-1)*progress, so a scale of 1 gives MaxSize 5 and grows from
				// 1 to 5. If it already sits at the target, the loop is skipped, so _MaxDis is
				// never zero inside it.
				float _MaxSize = m_NowBakemono.transform.localScale.x*5f;
				float _MaxDis = Vector3.Distance(m_NowBakemono.transform.localPosition,new Vector3(-25,15,0));
				while(Vector3.Distance(m_NowBakemono.transform.localPosition,new Vector3(-25,15,0))>0)
				{
					float _nowSize = _MaxSize/5f+(_MaxSize-1f)*(1-Vector3.Distance(m_NowBakemono.transform.localPosition,new Vector3(-25,15,0))/_MaxDis);
					m_NowBakemono.transform.localPosition = Vector3.MoveTowards(m_NowBakemono.transform.position,new Vector3(-25,15,0),40*Time.deltaTime);
					m_NowBakemono.transform.localScale = new Vector3(_nowSize,_nowSize,_nowSize);
					m_NowBakemono.transform.Rotate(new Vector3(0,0,500*(1-Vector3.Distance(m_NowBakemono.transform.localPosition,new Vector3(-25,15,0))/_MaxDis)));
					yield return new WaitForEndOfFrame();
				}
				m_NowBakemono.transform.localRotation = new Quaternion();
				yield return new WaitForEndOfFrame();
				m_NowBakemono.Close();
			}
			// The new boss replaces m_NowBakemono, which every later step and callback reads.
			m_NowBakemono = _NowWeekliBoss;
		}else
		{
			// Run-in entrance for the reused monster: it starts transparent at the first birth
			// point and steps 0.2 units per fixed update toward m_FixedPos. Its alpha and the HP
			// bar alpha follow progress; with 10 total and 4 remaining, progress is 0.6.
			m_NowBakemono.SetSheepAlphaCurve(0);
			m_NowBakemono.transform.position = new Vector3(m_BossBirthPos[0].transform.position.x,m_BossBirthPos[0].transform.position.y,0);
			m_NowBakemono.Open();
			float _X = m_BossBirthPos[0].transform.position.x;
			float _Y = m_BossBirthPos[0].transform.position.y;
			yield return new WaitForSeconds(0.1f);
			m_Clontrol.m_BakemonoHPUI.GetComponent<UIWidget>().alpha = 0f;
			m_NowBakemono.SetAnim(Bakemono.SheepState.Run);
			// The loop runs only while both x (with a 0.1 margin) and y stay above the fixed
			// position, so it stops once either coordinate arrives.
			while(_X>m_NowBakemono.m_FixedPos.x+0.1f&&_Y>m_NowBakemono.m_FixedPos.y &&m_NowBakemono!=null){
				_X = Mathf.Max(m_NowBakemono.transform.localPosition.x,m_NowBakemono.m_FixedPos.x);
				_Y = Mathf.Max(m_NowBakemono.transform.localPosition.y,m_NowBakemono.m_FixedPos.y);

				// The HP bar follows 1.7 units below the monster, divided by the camera's
				// orthographic size.
				m_Clontrol.m_BakemonoHPUI.transform.position = new Vector3(m_NowBakemono.transform.position.x,
				                                                           m_NowBakemono.transform.position.y-1.7f,
				                                                           m_NowBakemono.transform.position.z)/m_SheepCamera.orthographicSize;
				m_Clontrol.m_BakemonoHPUI.transform.localScale = Vector3.one*HpBarZoom.Normal;
				m_Clontrol.m_BakemonoHPUI.GetComponent<UIWidget>().alpha = m_HpbarAlphaCurve.Evaluate(1- Vector3.Distance(m_NowBakemono.transform.localPosition,m_NowBakemono.m_FixedPos)/Vector3.Distance(m_BossBirthPos[0].transform.position,m_NowBakemono.m_FixedPos));
				m_NowBakemono.SetSheepAlphaCurve(1- Vector3.Distance(m_NowBakemono.transform.localPosition,m_NowBakemono.m_FixedPos)/Vector3.Distance(m_BossBirthPos[0].transform.position,m_NowBakemono.m_FixedPos));
				m_NowBakemono.transform.localPosition = Vector3.MoveTowards(new Vector3(_X,_Y),m_NowBakemono.m_FixedPos,0.2f);
				
				yield return new WaitForFixedUpdate();
			}
			m_NowBakemono.Kanryou();
		}

		// The boss timer starts only once TeachTrophy[5] is achieved; the HP bar is then placed,
		// fully shown, and touch input is enabled unless m_isEditEM is set.
		yield return new WaitForFixedUpdate();
		if(NewAtvice.TeachTrophy[5].achieved)
			StartCoroutine(BossTime());
		m_Clontrol.m_BakemonoHPUI.transform.position = new Vector3(m_NowBakemono.transform.position.x,m_NowBakemono.transform.position.y-1.7f,m_NowBakemono.transform.position.z)/m_SheepCamera.orthographicSize;
		m_Clontrol.m_BakemonoHPUI.GetComponent<UIWidget>().alpha = 1;
		m_Clontrol.m_BakemonoHPUI.SetActive(true);
		if(!m_isEditEM)
			m_TouchPanel.SetActive(true);
	}

	/// <summary>
	/// Callback for the draw query. With m_WBKill the boss object is destroyed; otherwise WBNigeru
	/// plays its escape. On error, the confirm prompt leads to WBReconnect.
	/// </summary>
	void OnKillWeekBoss(string err, string message){

		m_isType = 0;

		if(m_WBKill)
		{
			if(m_NowBakemono!=null)
				Destroy(m_NowBakemono.gameObject);
		}
		else
			StartCoroutine(WBNigeru());

		if (err != null) {
			Loading.Hide();
			ConfirmationWindow.Create(TextLocalization.Language.text("confirmResumeGame"), WBReconnect);
		}else{
			// The reply is parsed twice: first the whole message, then its "info" field. The
			// result is kept in m_WBKillinfoJSON for the results callbacks.
			m_WBKillinfoJSON = (SimpleJSON.JSONClass)SimpleJSON.JSONNode.Parse(message);
			m_WBKillinfoJSON = (SimpleJSON.JSONClass)SimpleJSON.JSONNode.Parse(m_WBKillinfoJSON["info"].ToString());
			string _itemname = m_WeekOrActivity==0 ? BossHPItemName("WB",m_WeekBossUI.m_SelectBoss) : BossHPItemName("AB",m_ActivityBossUI.m_SelectBoss);
			// Reported damage is capped at the HP item count, so 5000 damage against 3200 items
			// uses 3200.
			int _dmg = Mathf.Min((int)m_TotalDMG,GameServer.ItemList[_itemname].AsInt);
			// With damage, the item is spent first and WBLeftHP or ABLeftHP opens the results;
			// with none, the results open here directly.
			if(m_TotalDMG>0)
			{
				if(m_WeekOrActivity==0)
					GameServer.itemQuery(new ItemQuery (ItemAction.use,_itemname,_dmg),WBLeftHP);
				else
					GameServer.itemQuery(new ItemQuery (ItemAction.use,_itemname,_dmg),ABLeftHP);
			}else
			{
				Loading.Hide();
				if(m_WeekOrActivity==0)
				{
					m_WeekBossResultsUI.OpenUI(m_WBKillinfoJSON,m_TotalDMG,m_WeekBossUI.m_WBBossDate[m_WeekBossUI.m_SelectBoss].BossName,GameServer.ItemList[_itemname].AsDouble,m_WeekBossUI.m_WBBossDate[m_WeekBossUI.m_SelectBoss].BossHP,(int)m_WeekBossUI.m_CPMax,m_WeekBossUI.m_UseCP);
					// m_CPMax is overwritten only after OpenUI has received the previous value.
					m_WeekBossUI.m_CPMax = m_WBKillinfoJSON["cpInfo"]["cpmax"].AsInt;
				}else
				{
					m_WeekBossResultsUI.OpenUI(m_WBKillinfoJSON,m_TotalDMG,m_ActivityBossUI.m_ABBossDate[m_ActivityBossUI.m_SelectBoss].BossName,GameServer.ItemList[_itemname].AsDouble,m_ActivityBossUI.m_ABBossDate[m_ActivityBossUI.m_SelectBoss].BossHP,(int)m_ActivityBossUI.m_CPMax,m_ActivityBossUI.m_UseCP);
					m_ActivityBossUI.m_CPMax = m_WBKillinfoJSON["cpInfo"]["cpmax"].AsInt;
				}
			}
		}
	}

	/// <summary>
	/// Opens weekly results after the item use returns, reading the item count from
	/// GameServer.ItemList at that point and updating m_CPMax only after OpenUI.
	/// </summary>
	void WBLeftHP(string err, string message)
	{
		Loading.Hide();
		// On error a retry prompt is shown instead of the results screen.
		if(err==null)
		{
			string _itemname = BossHPItemName("WB",m_WeekBossUI.m_SelectBoss);
			m_WeekBossResultsUI.OpenUI(m_WBKillinfoJSON,m_TotalDMG,m_WeekBossUI.m_WBBossDate[m_WeekBossUI.m_SelectBoss].BossName,GameServer.ItemList[_itemname].AsDouble,m_WeekBossUI.m_WBBossDate[m_WeekBossUI.m_SelectBoss].BossHP,(int)m_WeekBossUI.m_CPMax,m_WeekBossUI.m_UseCP);
			m_WeekBossUI.m_CPMax = m_WBKillinfoJSON["cpInfo"]["cpmax"].AsInt;
		}
		else
			ConfirmationWindow.Create(TextLocalization.Language.text("confirmResumeGame"), RetryBossItemUse);
	}

	/// <summary>
	/// Activity counterpart of WBLeftHP, reading m_ActivityBossUI and sharing the same retry
	/// prompt.
	/// </summary>
	void ABLeftHP(string err, string message)
	{
		Loading.Hide();
		if(err==null)
		{
			string _itemname = BossHPItemName("AB",m_ActivityBossUI.m_SelectBoss);
			m_WeekBossResultsUI.OpenUI(m_WBKillinfoJSON,m_TotalDMG,m_ActivityBossUI.m_ABBossDate[m_ActivityBossUI.m_SelectBoss].BossName,GameServer.ItemList[_itemname].AsDouble,m_ActivityBossUI.m_ABBossDate[m_ActivityBossUI.m_SelectBoss].BossHP,(int)m_ActivityBossUI.m_CPMax,m_ActivityBossUI.m_UseCP);
			m_ActivityBossUI.m_CPMax = m_WBKillinfoJSON["cpInfo"]["cpmax"].AsInt;
		}
		else
			ConfirmationWindow.Create(TextLocalization.Language.text("confirmResumeGame"), RetryBossItemUse);
	}

	// The boss's HP item: index 0 to 4 maps to a fixed item, and anything else falls to LG.
	private string BossHPItemName(string i_prefix, int i_select)
	{
		string[] _names = {"NHP","RHP","SRHP","SSRHP","URHP"};
		// For example, ("WB",2) gives "WBSRHP" and ("AB",7) gives "ABLGHP".
		return i_prefix + ((i_select>=0 && i_select<_names.Length) ? _names[i_select] : "LGHP");
	}

	/// <summary>
	/// Prompt answer for a failed item use. Declining exits through the results back button;
	/// accepting recomputes the capped damage and resends the use query.
	/// </summary>
	private void RetryBossItemUse(bool value)
	{
		if(!value)
		{
			OnExitWeekClick(m_WeekBossResultsUI.m_BackBtn);
			return;
		}
		Loading.WaitShow();
		string _itemname = m_WeekOrActivity==0 ? BossHPItemName("WB",m_WeekBossUI.m_SelectBoss) : BossHPItemName("AB",m_ActivityBossUI.m_SelectBoss);
		int _dmg = Mathf.Min((int)m_TotalDMG,GameServer.ItemList[_itemname].AsInt);
		if(m_WeekOrActivity==0)
			GameServer.itemQuery(new ItemQuery (ItemAction.use,_itemname,_dmg),WBLeftHP);
		else
			GameServer.itemQuery(new ItemQuery (ItemAction.use,_itemname,_dmg),ABLeftHP);
	}


	/// <summary>
	/// Prompt answer for a failed draw query. Accepting resends it to OnKillWeekBoss, with the boss
	/// name when m_WBKill is set and "WBnull" otherwise; declining exits.
	/// </summary>
	void WBReconnect(bool value)
	{
		if (!value)
		{
			OnExitWeekClick(m_WeekBossResultsUI.m_BackBtn);
		}else{
			Loading.WaitShow();
			if(m_WBKill)
			{
				if(m_WeekOrActivity==0)
					GameServer.weeklyBossQuery(new WeeklyBossQuery(WeeklyBossAction.draw,m_WeekBossUI.m_WBBossDate[m_WeekBossUI.m_SelectBoss].BossName,m_WeekBossUI.m_UseCP),OnKillWeekBoss);
				else
					GameServer.weeklyBossQuery(new WeeklyBossQuery(WeeklyBossAction.draw,m_ActivityBossUI.m_ABBossDate[m_ActivityBossUI.m_SelectBoss].BossName,m_ActivityBossUI.m_UseCP),OnKillWeekBoss);
			}
			else
			{
				if(m_WeekOrActivity==0)
					GameServer.weeklyBossQuery(new WeeklyBossQuery(WeeklyBossAction.draw,"WBnull",m_WeekBossUI.m_UseCP),OnKillWeekBoss);
				else
					GameServer.weeklyBossQuery(new WeeklyBossQuery(WeeklyBossAction.draw,"WBnull",m_ActivityBossUI.m_UseCP),OnKillWeekBoss);
			}
		}
	}

	/// <summary>
	/// Escape animation: the monster lerps from its current spot to m_BossExitPos while fading out,
	/// over about 3.3 seconds of accumulated delta time (1/0.3).
	/// </summary>
	IEnumerator WBNigeru()
	{
		m_NowBakemono.Nigero();
		yield return new WaitForSeconds(0.1f);
		Vector3 _JibunPos = m_NowBakemono.transform.localPosition;
		for(float i=0;i<=1;i+=Time.deltaTime*0.3f)
		{
			// Stops early if the monster is destroyed mid-animation; Unity's null comparison is
			// true for destroyed objects.
			if(m_NowBakemono==null)
				break;
			m_NowBakemono.transform.localPosition = Vector3.Lerp(_JibunPos,m_BossExitPos.transform.localPosition,i);
			m_NowBakemono.SetSheepAlphaCurve(1-i);
			yield return new WaitForFixedUpdate();
		}
		if(m_NowBakemono!=null)
			m_NowBakemono.Close();
	}

	/// <summary>
	/// Acts only while the boss scene is open. It clears m_WBKill so OnKillWeekBoss makes the boss
	/// flee instead of destroying it, and reports "WBnull" to the server.
	/// </summary>
	void OnGetAwayWeekClick(GameObject go) {
		if(m_WeekOrActivityBossScene){
			go.SetActive(false);

			m_TouchPanel.SetActive(false);
			m_WeekOrActivityBossScene = false;
			m_WBKill = false;
			m_isPlayBoss = false;
			StopCoroutine(BossTime());
			Loading.WaitShow();
			if(m_WeekOrActivity==0)
				GameServer.weeklyBossQuery(new WeeklyBossQuery(WeeklyBossAction.draw,"WBnull",m_WeekBossUI.m_UseCP),OnKillWeekBoss);
			else
				GameServer.weeklyBossQuery(new WeeklyBossQuery(WeeklyBossAction.draw,"WBnull",m_ActivityBossUI.m_UseCP),OnKillWeekBoss);
		}
	}

	/// <summary>
	/// Sets m_isType to 2 when the integer parts of the level points reach the maximum, and to 0
	/// otherwise. ExitWeekBoss reads it for the labels and NextBakemono.
	/// </summary>
	public void OnExitWeekClick(GameObject go) {
		
		m_isKillPet = false;	// 召喚獸
		m_WeekOrActivityBossScene = false;
		m_isReward = true;
		m_TouchPanel.SetActive(false);
		m_isPlayBoss = false;

		if((int)m_LevelPoint==(int)m_LevelPointMax)
		{
			m_isType = 2;
		}else{
			m_isType = 0;
		}
		StartCoroutine(ExitWeekBoss());
	}
	
	/// <summary>
	/// Fades the reflective overlay up to 1 by delta time per fixed step, about one second from 0.
	/// Cleanup runs behind the overlay, which then fades back to 0 before rewards and the battle
	/// report.
	/// </summary>
	IEnumerator ExitWeekBoss()
	{
		float _color = Mathf.Min((m_LevelSceneBG.m_Reflective.color.a+Time.deltaTime),1);
		while (_color != 1)
		{
			_color = Mathf.Min((m_LevelSceneBG.m_Reflective.color.a+Time.deltaTime),1);
			m_LevelSceneBG.m_Reflective.color = new Color (_color,_color,_color,_color);
			yield return new WaitForFixedUpdate();
		}
		if(m_NowBakemono!=null)
			Destroy(m_NowBakemono.gameObject);

		m_WeekBossResultsUI.Close();

		m_Clontrol.m_BotUI.gameObject.SetActive(true);
		m_Clontrol.m_DailyBossBtn.SetActive (true);
		// The server buff button shows only when ServerTime lies strictly between two dates parsed
		// from localized strings. Convert.ToDateTime throws FormatException if a string cannot be
		// parsed.
		if(ElbeTix.GameServer.ServerTime> System.Convert.ToDateTime (TextLocalization.Language.text ("ServerBuffStart")) 
		   && ElbeTix.GameServer.ServerTime < System.Convert.ToDateTime (TextLocalization.Language.text ("ServerBuffEnd")))
		{
			m_Clontrol.m_ServerBuffBtn.SetActive (true);
		}
		if(m_ItemPetUPWeapon>0)
		{
			m_Clontrol.m_PetWeaponBtn.SetActive (true);
		}
		// Each of these five buttons returns only once TeachTrophy[6] has been collected.
		if(NewAtvice.TeachTrophy[6].collected)
			m_Clontrol.m_FriendBtn.SetActive(true);
		if(NewAtvice.TeachTrophy[6].collected)
			m_Clontrol.m_DailyBtn.SetActive(true);
		if(NewAtvice.TeachTrophy[6].collected)
			m_Clontrol.m_TrophyBtn.SetActive(true);
		if(NewAtvice.TeachTrophy[6].collected)
			m_Clontrol.m_LeaderboardBtn.SetActive(true);	
		if(NewAtvice.TeachTrophy[6].collected)
			m_Clontrol.m_SettingBtn.SetActive(true);
		foreach (HeroSkill _heroSkill in m_Clontrol.m_HeroSkill) {
			_heroSkill.SkillOrBuffStop (true);
		}
		m_Clontrol.m_FriendSkill.SkillOrBuffStop (true);	//好友技能控制項
		m_Clontrol.m_GuildSkill.SkillOrBuffStop (true);		//公會技能

		// Pets in state 1 or 2 reopen. Pets in state 3 show their remaining revival time as
		// unpadded hours:minutes:seconds, such as "1:5:9", with days dropped by TimeSpan.Hours,
		// and each starts a RebornPet coroutine.
		for(int i=0;i<m_Pet.Length;i++)
		{
			if(PetForm.GetPetState(i)==1 || PetForm.GetPetState(i)==2)
				m_Pet[i].OpenPet(1);
			else if(PetForm.GetPetState(i)==3)
			{
				//召喚獸剩 重生時間
				System.DateTime _reborntime = System.Convert.ToDateTime(PetForm.GetRebornTime(i));
				TimeSpan _all = _reborntime.Subtract(GameServer.ServerTime);
				int _hh = _all.Hours;
				int _mm = _all.Minutes;
				int _ss = _all.Seconds;
				m_Clontrol.m_SummonPetField.m_Item[m_petnumber].SetItem(PetForm.GetLv(m_petnumber),PetForm.GetPetState(m_petnumber),PetForm.GetEvolution(m_petnumber));
				m_Clontrol.m_SummonPetField.m_Item[i].m_BtnText.text = ""+_hh+":"+_mm+":"+_ss;
				StartCoroutine(RebornPet());
			}
			else
				continue;
			yield return new WaitForEndOfFrame();
		}

		if(m_NowBakemono!=null)
			m_NowBakemono.Close();
		
		if(PXSave.instance.IsKillBoss)
		{
			m_Clontrol.m_BossBut.SetActive(true);
		}	
		// A non-boss type shows points and the next level number. Type 2 shows "BOSS" with "POWER"
		// when NowLevel+1 is a multiple of 5 and "MINI" otherwise; NowLevel 9 gives level 10 and
		// "POWER".
		int _level = (int)PXSave.instance.NowLevel + 1;
		if(m_isType!=2)
		{
			m_Clontrol.m_LevelPointLabel.text = m_LevelPoint+" / "+m_LevelPointMax;
			m_Clontrol.m_LevelLabel.text = ((int)PXSave.instance.NowLevel + 1).ToString();
		}
		else if(m_isType == 2 && _level%5!=0){
			m_Clontrol.m_LevelPointLabel.text = "BOSS";
			m_Clontrol.m_LevelLabel.text = "MINI";
		}
		else if(m_isType == 2 && _level%5 == 0){
			m_Clontrol.m_LevelPointLabel.text = "BOSS";	
			m_Clontrol.m_LevelLabel.text = "POWER";
		}
		// The next monster starts before the fade-out, so it appears while the overlay clears.
		StartCoroutine(NextBakemono(m_isType));
		while (_color != 0)
		{
			_color = Mathf.Max((m_LevelSceneBG.m_Reflective.color.a-Time.deltaTime),0);
			m_LevelSceneBG.m_Reflective.color = new Color (_color,_color,_color,_color);
			yield return new WaitForFixedUpdate();
		}
		StartCoroutine(FlyRewardShow());//掉落獎品
		BeforeReportBattle();
	}

	/// <summary>
	/// Hands LoadDailyBossScene to GameServer.Internetconnection as the callback.
	/// </summary>
	void OnEnterDailyClick (GameObject i_go)
	{
		GameServer.Internetconnection(LoadDailyBossScene);
	}

	void LoadDailyBossScene ()
	{
		// Proceeds only when neither a daily nor a week or activity boss scene is active, so
		// repeated clicks do not start a second entry. It sets m_isType to 2 and passes it to
		// EnterDailyBoss.
		if (m_DailyBossScene == false && m_WeekOrActivityBossScene == false){
			if(m_NewAttackSlideEffectMax>0)
			{
				NewAttackSlideEffect _newAttackEffect = ObjectPool.instance.GetObj<NewAttackSlideEffect>("SlideAttack1");
				_newAttackEffect.Close();
				m_NewAttackSlideEffectMax = 0;
				m_NewAttackSlideShowTime = 0;
			}
			m_isType = 2;
			m_isPlayBoss = false;
			m_DailyBossScene = true;
			m_TouchPanel.SetActive(false);
			
			m_Clontrol.m_BossBut.SetActive(false);
			m_Clontrol.m_BakemonoHPUI.SetActive(false);
			m_DailyBossUI.transform.parent.gameObject.SetActive(false);
			StartCoroutine(EnterDailyBoss(m_isType));
		}
	}
}
