/*
 * Shows a touch-attack sprite that grows as PxTapGameControl.instance.m_NewAttackTouchCount climbs
 * toward 20 and keeps turning toward the current enemy. Setup starts it; Update fades it with
 * camera zoom and scales it, and at 20 touches either flies at the enemy on its own at level 1 or
 * enables the collider so OnMouseDown starts the strike. AttackAnimation moves it onto the enemy
 * and calls Damage, which lowers m_NewAttackTouchEffectMax. Below level 3, running out of
 * m_ActiveTime hides it and resets the count.
 */
using UnityEngine;
using System.Collections;

public class NewAttackTouchEffect : MonoBehaviour {
	float m_ActiveTime=0;
	int m_TouchCount=0;
	bool m_isEnough=false;
	bool m_isAttack=false;
	public Spine.Unity.SkeletonAnimation m_Spin;

	void Update(){
		if (!SystemSettings.SettingData.instance.zoom) {
			// Same zoom fade as the slide target: alpha 1 at size 6.5 down to 0 at 25.
			m_Spin.skeleton.SetColor(new Color(1, 1, 1, 1 - (PxTapGameControl.instance.m_SheepCamera.orthographicSize - 6.5f) / (25 - 6.5f)));
		} else {
			m_Spin.skeleton.SetColor(new Color(1, 1,1 ));
		}
		
		if(m_isAttack==false)
			SetAngles();
		// Once 20 touches are reached, scaling and the timer stop; only the tint and, until the
		// strike, the rotation continue.
		if(m_isEnough)return;
		float _point=0;
		if (!SystemSettings.SettingData.instance.zoom) {
			// For example 10 touches gives scale 0.75 without zoom and 1.5 with it.
			_point = PxTapGameControl.instance.m_NewAttackTouchCount / 20f * 0.5f + 0.5f;//0.5~1.0
		} else {
			_point = PxTapGameControl.instance.m_NewAttackTouchCount / 20f * 1f + 1f;//1.0~2.0
		}
		transform.localScale=new Vector3(_point,_point,_point);
				
		if(PxTapGameControl.instance.m_NewAttackTouchCount>=20){
			m_isEnough=true;
			m_Spin.AnimationName="anim02";
			
			if(HeroForm.instance.m_TouchAttackState==1){
				m_isAttack=true;
				StartCoroutine(AttackAnimation());
			}else{
				// Other levels reset the count and wait for a tap on the collider instead of
				// striking at once.
				PxTapGameControl.instance.m_NewAttackTouchCount=0;
				GetComponent<BoxCollider>().enabled=true;
			}
			
		}else{
			m_ActiveTime-=Time.deltaTime;
			
			// At level 2 each new touch refreshes the 5-second timer; level 1 keeps the 5 seconds
			// from Setup, and level 3 never expires here.
			if(HeroForm.instance.m_TouchAttackState==2&&PxTapGameControl.instance.m_NewAttackTouchCount>m_TouchCount){
				m_TouchCount=PxTapGameControl.instance.m_NewAttackTouchCount;
				m_ActiveTime=5;
			}
			if(m_ActiveTime<=0&&HeroForm.instance.m_TouchAttackState<3){
				PxTapGameControl.instance.m_NewAttackTouchEffectMax--;
				PxTapGameControl.instance.m_NewAttackTouchCount=0;
				gameObject.SetActive(false);
			}
		}
	}
	//開啟
	public void Setup(Vector3 position){
		transform.position=position;
		m_isEnough=false;
		m_isAttack=false;
		m_TouchCount=0;
		m_Spin.AnimationName="anim01";
		transform.localScale=new Vector3(0.5f,0.5f,0.5f);
		if(HeroForm.instance.m_TouchAttackState==1||HeroForm.instance.m_TouchAttackState==2)
			m_ActiveTime=5;
		
		GetComponent<BoxCollider>().enabled=false;
		gameObject.SetActive(true);
	}
	//關閉
	public void Close(){
		gameObject.SetActive(false);
	}
	//設定角度
	void SetAngles(){
		if(PxTapGameControl.instance.m_NowBakemono==null)return;
		// Atan of dy/dx yields −90 to 90 degrees, and the ±90 chosen by the side the sprite is on
		// resolves the half-plane, e.g. directly right of the enemy gives 0 + 90 = 90.
		float Angle=Mathf.Rad2Deg*Mathf.Atan((transform.position.y-PxTapGameControl.instance.m_NowBakemono.transform.position.y)
		                                      /(transform.position.x-PxTapGameControl.instance.m_NowBakemono.transform.position.x));
		
		if(transform.position.x-PxTapGameControl.instance.m_NowBakemono.transform.position.x<0){
			Angle-=90;
		}else{
			Angle+=90;
		}
		
		transform.localEulerAngles=new Vector3(0,0,Angle);
	}
	void OnMouseDown(){
		if(PxTapGameControl.instance.m_NowBakemono==null||PxTapGameControl.instance.m_TouchPanel.activeInHierarchy==false)return;
		
		GetComponent<BoxCollider>().enabled=false;
		m_isAttack=true;
		StartCoroutine(AttackAnimation());
	}
	
	IEnumerator AttackAnimation(){
		if(PxTapGameControl.instance.m_NowBakemono==null){
			Damage();
			yield break;
		}
		Vector3 _pos = PxTapGameControl.instance.m_NowBakemono.GetRangePostion ();
		// The target is read once; MoveTowards at 20 units per second lands exactly on it, which
		// ends the loop.
		while(Vector3.Distance(transform.position,_pos)>0){
			transform.position = Vector3.MoveTowards(transform.position, _pos, 20 * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		// Damage comes 0.1 s after arrival, and the sprite stays 0.9 s more before hiding.
		yield return new WaitForSeconds(0.1f);
		Damage();
		yield return new WaitForSeconds(0.9f);
		gameObject.SetActive(false);
	}
	/// <summary>
	/// The counter is lowered before the enemy check so the slot frees even without a hit. Levels 0
	/// to 3 give 1, 20, 25 and 30.
	/// </summary>
	public void Damage(){
		GetComponent<BoxCollider>().enabled=false;
		PxTapGameControl.instance.m_NewAttackTouchEffectMax--;
		float _AtkPoint=1;
		if(HeroForm.instance.m_TouchAttackState==0){
			_AtkPoint=1;
		}else if(HeroForm.instance.m_TouchAttackState==1){
			_AtkPoint=20;
		}else if(HeroForm.instance.m_TouchAttackState==2){
			_AtkPoint=25;
		}else if(HeroForm.instance.m_TouchAttackState==3){
			_AtkPoint=30;
		}
		
		if(PxTapGameControl.instance.m_NowBakemono==null||PxTapGameControl.instance.m_TouchPanel.activeInHierarchy==false){
			gameObject.SetActive(false);return;
		}
		PxTapGameControl.instance.m_NowBakemono.IsDamage(0, HeroForm.instance.GetAllTouchDamage(), _AtkPoint, true,false,true,false); 
		PxTapGameControl.instance.m_BossHP=PxTapGameControl.instance.m_NowBakemono.m_HP;
		PxTapGameControl.instance.BakemonoisDeath(PxTapGameControl.instance.m_BossHP);
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("NasBoom");
		TouchTap g=ObjectPool.instance.GetObj<TouchTap>("NewAttackBoom");
		if(g!=null){
			g.SetOpen(transform.position);
		}
	}
	
}
