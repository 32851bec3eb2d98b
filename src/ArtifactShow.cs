/*
 * Plays the reveal sequence for a newly obtained artifact and restores the game screen afterward.
 * Show hides the HUD and touch panel and pauses skills, then marks owned slots and starts the
 * ShowBU coroutine. ShowBU waits on a pooled effect, then grows the icon from its slot to a fixed
 * spot. It then names the artifact, starts a story and finally re-enables closing. Close, reached
 * from a background click or TeachCloseAFShow, undoes the HUD and skill changes. m_isClose blocks
 * Close while the sequence runs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 聖物展示
/// </summary>
public class ArtifactShow : MonoBehaviour {

	public	UISprite		m_AFIcon;
	public	UILabel			m_AFName;
	public	GameObject		m_TitleObj;
	public	GameObject		m_BG;
	public	AFBuyItem		m_Btn;
	/// <summary>
	/// Slot objects indexed by artifact number; Show and SetAFIcon only handle numbers 0 to 29.
	/// </summary>
	public	GameObject[]	m_AFIconObj;//0~29

	int						m_Number;
	/// <summary>
	/// Starts false, so Close works before any Show; Show sets it and ShowBU clears it at the end.
	/// </summary>
	bool					m_isClose;
	void	Start(){
		UIEventListener.Get(m_BG).onClick		= Close;
	}
	
	public	void	TeachCloseAFShow(){
		// Uses the same path as a background click, so it is also ignored while the reveal is
		// running.
		Close(m_BG);
	}
	
	void	Close(GameObject go){
		
		if( m_isClose == true )	return;
		
		GFXS		l_Close = ObjectPool.instance.GetObj<GFXS>("ShowBu2");
		if(l_Close!= null){
			l_Close.SetClose();
		}
		
		PxTapGameControl.instance.m_Clontrol.m_BakemonoHPUI.SetActive(true);
		PxTapGameControl.instance.m_Clontrol.m_TopUI.gameObject.SetActive(true);
		PxTapGameControl.instance.m_Clontrol.m_BotUI.gameObject.SetActive(true);
		PxTapGameControl.instance.m_TouchPanel.SetActive(true);
		
		foreach (HeroSkill t_Skill in PxTapGameControl.instance.m_Clontrol.m_HeroSkill) {
			// Passing true resumes skills and buffs paused by Show, which passes false.
			t_Skill.SkillOrBuffStop(true);
		}
		PxTapGameControl.instance.m_Clontrol.m_FriendSkill.SkillOrBuffStop(true);
		PxTapGameControl.instance.m_Clontrol.m_GuildSkill.SkillOrBuffStop(true);
		this.gameObject.SetActive(false);
	}
	
	public	void	Show(int i_Number){
		
		// Set first so a click on the background during the whole animation cannot close the panel
		// halfway.
		m_isClose = true;
		PxTapGameControl.instance.m_TouchPanel.SetActive(false);
		PxTapGameControl.instance.m_Clontrol.m_BakemonoHPUI.SetActive(false);
		PxTapGameControl.instance.m_Clontrol.m_TopUI.gameObject.SetActive(false);
		PxTapGameControl.instance.m_Clontrol.m_BotUI.gameObject.SetActive(false);
		foreach (HeroSkill t_Skill in PxTapGameControl.instance.m_Clontrol.m_HeroSkill) {
			t_Skill.SkillOrBuffStop(false);
		}
		PxTapGameControl.instance.m_Clontrol.m_FriendSkill.SkillOrBuffStop(false);
		PxTapGameControl.instance.m_Clontrol.m_GuildSkill.SkillOrBuffStop(false);
		
		// Every slot is darkened, then owned artifacts are turned white. The new one is left dark
		// so the reveal stands out.
		for( int i=0;i<m_AFIconObj.Length;i++){
			m_AFIconObj[i].GetComponent<SpriteRenderer>().color=Color.black;
			m_AFIconObj[i].SetActive(true);
		}
		for(int i =0;i<ArtifactForm.instance.GetAFHaveCount();i++){
			if(int.Parse( ArtifactForm.instance.GetAFHave(i,0) )!= i_Number){
				// Column 0 of each owned row is the artifact number, used directly as the slot
				// index.
				m_AFIconObj[int.Parse( ArtifactForm.instance.GetAFHave(i,0) )].GetComponent<SpriteRenderer>().color=Color.white;
			}
		}
		
		m_Number		= i_Number;
		SetAFIcon( m_Number );
		m_AFIcon.transform.localScale = new Vector3(0.4f,0.4f,1f);
		// The big icon starts at 0.4 scale on top of the new artifact's slot and stays hidden
		// until the effect ends.
		m_AFIcon.transform.position = m_AFIconObj[ m_Number ].transform.position;
		m_AFIcon.SetActive(false);
		m_AFName.text = "[DFC400FF]"+ TextLocalization.Language.text("bilf") +"[-]";
		m_TitleObj.SetActive(false);
		this.gameObject.SetActive(true);
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("NShowAF");
		StartCoroutine( ShowBU() );
	}
	
	IEnumerator		ShowBU(){
		GFX			_Show = ObjectPool.instance.GetObj<GFX>("ShowBu1");
		if (_Show != null) {
			_Show.Setup (m_AFIconObj [m_Number].transform.position);
		} 
		//啟動動畫
		yield return new WaitWhile(()=>{return _Show != null && _Show.gameObject.activeInHierarchy;});
		
		//停止動畫
		NguiUtil.SetColor( m_AFIcon , Color.black );
		// The slot is hidden so the moving icon takes its place on screen.
		m_AFIconObj[ m_Number ].SetActive(false);
		m_AFIcon.SetActive(true);
		
		yield return new WaitForSeconds(0.6f);
		//啟動動畫
		for(float i=0.4f;i<=1f;i+=Time.deltaTime*0.6f){
			float		_Size = Mathf.Min(i,1);
			m_AFIcon.transform.localScale = new Vector3(_Size,_Size,1f);
			m_AFIcon.transform.localPosition = Vector3.Lerp(m_AFIcon.transform.localPosition , new Vector3(0,225,0) , (i-0.4f) /0.6f);
			yield return new WaitForFixedUpdate();
		}
		
		//停止動畫
		m_AFIcon.transform.localScale = Vector3.one;
		// The loop can stop just short of 1, so the final scale and position are set exactly.
		m_AFIcon.transform.localPosition = new Vector3(0,225,0);
		NguiUtil.SetColor( m_AFIcon , Color.white );
		
		GFXS		_Shows = ObjectPool.instance.GetObj<GFXS>("ShowBu2");
		if(_Shows!= null){
			_Shows.SetOpen(m_AFIcon.transform.position);
		}
		
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("ShowAF",1);
		m_AFName.text = "[58C0FFFF]"+TextLocalization.Language.text( ArtifactForm.instance.GetAFData(m_Number,1) ) +"[-]";
		m_TitleObj.SetActive(true);
		// Each number from 0 to 29 falls into one of these groups, so every reveal starts one
		// story.
		if(m_Number == 5 || m_Number == 6  || m_Number == 23 ) {
			StoryControl.instance.ArtiFactGiamiaStory();
		}else if(m_Number == 26) {
			StoryControl.instance.ArtiFactKingStory();
		}else if(m_Number == 21 || m_Number == 20){
			StoryControl.instance.ArtiFactLeprechaunasStory();
		}else if(m_Number == 24 || m_Number == 29 || m_Number == 14 ){
			StoryControl.instance.ArtiFactEllasStory();
		}else if(m_Number == 13 || m_Number == 11 || m_Number == 4 || m_Number == 3 ){
			StoryControl.instance.ArtiFactMarsStory();
		}else if(m_Number == 27 || m_Number == 25 || m_Number == 28  ){
			StoryControl.instance.ArtiFactRiteteyaStory();
		}else if(m_Number == 8 || m_Number == 0 ||m_Number == 12 || m_Number == 2 || m_Number == 1 || m_Number == 7 ){
			StoryControl.instance.ArtiFactDemitolStory();
		}else if(m_Number == 16 || m_Number == 22 || m_Number == 10 || m_Number == 9 ||m_Number == 18 || m_Number == 19 || m_Number == 17 || m_Number == 15 ){
			StoryControl.instance.ArtiFactNivianStory();
		}
		
		yield return new WaitForSeconds(1f);
		// Closing is allowed again one second after the name appears, and the button's collider is
		// switched on.
		m_isClose = false;
		m_Btn.GetComponent<BoxCollider>().enabled = true;
	}
	
	/// <summary>
	/// Maps each artifact number 0 to 29 to its sprite; any other number leaves the current sprite
	/// unchanged.
	/// </summary>
	void	SetAFIcon(int i_AFNumber){
		if(i_AFNumber == 0){	//魔界之輪
			m_AFIcon.spriteName = "IT3027";
		}else if(i_AFNumber == 1){	//心花怒放
			m_AFIcon.spriteName = "IT3028";
		}else if(i_AFNumber == 2){   //赤輪奇幻
			m_AFIcon.spriteName = "IT3057";
		}else if(i_AFNumber == 3){    //哲璜治療
			m_AFIcon.spriteName = "IT3029";
		}else if(i_AFNumber == 4){	 //新檯的旋轉木馬
			m_AFIcon.spriteName = "IT3058";
		}else if(i_AFNumber == 5){   //炸彈罐
			m_AFIcon.spriteName = "IT3026";
		}else if(i_AFNumber == 6){	 //火焰熔爐
			m_AFIcon.spriteName = "IT3069";
		}else if(i_AFNumber == 7){	 //金色的漩渦
			m_AFIcon.spriteName = "IT3031";
		}else if(i_AFNumber == 8){	 //魔法飛沫
			m_AFIcon.spriteName = "IT3056";
		}else if(i_AFNumber == 9){	 //硬邦邦真是太棒了
			m_AFIcon.spriteName = "IT3030";
		}else if(i_AFNumber == 10){	 //涅普頓的色素
			m_AFIcon.spriteName = "IT3060";
		}else if(i_AFNumber == 11){  //終結大王國的起源
			m_AFIcon.spriteName = "IT1004";
		}else if(i_AFNumber == 12){    //爽爽世界
			m_AFIcon.spriteName = "IT3020";
		}else if(i_AFNumber == 13){	 //大圓環火球
			m_AFIcon.spriteName = "IT3070";
		}else if(i_AFNumber == 14){	 //聖胖妖精
			m_AFIcon.spriteName = "IT3066";
		}else if(i_AFNumber == 15){   //倫謝伊的贈金禮
			m_AFIcon.spriteName = "IT2015";
		}else if(i_AFNumber == 16){	 //羅林
			m_AFIcon.spriteName = "IT2016";
		}else if(i_AFNumber == 17){ //　幸福的凡雅拉
			m_AFIcon.spriteName = "IT3038";
		}else if(i_AFNumber == 18){ //馬雅先知
			m_AFIcon.spriteName = "IT0001";
		}else if(i_AFNumber == 19){ //年柚子
			m_AFIcon.spriteName = "IT3049";
		}else if(i_AFNumber == 20){ //倫謝伊的贈金禮
			m_AFIcon.spriteName = "IT2014";
		}else if(i_AFNumber == 21){ //馬雅之眼
			m_AFIcon.spriteName = "IT0002";
		}else if(i_AFNumber == 22){ //火藍兩傷
			m_AFIcon.spriteName = "IT3032";
		}else if(i_AFNumber == 23){ //吉烏沙之眼
			m_AFIcon.spriteName = "IT2011";
		}else if(i_AFNumber == 24){ //行走的格萊諾斯
			m_AFIcon.spriteName = "IT3012";
		}else if(i_AFNumber == 25){ //聖誕樹
			m_AFIcon.spriteName = "IT3071";
		}else if(i_AFNumber == 26){ //我愛企鵝
			m_AFIcon.spriteName = "IT0003";
		}else if(i_AFNumber == 27){ //晨曦之輝
			m_AFIcon.spriteName = "IT3001";
		}else if(i_AFNumber == 28){ //風中獨船客
			m_AFIcon.spriteName = "IT4062";
		}else if(i_AFNumber == 29){ //森林撒拉的早晨
			m_AFIcon.spriteName = "IT3064";
		}
	}
}
