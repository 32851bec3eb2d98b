/*
 * Drives a paper-doll screen where the player dresses a preview sheep, cycles it through
 * animations, saves the look back to the hero sheep and renames it through the game server.
 * OnEnable runs Init once to wire NGUI event listeners, then copies the hero sheep's skin onto the
 * preview m_PDSheep and resets it to Idle. Picking a category calls SetItemList, which sizes a
 * pool of PaperDollItem rows to the matching PaperDollForm list and fills each row. Clicking a row
 * applies it to the preview through SetDecorate. Renaming runs SheepChangeName, then
 * CheckChangeName, then the server callback OnNickChange.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class PaperDollPanel : MonoBehaviour {

#region paper item list 
	/// <summary>
	/// Each value is cast to int and passed to SetDecorate as the slot index, so the order T0 to
	/// T10 (0 to 10) decides which part of the sheep a row changes.
	/// </summary>
	public enum ItemList {
		T0, // foot
		T1, // body
		T2, // hairy
		T3, 	// face
		T4, // eye1
		T5, // eye2
		T6, // mouth
		T7, 	// face Decorate
		T8, // head Decorate
		T9,  // body Decorate
		T10 // foot Decorate
	}

	public UILabel m_HeroSheepName;

	/// <summary>
	/// Groups the rename popup's widgets; SheepRename opens Panel, and OnEnable and a successful
	/// OnNickChange close it.
	/// </summary>
	[Serializable]
	public struct Rename
	{
		public GameObject Panel;
		public UIInput InputName;
		public GameObject SaveButton;
		public GameObject RenameButton;
	}
	public Rename m_Rename;
	/// <summary>
	/// Holds the filtered nickname between CheckChangeName and the asynchronous OnNickChange
	/// callback, which commits it only when the server reports no error.
	/// </summary>
	private string m_Nick;

	/// <summary>
	/// Starts at T10 so the first SetItemList call from Init is not skipped by its
	/// unchanged-category guard, unless that call itself resolves to T10.
	/// </summary>
	ItemList m_NowIemList = PaperDollPanel.ItemList.T10;
	/// <summary>
	/// Cooldown flag for SheepClick; MemeWaitTime sets it back to true two seconds after a sound.
	/// </summary>
	bool m_isPlayAudio = true;

	public GameObject m_SaveBtn;
	public GameObject m_CleanBtn;

	public UIScrollView m_ItemListScrollView;
	public GameObject[] m_ItemListObj;
	public GameObject m_SelectObj;

	public UIScrollView m_ItemScrollView;
	/// <summary>
	/// Template row; it is also always row 0 of the pool, and clones of it fill rows 1 and up.
	/// </summary>
	public PaperDollItem m_PDItem;
	/// <summary>
	/// Pool of rows reused across categories; SetItemList replaces it only with a longer array, so
	/// it never shrinks.
	/// </summary>
	public PaperDollItem[] m_PDItems;
	public UIGrid m_ItemGrid;
	public GameObject m_PDItemObject;

#endregion

#region paper info
	public UIWidget[] m_AnimSelectsArrow;
	// audio mimimi
	public GameObject m_AudioMeMeMe;

	public Animator m_SheepAnimator;

	public PaperDollObj m_PDSheep;

	/// <summary>
	/// The declaration order is the cycle order for the arrows, with Idle and Shock as the wrap
	/// points.
	/// </summary>
	public enum SheepAnim
	{
		Idle,
		Idle2,
		Walk,
		Run,
		Sleep,
		Feed,
		Shock
	};
	SheepAnim m_NowAnimStatic = SheepAnim.Idle;
#endregion

	bool m_isInit;

	/// <summary>
	/// Init runs only on the first enable, but every enable closes the rename popup, reloads the
	/// title and copies the hero's skin onto the preview.
	/// </summary>
	void OnEnable()
	{
		if (!m_isInit)
			Init();

		m_Rename.Panel.SetActive(false);
		m_HeroSheepName.text = PXSave.instance.playerTitle;

		m_PDSheep.CopySkin(HeroForm.m_HeroSheep);

		m_NowAnimStatic = SheepAnim.Idle;
		SetSheepAnimator(m_NowAnimStatic);
	}

	/// <summary>
	/// Listeners are set on m_PDItem here; clones made later in SetItemList get the same four
	/// handlers when they are created.
	/// </summary>
	void Init()
	{
		foreach (UIWidget go in m_AnimSelectsArrow)
			UIEventListener.Get(go.gameObject).onPress = PlayAnim;

		UIEventListener.Get(m_AudioMeMeMe).onClick = SheepClick;

		foreach (GameObject go in m_ItemListObj)
		{
			UIEventListener.Get(go).onClick = ListClick;
			UIEventListener.Get(go).onPress = OnItemListPress;
			UIEventListener.Get(go).onDrag = OnItemListDrag;
			UIEventListener.Get(go).onScroll = OnItemListScroll;
		}
		UIEventListener.Get(m_PDItem.gameObject).onClick = ItemClick;
		UIEventListener.Get(m_PDItem.gameObject).onPress = OnItemPress;
		UIEventListener.Get(m_PDItem.gameObject).onDrag = OnItemDrag;
		UIEventListener.Get(m_PDItem.gameObject).onScroll = OnItemScroll;

		UIEventListener.Get(m_Rename.RenameButton).onClick = SheepRename;
		UIEventListener.Get(m_Rename.SaveButton).onClick = SheepChangeName;
		UIEventListener.Get(m_SaveBtn).onClick = SaveSheepSkin;
		UIEventListener.Get(m_CleanBtn).onClick = CleanSheepPD;

		m_SelectObj.transform.position = m_ItemListObj[0].transform.position;
		SetItemList(m_ItemListObj[0].name);
		m_isInit = true;
	}

	void CleanSheepPD(GameObject go)
	{
		MasterAudio.PlaySoundAndForget("Click");
		// Empty names are applied to the current slot; the button is only shown for T7 to T10.
		m_PDSheep.SetDecorate((int)m_NowIemList, string.Empty, string.Empty);
	}

	void SaveSheepSkin(GameObject go)
	{
		MasterAudio.PlaySoundAndForget("Click");
		// Copies from the preview to the hero, the reverse of OnEnable, then saves.
		HeroForm.m_HeroSheep.CopySkin(m_PDSheep);
		PXSave.save(true);
		TextEffect.Notice(TextLocalization.Language.text("save"));
	}

	void SheepRename (GameObject go)
	{
		MasterAudio.PlaySoundAndForget("Click");
		m_Rename.InputName.value = PXSave.instance.playerTitle;
		m_Rename.Panel.SetActive(true);
	}

	void SheepChangeName(GameObject go)
	{
		MasterAudio.PlaySoundAndForget("Click");
		// An unchanged name just closes the popup with no confirmation and no server call.
		if (m_Rename.InputName.value == PXSave.instance.playerTitle) {
			m_Rename.Panel.SetActive(false);
			return;
		}

		ConfirmationWindow.Create(TextLocalization.Language.text("confirmNick"), CheckChangeName);
	}

	void CheckChangeName(bool value)
	{
		// A cancelled confirmation does nothing, so the popup stays open.
		if (value) {
			Loading.WaitShow();

			string _nick = m_Rename.InputName.value;
			//filter special char
			_nick = _nick.Replace("'", string.Empty);
			_nick = _nick.Replace("\"", string.Empty);
			_nick = _nick.Replace(" ", string.Empty);
			_nick = _nick.Replace(";", string.Empty);
			_nick = _nick.Replace("--", string.Empty);
			_nick = _nick.Replace("\t", string.Empty);
			_nick = _nick.Replace("\n", string.Empty);

			// A name left empty after filtering falls back to the localized default name.
			if (_nick == string.Empty)
				_nick = TextLocalization.Language.text("HeroSheep");

			m_Nick = _nick;
			// The server receives playerName and the nickname joined by "|", e.g. "p1|Sheep".
			_nick = PXSave.instance.playerName + "|" + m_Nick;
			ElbeTix.GameServer.changeNick(_nick, OnNickChange);
		}
	}

	void OnNickChange(string err, string message)
	{
		// A null err means success, and only then is the title updated on the save data, label and
		// hero AI. On failure the popup stays open. The save runs in both cases.
		Loading.Hide();
		if (err == null)
		{
			PXSave.instance.playerTitle = m_Nick;
			m_HeroSheepName.text = m_Nick;
			HeroForm.m_HeroSheep.GetComponent<HeroSheepAI>().ResetName = m_Nick;
			m_Rename.Panel.SetActive(false);
		}
		PXSave.save(true);
	}

#region sheep anim
	void SheepClick(GameObject go)
	{
		// Ignores clicks during the two-second cooldown so the sound cannot stack.
		if (!m_isPlayAudio)
			return;
		m_isPlayAudio = false;
		MasterAudio.PlaySoundAndForget("Touchmoney");
		
		StartCoroutine(MemeWaitTime());
	}

	IEnumerator MemeWaitTime()
	{
		yield return new WaitForSeconds(2.0f);
		m_isPlayAudio = true;

	}

	// anim
	void PlayAnim(GameObject go, bool state)
	{
		if (state)
			MasterAudio.PlaySoundAndForget("Click");
		if (go.name == "LeftArrow")
		{
			// 點下
			if (state)
			{
				NguiUtil.TweenSize(m_AnimSelectsArrow[0], 1.3f, 8.0f, true);
			}
			// 放開
			else
			{
				NguiUtil.TweenSize(m_AnimSelectsArrow[0], 1.0f, 8.0f, true);
				m_NowAnimStatic--;
				// Decrementing Idle (0) gives -1, which wraps to Shock. On the right arrow,
				// incrementing Shock gives 7, which wraps to Idle.
				if (m_NowAnimStatic < 0)
					m_NowAnimStatic = SheepAnim.Shock;
				SetSheepAnimator(m_NowAnimStatic);
			}
		}
		else
		{
			// down
			if (state)
			{
				NguiUtil.TweenSize(m_AnimSelectsArrow[1], 1.3f, 8.0f, true);
			}
			// ups
			else
			{
				NguiUtil.TweenSize(m_AnimSelectsArrow[1], 1.0f, 8.0f, true);
				m_NowAnimStatic++;
				if (m_NowAnimStatic > SheepAnim.Shock)
					m_NowAnimStatic = SheepAnim.Idle;
				SetSheepAnimator(m_NowAnimStatic);
			}
		}
	}

	/// <summary>
	/// Every case writes all six animator bools, so the previous state is always cleared. Idle is
	/// all false, and each other state sets exactly one bool to true.
	/// </summary>
	void SetSheepAnimator(SheepAnim i_SheepNowAnim)
	{
		switch (i_SheepNowAnim)
		{
			case SheepAnim.Idle:
				m_SheepAnimator.SetBool("run", false);
				m_SheepAnimator.SetBool("walk", false);
				m_SheepAnimator.SetBool("feed", false);
				m_SheepAnimator.SetBool("static2", false);
				m_SheepAnimator.SetBool("couch", false);
				m_SheepAnimator.SetBool("shock", false);
				break;
			case SheepAnim.Idle2:
				m_SheepAnimator.SetBool("run", false);
				m_SheepAnimator.SetBool("walk", false);
				m_SheepAnimator.SetBool("feed", false);
				m_SheepAnimator.SetBool("static2", true);
				m_SheepAnimator.SetBool("couch", false);
				m_SheepAnimator.SetBool("shock", false);
				break;
			case SheepAnim.Walk:
				m_SheepAnimator.SetBool("run", false);
				m_SheepAnimator.SetBool("walk", true);
				m_SheepAnimator.SetBool("feed", false);
				m_SheepAnimator.SetBool("static2", false);
				m_SheepAnimator.SetBool("couch", false);
				m_SheepAnimator.SetBool("shock", false);
				break;
			case SheepAnim.Run:
				m_SheepAnimator.SetBool("run", true);
				m_SheepAnimator.SetBool("walk", false);
				m_SheepAnimator.SetBool("feed", false);
				m_SheepAnimator.SetBool("static2", false);
				m_SheepAnimator.SetBool("couch", false);
				m_SheepAnimator.SetBool("shock", false);
				break;
			case SheepAnim.Sleep:
				m_SheepAnimator.SetBool("run", false);
				m_SheepAnimator.SetBool("walk", false);
				m_SheepAnimator.SetBool("feed", false);
				m_SheepAnimator.SetBool("static2", false);
				m_SheepAnimator.SetBool("couch", true);
				m_SheepAnimator.SetBool("shock", false);
				break;
			case SheepAnim.Feed:
				m_SheepAnimator.SetBool("run", false);
				m_SheepAnimator.SetBool("walk", false);
				m_SheepAnimator.SetBool("feed", true);
				m_SheepAnimator.SetBool("static2", false);
				m_SheepAnimator.SetBool("couch", false);
				m_SheepAnimator.SetBool("shock", false);
				break;
			case SheepAnim.Shock:
				m_SheepAnimator.SetBool("run", false);
				m_SheepAnimator.SetBool("walk", false);
				m_SheepAnimator.SetBool("feed", false);
				m_SheepAnimator.SetBool("static2", false);
				m_SheepAnimator.SetBool("couch", false);
				m_SheepAnimator.SetBool("shock", true);
				break;
		}
	}
#endregion

#region item
	void ListClick(GameObject go)
	{
		MasterAudio.PlaySoundAndForget("NewMail");
		// Moves the selection marker onto the clicked entry before rebuilding the rows for its
		// name.
		m_SelectObj.transform.position = go.transform.position;
		SetItemList(go.name);
		
	}
	void SetItemList(string i_ItemName)
	{
		int _count = 0;
		// Re-selecting the current category returns at once with no rebuild. Any name not listed,
		// including "ListItem (10)", falls to the default T10 case.
		switch (i_ItemName)
		{
			case "ListItem (0)":
				if (m_NowIemList == ItemList.T0)
					return;
				m_NowIemList = PaperDollPanel.ItemList.T0;
				_count = PaperDollForm.instance.m_SpFoot.Count;
				break;
			case "ListItem (1)":
				if (m_NowIemList == ItemList.T1)
					return;
				m_NowIemList = PaperDollPanel.ItemList.T1;
				_count = PaperDollForm.instance.m_SpBody.Count;
				break;
			case "ListItem (2)":
				if (m_NowIemList == ItemList.T2)
					return;
				m_NowIemList = PaperDollPanel.ItemList.T2;
				_count = PaperDollForm.instance.m_SpHairy.Count;
				break;
			case "ListItem (3)":
				if (m_NowIemList == ItemList.T3)
					return;
				m_NowIemList = PaperDollPanel.ItemList.T3;
				_count = PaperDollForm.instance.m_SpFace.Count;
				break;
			case "ListItem (4)":
				if (m_NowIemList == ItemList.T4)
					return;
				m_NowIemList = PaperDollPanel.ItemList.T4;
				_count = PaperDollForm.instance.m_SpEye1.Count;
				break;
			case "ListItem (5)":
				if (m_NowIemList == ItemList.T5)
					return;
				m_NowIemList = PaperDollPanel.ItemList.T5;
				_count = PaperDollForm.instance.m_SpEye2.Count;
				break;
			case "ListItem (6)":
				if (m_NowIemList == ItemList.T6)
					return;
				m_NowIemList = PaperDollPanel.ItemList.T6;
				_count = PaperDollForm.instance.m_SpMouth.Count;
				break;
			case "ListItem (7)":
				if (m_NowIemList == ItemList.T7)
					return;
				m_NowIemList = PaperDollPanel.ItemList.T7;
				_count = PaperDollForm.instance.m_SpFaceD.Count;
				break;
			case "ListItem (8)":
				if (m_NowIemList == ItemList.T8)
					return;
				m_NowIemList = PaperDollPanel.ItemList.T8;
				_count = PaperDollForm.instance.m_SpHeadD.Count;
				break;
			case "ListItem (9)":
				if (m_NowIemList == ItemList.T9)
					return;
				m_NowIemList = PaperDollPanel.ItemList.T9;
				_count = PaperDollForm.instance.m_SpBodyD.Count;
				break;
			default:
				if (m_NowIemList == ItemList.T10)
					return;
				m_NowIemList = PaperDollPanel.ItemList.T10;
				_count = PaperDollForm.instance.m_SpFootD.Count;
				break;
		}


		// Only the decoration categories (T7 to T10) can be cleared back to empty.
		if (m_NowIemList == ItemList.T10 || 
			m_NowIemList == ItemList.T9 ||
			m_NowIemList == ItemList.T8 ||
			m_NowIemList == ItemList.T7)
		{
			m_CleanBtn.SetActive(true);
		}
		else
		{
			m_CleanBtn.SetActive(false);
		}


		PaperDollItem[] _temp = new PaperDollItem[_count];

		// With no entries, the template and every pooled row are closed, and the grid and scroll
		// view are left as they were.
		if (_count <= 0)
		{
			m_PDItem.SetClose();
			if (m_PDItems.Length > 0)
			{
				for (int i = 0; i < m_PDItems.Length; i++)
				{
					m_PDItems[i].SetClose();
				}
			}
		}
		else
		{
			// Example: with count 5 and a pool of 3, rows 1 and 2 reuse pooled rows, rows 3 and 4
			// are cloned under m_PDItemObject with the item handlers, and the pool becomes the new
			// array of 5.
			_temp[0] = m_PDItem;
			for (int i = 1; i < _count; i++)
			{
				if (m_PDItems.Length <= i)
				{
					_temp[i] = Instantiate(m_PDItem) as PaperDollItem;
					_temp[i].transform.parent = m_PDItemObject.transform;
					_temp[i].transform.localScale = Vector3.one;

					UIEventListener.Get(_temp[i].gameObject).onClick = ItemClick;
					UIEventListener.Get(_temp[i].gameObject).onPress = OnItemPress;
					UIEventListener.Get(_temp[i].gameObject).onDrag = OnItemDrag;
					UIEventListener.Get(_temp[i].gameObject).onScroll = OnItemScroll;
				}
				else
				{
					_temp[i] = m_PDItems[i];
				}

			}
			// Example: with count 2 and a pool of 5, rows 2 to 4 are closed but kept in the pool
			// for later categories.
			for (int i = _temp.Length; i < m_PDItems.Length; i++)
			{
				m_PDItems[i].SetClose();
			}


			if (m_PDItems.Length < _temp.Length)
			{
				m_PDItems = _temp;
			}
			// Entries are cast to string, so each PaperDollForm list must hold strings at least as
			// many as its Count.
			for (int i = 0; i < _count; i++)
			{
				switch (m_NowIemList)
				{
					case ItemList.T0:
						m_PDItems[i].SetOpen((string)PaperDollForm.instance.m_SpFoot[i]);
						break;
					case ItemList.T1:
						m_PDItems[i].SetOpen((string)PaperDollForm.instance.m_SpBody[i]);
						break;
					case ItemList.T2:
						m_PDItems[i].SetOpen((string)PaperDollForm.instance.m_SpHairy[i]);
						break;
					case ItemList.T3:
						m_PDItems[i].SetOpen((string)PaperDollForm.instance.m_SpFace[i]);
						break;
					case ItemList.T4:
						m_PDItems[i].SetOpen((string)PaperDollForm.instance.m_SpEye1[i]);
						break;
					case ItemList.T5:
						m_PDItems[i].SetOpen((string)PaperDollForm.instance.m_SpEye2[i]);
						break;
					case ItemList.T6:
						m_PDItems[i].SetOpen((string)PaperDollForm.instance.m_SpMouth[i]);
						break;
					case ItemList.T7:
						m_PDItems[i].SetOpen((string)PaperDollForm.instance.m_SpFaceD[i]);
						break;
					case ItemList.T8:
						m_PDItems[i].SetOpen((string)PaperDollForm.instance.m_SpHeadD[i]);
						break;
					case ItemList.T9:
						m_PDItems[i].SetOpen((string)PaperDollForm.instance.m_SpBodyD[i]);
						break;
					case ItemList.T10:
						m_PDItems[i].SetOpen((string)PaperDollForm.instance.m_SpFootD[i]);
						break;
				}
			}
			
			// Re-enables the grid and resets the scroll view so the refilled rows are shown from
			// the start of the list.
			m_ItemGrid.enabled = true;
			m_ItemScrollView.ResetPosition();
		}
	}

	/// <summary>
	/// Forwards press, drag and scroll from the category buttons to their scroll view, so dragging
	/// on a button still scrolls the list.
	/// </summary>
	void OnItemListPress(GameObject go, bool state) { m_ItemListScrollView.Press(state); }
	void OnItemListScroll(GameObject go, float delta) {
		if (m_ItemListScrollView && NGUITools.GetActive(this)) m_ItemListScrollView.Scroll(delta); }
	void OnItemListDrag(GameObject go, Vector2 delta) {
		if (m_ItemListScrollView && NGUITools.GetActive(this)) m_ItemListScrollView.Drag(); }

	void ItemClick(GameObject go)
	{
		MasterAudio.PlaySoundAndForget("Click");
		// The clicked row supplies both names for the current slot; CleanSheepPD passes empty
		// strings in their place.
		PaperDollItem _pd = go.GetComponent<PaperDollItem>();
		m_PDSheep.SetDecorate((int)m_NowIemList, _pd.PDname, _pd.SheepName);
		
	}
	/// <summary>
	/// Same forwarding as the category list, but for the item rows' own scroll view.
	/// </summary>
	void OnItemPress(GameObject go, bool state) { m_ItemScrollView.Press(state); }
	void OnItemScroll(GameObject go, float delta)
	{
		if (m_ItemScrollView && NGUITools.GetActive(this)) m_ItemScrollView.Scroll(delta);
	}

	void OnItemDrag(GameObject go, Vector2 delta)
	{
		if (m_ItemScrollView && NGUITools.GetActive(this)) m_ItemScrollView.Drag();
	}
#endregion
}
