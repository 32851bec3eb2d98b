/*
 * Runs a picker panel for three unlockable attack variants, of either the touch or the slide kind
 * depending on m_ItemType. OnEnable reads the unlock flags in PXSave.instance.NewAttack (indexes
 * 0–2 for touch, 3–5 for slide), shows each button's lock overlay, tints the current variant and
 * writes the level into HeroForm.instance's touch or slide attack state. The three button handlers
 * set that state to 1, 2 or 3, refresh the labels and save. Every click also toggles the dropdown
 * through the ListOpenUI coroutine, and m_MoveState, shared by all of them, makes clicks during
 * the animation do nothing.
 */
using UnityEngine;
using System.Collections;

public class NewAttackItem : MonoBehaviour {

	/// <summary>
	/// Selects which HeroForm state field, which NewAttack flags and which localization keys the
	/// panel uses.
	/// </summary>
	public enum ItemType{
		Slide,
		Touch
	}

	/// <summary>
	/// Open and Close are resting states of the list; Move marks a running animation and makes
	/// every button handler return at once.
	/// </summary>
	enum UIMove{
		Open,
		Move,
		Close
	}

	public ItemType m_ItemType;

	public UILabel m_ItemName;
	public UILabel m_ItemMsg;
	public GameObject m_ItemListBtn;
	public GameObject m_ItemListBtnNot;
	public GameObject m_ItemList;
	/// <summary>
	/// Both arrays are indexed at 0, 1 and 2, and OnEnable loops the lock array up to
	/// m_ItemBtns.Length, so each needs three entries and the lock array at least as many as the
	/// button array.
	/// </summary>
	public GameObject[] m_ItemBtns;
	public GameObject[] m_ItemBtnLock;
	/// <summary>
	/// Off is the plain white tint of an unselected button; On is the yellowish tint of the
	/// selected one.
	/// </summary>
	Color Off=new Color(1,1,1,1);
	Color On=new Color(1,1,0.67f,1);
	UIMove m_MoveState=UIMove.Close;
	// Use this for initialization
	void Start () {
		
		// Only buttons 0 to 2 get handlers, registered once for the object's lifetime.
		UIEventListener.Get(m_ItemBtns[0]).onClick=Btn1;
		UIEventListener.Get(m_ItemBtns[1]).onClick=Btn2;
		UIEventListener.Get(m_ItemBtns[2]).onClick=Btn3;
		UIEventListener.Get(m_ItemListBtn).onClick=OpenList;
	}

