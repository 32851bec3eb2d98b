using UnityEngine;

/// <summary>
/// 聖物資料表
/// </summary>
public class ArtifactForm : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so other scripts can only read it after this object has awakened.
	/// </summary>
	public static  ArtifactForm instance;
	//聖物資料
	public	string		[,]	m_AFData;
	//聖物持有
	public	string		[,]	m_AFHave;
	//聖物總數
	public	int				m_AFHaveCount;     //初始持有聖物數量為0

	//手技能CD
	public	float		m_Skill1_CD;
	//火藥炮 持續時間
	public	float		m_Skill2_HT;
	//火藥炮 CD
	public	float		m_Skill2_CD;
	//熊人 持續時間
	public	float		m_Skill3_HT;
	//熊人 CD
	public	float		m_Skill3_CD;
	//劍舞 持續時間
	public	float		m_Skill4_HT;
	//劍舞 CD
	public	float		m_Skill4_CD;	
	//蜘蛛 持續時間
	public	float		m_Skill5_HT;
	//蜘蛛 CD
	public	float		m_Skill5_CD;	
	//大地族人 持續時間
	public	float		m_Skill6_HT;
	//大地族人 CD
	public	float		m_Skill6_CD;
	
	//基本爆擊%數
	public	float		m_Crit;
	//基本爆擊傷害加乘
	public	float		m_CritDamage;
	//基本輸出 倍率*100
	public	float		m_TouchDamage;
	//聖物對DPS加成
	public	int[]		m_DPS;
	/// <summary>
	/// Single summed relic DPS value returned by GetAllAFDPS; the statistics panel divides it by
	/// 100 for display.
	/// </summary>
	public	int			m_AFDPS;
	//聖物開啟時對DPS加成%數
	public	float		m_AFAddDPS_On;
	//聖物關閉時對DPS加成%數
	public	float		m_AFAddDPS_Off;
	//聖物升級，邏輯公式
	public	float		m_Upgrade_SD;
	//聖物關閉時對金幣加成%數
	public	float		m_AFAddCoin_Off;
	//聖物開啟時對金幣加成%數
	public	float		m_AFAddCoin_On;
	//一般怪掉落金幣加成幾%
	public	float		m_AFAddCoin_Ordinary;
	//王掉落金幣加成幾%
	public	float		m_AFAddCoin_Boss;
	//金幣怪掉落加成%數
	public	float		m_AFAddCoin_Money;
	//金幣怪 十倍金幣爆出
	public	float		m_MoneyShow;
	//一般怪掉落金幣幾十倍
	public	float		m_AF10Coin_Ordinary;
	//寵物死亡機率降低%數
	public float		m_PetDeathPossibility;
	//寵物死亡時間降低%數
	public float		m_PetDeathTime;
	//神聖晶幣加成%數
	public float		m_Holy_AD;
	//關卡閾值 增加倍數 0代表關閉 ，1代表開啟
	public	float		m_Level_SD;
	//王強化值 0代表關閉 ，1代表開啟
	public	float		m_BossHP_SD;
	//Boss計時邏輯 增加秒數 0代表關閉 ，1代表開啟
	public	float		m_BossTime_AD;

	void   Awake(){    
		instance=this;
		LoadJSON();
	}
	
	private  void  LoadJSON(){
		// Throws if the "Config/ArtifactForm" resource is missing, since the null from the cast is
		// dereferenced.
		SimpleJSON.JSONClass	levelform = SimpleJSON.JSONNode.Parse( ( Resources.Load ("Config/ArtifactForm") as TextAsset ).text ) as SimpleJSON.JSONClass;
		// The table is fixed at 30 relics by 10 fields; the config must hold at least that many
		// rows and columns.
		m_AFData					= new string[30,10];
		for(int i=0;i<30;i++){
			for(int j=0;j<10;j++){
				m_AFData[i,j]		= levelform["AFData"][i][j]; 
			}
		}
		// Owned relics use 3 fields each: column 0 is the relic number and column 2 its level, as
		// read elsewhere in this code.
		m_AFHave					= new string[30,3];
		m_DPS						= new int[30];
	}
	
	public	int GetAFHaveCount(){
		return  m_AFHaveCount;
	}
	public	string GetAFData(int i_AFNumber , int i_AFData){
		return m_AFData[i_AFNumber , i_AFData];
	}
	public	string GetAFHave(int i_AFNumber , int i_AFData){
		return m_AFHave[i_AFNumber , i_AFData];
	}
	//取得聖物DPS
	public	int	GetAllAFDPS(){
		return m_AFDPS;
	}
    //取得聖物內最大等級
	public	int	GetMaxAFLevel(){
		int		l_MAX = 0;
		// Only the first m_AFHaveCount rows count as owned; with zero owned this returns 0.
		for(int i =0;i<GetAFHaveCount();i++){
			// The level field must parse as an int or int.Parse throws.
			if( l_MAX < int.Parse( GetAFHave(i,2) ) ){
				l_MAX = int.Parse( GetAFHave(i,2) );
			}
       }
		 return	l_MAX;
	}
}
