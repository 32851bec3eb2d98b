/*
 * A list entry for reincarnation. SetItem tints its button white or gray from the level passed in
 * and fills its localized texts. The info button opens the skill panel, and the main button opens
 * HeroReincarn in normal mode once the unlock stage is reached. Otherwise it shows a notice.
 */
using UnityEngine;

public class HeroReincarnItem : MonoBehaviour {
	
	public UILabel m_ReName;
	
	public GameObject m_ReBtn;
	public UILabel m_ReBtnTxt;
	public UILabel m_ReTxt;
	public GameObject m_ReInOfBtn;
	
	public HeroAllSkill m_ReInOf;
	public HeroReincarn m_Re;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(m_ReBtn).onClick = OnReClick;
		UIEventListener.Get(m_ReInOfBtn).onClick = OnInOfClick;
	}
	public void SetItem(int i_Level)
	{
		// The tint uses the i_Level argument, while OnReClick checks the saved NowLevel instead.
		if((int)i_Level+1 >=HeroSkillForm.GetUnlockLevel(6))
		{
			m_ReBtn.GetComponent<UISprite>().color = Color.white;
			m_ReBtnTxt.color = Color.white;
		}
		else
		{
			m_ReBtn.GetComponent<UISprite>().color = Color.gray;
			m_ReBtnTxt.color = Color.gray;
		}
		
		m_ReBtnTxt.text = TextLocalization.Language.text("cohtap023");
		m_ReName.text = TextLocalization.Language.text("cohtap023");
		m_ReTxt.text = TextLocalization.Language.text("cohtap024");
		
		
		
	}
	void OnInOfClick(GameObject go)
	{
		m_ReInOf.OpenUI();
	}
	void OnReClick(GameObject go)
	{
		if((int)PXSave.instance.NowLevel+1 >=HeroSkillForm.GetUnlockLevel(6))
		{
			m_Re.OpenUI(0);
		}
		else
		{
			// The "[X]" in the localized notice is replaced with the stage that unlocks
			// reincarnation.
			TextEffect.Notice(TextLocalization.Language.text("cohtap316").Replace("[X]",HeroSkillForm.GetUnlockLevel(6).ToString()));
		}
	}
}