	/// <summary>
	/// Each time the panel is shown, all buttons are untinted and the list is collapsed to zero
	/// height and hidden, so the next ListOpenUI call takes its opening branch.
	/// </summary>
	void OnEnable(){
		for(int i=0;i<m_ItemBtns.Length;i++){
			m_ItemBtns[i].GetComponent<UISprite>().color=Off;
		}
		m_MoveState=UIMove.Close;
		m_ItemList.transform.localScale=new Vector3(1,0,1);
		m_ItemList.SetActive(false);
		// The flags are tested in order and the first false one decides: NewAttack[0] false locks
		// everything and forces state 0; only [0] true forces variant 1; [0] and [1] true unlock
		// variants 1 and 2; all three true unlock all.
		if(m_ItemType==ItemType.Touch){
			if(!PXSave.instance.NewAttack[0]){
				m_ItemMsg.text=TextLocalization.Language.text("TouchNot1Txt");
				m_ItemName.text=TextLocalization.Language.text("TouchNot");
				HeroForm.instance.m_TouchAttackState=0;
				for(int i=0;i<m_ItemBtns.Length;i++){
					m_ItemBtnLock[i].SetActive(true);
				}
			}else if(!PXSave.instance.NewAttack[1]){
				HeroForm.instance.m_TouchAttackState=1;
				m_ItemBtns[0].GetComponent<UISprite>().color=On;
				
				m_ItemMsg.text=TextLocalization.Language.text("TouchTxt1");
				m_ItemName.text=TextLocalization.Language.text("Touch1");
				m_ItemBtnLock[0].SetActive(false);
				for(int i=1;i<m_ItemBtns.Length;i++){
					m_ItemBtnLock[i].SetActive(true);
				}
			}else if(!PXSave.instance.NewAttack[2]){
				// A stored state above 0 is kept and used as a 1-based index, e.g. state 2 tints
				// m_ItemBtns[1] and loads the keys "TouchTxt2" and "Touch2"; state 0 falls back to
				// variant 1.
				if(HeroForm.instance.m_TouchAttackState>0){
					m_ItemBtns[HeroForm.instance.m_TouchAttackState-1].GetComponent<UISprite>().color=On;
					m_ItemMsg.text=TextLocalization.Language.text("TouchTxt"+HeroForm.instance.m_TouchAttackState);
					m_ItemName.text=TextLocalization.Language.text("Touch"+HeroForm.instance.m_TouchAttackState);
				}else{
					HeroForm.instance.m_TouchAttackState=1;
					m_ItemBtns[0].GetComponent<UISprite>().color=On;
					m_ItemMsg.text=TextLocalization.Language.text("TouchTxt1");
					m_ItemName.text=TextLocalization.Language.text("Touch1");
				}
				
				m_ItemBtnLock[0].SetActive(false);
				m_ItemBtnLock[1].SetActive(false);
				m_ItemBtnLock[2].SetActive(true);
			}else{
				if(HeroForm.instance.m_TouchAttackState>0){
					m_ItemBtns[HeroForm.instance.m_TouchAttackState-1].GetComponent<UISprite>().color=On;
					m_ItemMsg.text=TextLocalization.Language.text("TouchTxt"+HeroForm.instance.m_TouchAttackState);
					m_ItemName.text=TextLocalization.Language.text("Touch"+HeroForm.instance.m_TouchAttackState);
				}else{
					HeroForm.instance.m_TouchAttackState=1;
					m_ItemBtns[0].GetComponent<UISprite>().color=On;
					m_ItemMsg.text=TextLocalization.Language.text("TouchTxt1");
					m_ItemName.text=TextLocalization.Language.text("Touch1");
				}
				
				m_ItemBtnLock[0].SetActive(false);
				m_ItemBtnLock[1].SetActive(false);
				m_ItemBtnLock[2].SetActive(false);
			}
		}else{
			// The slide side mirrors the touch side, with flags 3 to 5 and m_SlideAttackState.
			if(!PXSave.instance.NewAttack[3]){
				m_ItemMsg.text=TextLocalization.Language.text("SlideNot1Txt");
				m_ItemName.text=TextLocalization.Language.text("SlideNot");
				HeroForm.instance.m_SlideAttackState=0;
				for(int i=0;i<m_ItemBtns.Length;i++){
					m_ItemBtnLock[i].SetActive(true);
				}
			}else if(!PXSave.instance.NewAttack[4]){
				HeroForm.instance.m_SlideAttackState=1;
				m_ItemBtns[0].GetComponent<UISprite>().color=On;
				
				m_ItemMsg.text=TextLocalization.Language.text("SlideTxt1");
				m_ItemName.text=TextLocalization.Language.text("Slide1");
				m_ItemBtnLock[0].SetActive(false);
				for(int i=1;i<m_ItemBtns.Length;i++){
					m_ItemBtnLock[i].SetActive(true);
				}
			}else if(!PXSave.instance.NewAttack[5]){
				if(HeroForm.instance.m_SlideAttackState>0){
					m_ItemBtns[HeroForm.instance.m_SlideAttackState-1].GetComponent<UISprite>().color=On;
					m_ItemMsg.text=TextLocalization.Language.text("SlideTxt"+HeroForm.instance.m_SlideAttackState);
					m_ItemName.text=TextLocalization.Language.text("Slide"+HeroForm.instance.m_SlideAttackState);
				}else{
					HeroForm.instance.m_SlideAttackState=1;
					m_ItemBtns[0].GetComponent<UISprite>().color=On;
					m_ItemMsg.text=TextLocalization.Language.text("SlideTxt1");
					m_ItemName.text=TextLocalization.Language.text("Slide1");
				}

				
				m_ItemBtnLock[0].SetActive(false);
				m_ItemBtnLock[1].SetActive(false);
				m_ItemBtnLock[2].SetActive(true);
			}else{
				if(HeroForm.instance.m_SlideAttackState>0){
					m_ItemBtns[HeroForm.instance.m_SlideAttackState-1].GetComponent<UISprite>().color=On;
					m_ItemMsg.text=TextLocalization.Language.text("SlideTxt"+HeroForm.instance.m_SlideAttackState);
					m_ItemName.text=TextLocalization.Language.text("Slide"+HeroForm.instance.m_SlideAttackState);
				}else{
					HeroForm.instance.m_SlideAttackState=1;
					m_ItemBtns[0].GetComponent<UISprite>().color=On;
					m_ItemMsg.text=TextLocalization.Language.text("SlideTxt1");
					m_ItemName.text=TextLocalization.Language.text("Slide1");
				}
				
				m_ItemBtnLock[0].SetActive(false);
				m_ItemBtnLock[1].SetActive(false);
				m_ItemBtnLock[2].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// ListOpenUI both opens and closes, depending on m_MoveState, so this one button toggles the
	/// list.
	/// </summary>
	void OpenList(GameObject go){
		StartCoroutine(ListOpenUI());
	}
	void CloseList(GameObject go){
		StartCoroutine(ListOpenUI());
	}
	
	
	/// <summary>
	/// The lock overlay being active stands for the locked flag set in OnEnable. A locked click
	/// shows a notice and only toggles the list; an unlocked click sets level 1, tints only this
	/// button, toggles the list and saves so the choice persists.
	/// </summary>
	void Btn1(GameObject go){
		// Clicks during the animation are dropped so the tint, labels and list state stay in step.
		if(m_MoveState==UIMove.Move){
			return;
		}
		
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		if(m_ItemBtnLock[0].activeInHierarchy){
			if(m_ItemType==ItemType.Touch)
				TextEffect.Notice(TextLocalization.Language.text("TouchNot1Txt"));
			else
				TextEffect.Notice(TextLocalization.Language.text("SlideNot1Txt"));
			
			StartCoroutine(ListOpenUI());
		}else{
			if(m_ItemType==ItemType.Touch){
				HeroForm.instance.m_TouchAttackState=1;
				m_ItemMsg.text=TextLocalization.Language.text("TouchTxt1");
				m_ItemName.text=TextLocalization.Language.text("Touch1");
			}else{
				HeroForm.instance.m_SlideAttackState=1;
				m_ItemMsg.text=TextLocalization.Language.text("SlideTxt1");
				m_ItemName.text=TextLocalization.Language.text("Slide1");
			}
			m_ItemBtns[0].GetComponent<UISprite>().color=On;
			m_ItemBtns[1].GetComponent<UISprite>().color=Off;
			m_ItemBtns[2].GetComponent<UISprite>().color=Off;
			StartCoroutine(ListOpenUI());
			PXSave.save();
			
		}
		
	}
	/// <summary>
	/// Same as Btn1 for variant 2, with the second notice key and level 2.
	/// </summary>
	void Btn2(GameObject go){
		if(m_MoveState==UIMove.Move){
			return;
		}
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		if(m_ItemBtnLock[1].activeInHierarchy){
			if(m_ItemType==ItemType.Touch)
				TextEffect.Notice(TextLocalization.Language.text("TouchNot2Txt"));
			else
				TextEffect.Notice(TextLocalization.Language.text("SlideNot2Txt"));
			StartCoroutine(ListOpenUI());
		}else{
			if(m_ItemType==ItemType.Touch){
				HeroForm.instance.m_TouchAttackState=2;
				m_ItemMsg.text=TextLocalization.Language.text("TouchTxt2");
				m_ItemName.text=TextLocalization.Language.text("Touch2");
			}else{
				HeroForm.instance.m_SlideAttackState=2;
				m_ItemMsg.text=TextLocalization.Language.text("SlideTxt2");
				m_ItemName.text=TextLocalization.Language.text("Slide2");
			}
			m_ItemBtns[0].GetComponent<UISprite>().color=Off;
			m_ItemBtns[1].GetComponent<UISprite>().color=On;
			m_ItemBtns[2].GetComponent<UISprite>().color=Off;
			StartCoroutine(ListOpenUI());
			PXSave.save();
			
		}
		
	}
	/// <summary>
	/// Same as Btn1 for variant 3, with the third notice key and level 3.
	/// </summary>
	void Btn3(GameObject go){
		if(m_MoveState==UIMove.Move){
			return;
		}
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		if(m_ItemBtnLock[2].activeInHierarchy){
			if(m_ItemType==ItemType.Touch)
				TextEffect.Notice(TextLocalization.Language.text("TouchNot3Txt"));
			else
				TextEffect.Notice(TextLocalization.Language.text("SlideNot3Txt"));
			StartCoroutine(ListOpenUI());
		}else{
			if(m_ItemType==ItemType.Touch){
				HeroForm.instance.m_TouchAttackState=3;
				m_ItemMsg.text=TextLocalization.Language.text("TouchTxt3");
				m_ItemName.text=TextLocalization.Language.text("Touch3");
			}else{
				HeroForm.instance.m_SlideAttackState=3;
				m_ItemMsg.text=TextLocalization.Language.text("SlideTxt3");
				m_ItemName.text=TextLocalization.Language.text("Slide3");
			}
			m_ItemBtns[0].GetComponent<UISprite>().color=Off;
			m_ItemBtns[1].GetComponent<UISprite>().color=Off;
			m_ItemBtns[2].GetComponent<UISprite>().color=On;
			StartCoroutine(ListOpenUI());
			PXSave.save();
			
		}
		
	}



	/// <summary>
	/// Scales the list's Y from 0 to 1 when closed, or 1 to 0 when open, adding or removing 9 times
	/// the frame delta per step; with a delta of 0.02, i runs 0, 0.18, … 0.9 then 1.08 ends the
	/// loop, six steps. Min and Max clamp each step, and the final assignment snaps to the exact
	/// end scale. In the Move state nothing happens.
	/// </summary>
	IEnumerator ListOpenUI(){
		if(m_MoveState==UIMove.Close){
			m_MoveState=UIMove.Move;
			// Activated before growing so the scaling is visible; the closing branch deactivates
			// only after reaching zero.
			m_ItemList.SetActive(true);
			for(float i=0;i<=1;i+=Time.deltaTime*9){
				float _xyz=Mathf.Min(1,i);
				m_ItemList.transform.localScale=new Vector3(1,_xyz,1);
				yield return new WaitForFixedUpdate();
			}
			m_ItemList.transform.localScale=new Vector3(1,1,1);
			m_MoveState=UIMove.Open;
		}else if(m_MoveState==UIMove.Open){
			m_MoveState=UIMove.Move;
			for(float i=1;i>=0;i-=Time.deltaTime*9){
				float _xyz=Mathf.Max(0,i);
				m_ItemList.transform.localScale=new Vector3(1,_xyz,1);
				yield return new WaitForFixedUpdate();
			}
			m_ItemList.transform.localScale=new Vector3(1,0,1);
			m_ItemList.SetActive(false);
			m_MoveState=UIMove.Close;
		}
		
	}
}
