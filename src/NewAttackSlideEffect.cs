/*
 * Shows a slide-attack target at a given position, turned to a random angle chosen by quadrant,
 * with a floating countdown. A press on it followed by a release at least m_Distance away and near
 * m_Aims counts as a hit; Damage then strikes the current enemy with a factor set by
 * HeroForm.instance.m_SlideAttackState. Setup starts it and StartUp hides it when the countdown
 * ends, clearing PxTapGameControl's m_NewAttackSlideEffectMax. At level 1 a hit only adds to
 * m_NewAttackSlideEnergy, and the fifth hit deals damage.
 */
using UnityEngine;
using System.Collections;

public class NewAttackSlideEffect : MonoBehaviour {

	public float m_Distance;
	Vector3 m_StartPos;
	float m_Angle;
	public GameObject m_Aims;
	public GameObject m_To;
	int m_ChooseTime=0;
	/// <summary>
	/// Parallel tables indexed by m_ChooseTime: countdown seconds and damage factor, e.g. index 1
	/// gives 1 second and 110 × 10 = 1100 at level 3.
	/// </summary>
	float[] m_TimeLimit=new float[]{5,1.0f,1.5f};
	float[] m_DamageBasu=new float[]{1,10,3};
	public void Setup(Vector3 position){
		// Alpha falls linearly as the camera's orthographic size grows from 6.5 to 25: size 6.5
		// gives 1, 15.75 gives 0.5, 25 gives 0.
		NguiUtil.SetColor(FloatTextPanel.instance.m_EffectTxt,new Color(1,0.6f,0.0f,1-(PxTapGameControl.instance.m_SheepCamera.orthographicSize-6.5f)/(25-6.5f)));
		transform.position=position;
		m_To.transform.localScale=Vector3.one;
		// Each quadrant around x = 0, y = 0.55 has its own 90-degree range; a position exactly on
		// either line matches no branch and m_Angle keeps its previous value.
		if(transform.position.x>0&&transform.position.y>0.55f){
			m_Angle=Random.Range(180f,270f);
		}else if(transform.position.x<0&&transform.position.y>0.55f){
			m_Angle=Random.Range(270f,360f);
		}else if(transform.position.x>0&&transform.position.y<0.55f){
			m_Angle=Random.Range(90f,180f);
		}else if(transform.position.x<0&&transform.position.y<0.55f){
			m_Angle=Random.Range(0f,90f);
		}
		
		transform.localEulerAngles=new Vector3(0,0,m_Angle);
		// 57.29577 is degrees per radian; startRotation3D takes radians, and subtracting this
		// object's rotation counters it on the particles.
		m_To.GetComponent<ParticleSystem>().startRotation3D=(new Vector3(0,0,45)-transform.localEulerAngles)/57.29577f;
		m_Aims.GetComponent<ParticleSystem>().startRotation3D=-(transform.localEulerAngles/57.29577f);
		m_Distance=Vector3.Distance(transform.position,m_Aims.transform.position);
		// Only level 3 picks a random entry; every other level uses 5 seconds and factor 1.
		if(HeroForm.instance.m_SlideAttackState==3){
			m_ChooseTime=Random.Range(0,m_TimeLimit.Length);
		}else{
			m_ChooseTime=0;
		}
		gameObject.SetActive(true);
		FloatTextPanel.EffectTxtShow(m_TimeLimit[m_ChooseTime]+"s",24,new Color(1,0.6f,0.0f),transform.position);
		StartCoroutine(StartUp());
		
	}
	public void Close(){
		gameObject.SetActive(false);
		FloatTextPanel.EffectTxtClose();
	}
	/// <summary>
	/// After 0.5 s the timer drops 0.1 every 0.1 s, so 5 seconds takes about 50 ticks; the shown
	/// value is clamped at zero.
	/// </summary>
	IEnumerator StartUp(){
		yield return new WaitForSeconds(0.5f);
		float _time=m_TimeLimit[m_ChooseTime];
		while(_time>0){
			_time-=0.1f;
			FloatTextPanel.EffectTxtSet(Mathf.Max(_time,0).ToString("0.0")+"s",24);
			
			yield return new WaitForSeconds(0.1f);
		}
		FloatTextPanel.EffectTxtClose();
		PxTapGameControl.instance.m_NewAttackSlideEffectMax=0;
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Press stores the screen position and enlarges m_To. Release turns the screen drag into
	/// world-like units with 0.0015625 per pixel plus 0.05, so 320 pixels gives 0.55, and a hit
	/// also needs the release point within 0.15 of m_Aims.
	/// </summary>
	void OnPress (bool i_State){
		if(PxTapGameControl.instance.m_NowBakemono==null||PxTapGameControl.instance.m_TouchPanel.activeInHierarchy==false)return;
		if(i_State){
			m_To.transform.localScale=new Vector3(3,3,3);
			m_StartPos=Input.mousePosition;
		}else{
			//滑動到的距離
			float _distance=Vector3.Distance(m_StartPos,Input.mousePosition)*0.0015625f+0.05f;
			Vector3 _mouse=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			float _meDistance=Vector3.Distance(_mouse,m_Aims.transform.position);
			if(_distance>=m_Distance&&_meDistance<=0.15f){
				FloatTextPanel.EffectTxtClose();
				// Below five hits, level 1 plays the small boom, hides the target and sets the
				// show time to 5 instead of dealing damage.
				if(HeroForm.instance.m_SlideAttackState==1){
					PxTapGameControl.instance.m_NewAttackSlideEnergy++;
					if(PxTapGameControl.instance.m_NewAttackSlideEnergy==5){
						Damage();
						PxTapGameControl.instance.m_NewAttackSlideEnergy=0;
					}else{
						DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("NasE");
						GFX g=ObjectPool.instance.GetObj<GFX>("SlideAttackBoom");
						if(g!=null){
							g.Setup(m_Aims.transform.position);
						}
						PxTapGameControl.instance.m_NewAttackSlideEffectMax=0;
						PxTapGameControl.instance.m_NewAttackSlideShowTime=5;
						gameObject.SetActive(false);
					}
					
				}else{
					Damage();//攻擊
					
				}
				
			}else{
				// A miss just restores m_To's scale so the player can try again.
				m_To.transform.localScale=Vector3.one;
			}
		}
		
	}
	/// <summary>
	/// Hides the target and clears the max before the enemy check, so it is removed even with no
	/// enemy. Levels 0 to 2 use 1, 500 and 105 and level 3 uses 110 times the table factor, then
	/// the enemy's HP is copied to m_BossHP and checked for death.
	/// </summary>
	public void Damage(){
		PxTapGameControl.instance.m_NewAttackSlideEffectMax=0;
		
		gameObject.SetActive(false);
		if(PxTapGameControl.instance.m_NowBakemono==null){
			return;
		}
		float _AtkPoint=1;
		if(HeroForm.instance.m_SlideAttackState==0){
			_AtkPoint=1;
		}else if(HeroForm.instance.m_SlideAttackState==1){
			_AtkPoint=500;
		}else if(HeroForm.instance.m_SlideAttackState==2){
			_AtkPoint=105;
		}else if(HeroForm.instance.m_SlideAttackState==3){
			_AtkPoint=110*m_DamageBasu[m_ChooseTime];
		}
		PxTapGameControl.instance.m_NowBakemono.IsDamage(0, HeroForm.instance.GetAllTouchDamage(), _AtkPoint, true,false,false,true); 
		PxTapGameControl.instance.m_BossHP=PxTapGameControl.instance.m_NowBakemono.m_HP;
		PxTapGameControl.instance.BakemonoisDeath(PxTapGameControl.instance.m_BossHP);
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("NasBoom");
		GFX g=null;
		if(HeroForm.instance.m_SlideAttackState==1||HeroForm.instance.m_SlideAttackState==2){
			g=ObjectPool.instance.GetObj<GFX>("NewAttackChopped");
		}else if(HeroForm.instance.m_SlideAttackState==3){
			g=ObjectPool.instance.GetObj<GFX>("NewAttackChopped");
		}
		if(g!=null){
			g.Setup(PxTapGameControl.instance.m_NowBakemono.transform.position);
		}
	}
	
}
