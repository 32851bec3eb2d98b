/*
 * Flies a reward icon along a cubic Bezier curve and credits the currency when it arrives.
 * SetCurrency stores the amount and start point, picks a flight time and activates the object,
 * which triggers OnEnable to place the two control points and build the curve. Update then moves
 * m_MoveObject along the curve. When time runs out it deactivates the object, credits coin, gem or
 * TransCrystal according to m_Category, shows floating text and refreshes the UI.
 */
using UnityEngine;
using SimpleMath;
using DarkTonic.MasterAudio;

public class BezierLine : MonoBehaviour {

	/// <summary>
	/// 旅行時間
	/// </summary>
	public float MaxTime;

    /// <summary>
    /// 角度1
    /// </summary>
    public float m_p1t1;

    /// <summary>
    /// 角度2
    /// </summary>
    public float m_p1t2;

    /// <summary>
    /// 角度1
    /// </summary>
    public float m_p2t1;

    /// <summary>
    /// 角度2
    /// </summary>
    public float m_p2t2;

    /// <summary>
    /// p0開始
    /// </summary>
    public Vector3 m_StartPoint;

    /// <summary>
    /// p3目的地
    /// </summary>
    public Transform m_EndPoint;

    /// <summary>
    /// p1曲線點1
    /// </summary>
    public Transform p1;

    /// <summary>
    /// p2曲線點2
    /// </summary>
    public Transform p2;

    /// <summary>
    /// 移動物件
    /// </summary>
    public Transform m_MoveObject;

    /// <summary>
    /// 類別
    /// </summary>
    public int m_Category;

    /// <summary>
    /// 目前時間
    /// </summary>
    private float NowTime;

    /// <summary>
    /// 貝茲
    /// </summary>
    private BezierCurve m_Curve;

    /// <summary>
    /// 長度
    /// </summary>
    private float CurveLenght;

    /// <summary>
    /// 目前貨幣
    /// </summary>
    double m_currency;

    /// <summary>
    /// 設定貨幣數量
    /// </summary>
    public void SetCurrency(double i_currency,Vector3 i_startpos)
    {
        m_currency = i_currency;
        m_StartPoint = i_startpos;
        // The integer Range excludes its maximum, so it yields 5 to 14, giving a flight time of
        // 0.5 to 1.4 seconds.
        MaxTime = UnityEngine.Random.Range(5, 15) * 0.1f;
        NowTime = 0;
        // Activation has to come last, because OnEnable reads m_StartPoint. If the object is
        // already active, OnEnable does not run again and the previous curve stays in use.
        this.gameObject.SetActive(true);
    }

	void OnEnable () 
	{
        // Both control points are derived from the current start and end positions using the tuned
        // parameter pairs, and are recomputed on every activation.
        p1.position = BezierCurve.GetOffsetPoint(m_StartPoint, m_EndPoint.position, m_p1t1, m_p1t2);
        p2.position = BezierCurve.GetOffsetPoint(m_StartPoint, m_EndPoint.position, m_p2t1, m_p2t2);
        m_Curve = new BezierCurve(m_StartPoint, p1.position, p2.position, m_EndPoint.position);
	}
	
	// Update is called once per frame
	void Update () 
	{
		NowTime += Time.deltaTime;

		// On expiry, the reward is granted exactly once, because NowTime is reset and the object
		// is deactivated, which stops later Update calls.
		if (NowTime > MaxTime)
		{
			this.gameObject.SetActive(false);
			NowTime = 0;
            switch (m_Category){
                case 0:
                    MasterAudio.PlaySoundAndForget("OnCoin");
                    //Pay 獲取
                    PXSave.earnCurrency(InGameCurrency.coin, m_currency);
                    // The third argument is 8 when skill 5 is in state 2 or 4 and 1 otherwise.
                    // Gems pass 2 and the default case passes 3.
                    FloatTextPanel.FloatShow(
                      ACValue.instance.SetString(m_currency),
                      20,
                      HeroSkillForm.GetSkillState(5) == 2 || HeroSkillForm.GetSkillState(5) == 4 ? 8 : 1,
                      new Vector3(m_MoveObject.localPosition.x, m_MoveObject.localPosition.y, 0),
                      3.5f,
                      2f,
                      new Vector3(0, 200, 0),
                      true);
                    break;
                case 1:
                    MasterAudio.PlaySoundAndForget("Gem");
                    //Pay 獲取
                    PXSave.earnCurrency(InGameCurrency.gem, m_currency);
                    FloatTextPanel.FloatShow(
                      ACValue.instance.SetString(m_currency),
                      20,
                      2,
                      new Vector3(m_MoveObject.localPosition.x, m_MoveObject.localPosition.y, 0),
                      3.5f,
                      2f,
                      new Vector3(0, 200, 0),
                      true);
                    break;
                // Any category other than 0 or 1 credits TransCrystal and plays no sound.
                default:
                    //Pay 獲取
                    PXSave.earnCurrency(InGameCurrency.TransCrystal, m_currency);
                    FloatTextPanel.FloatShow(
                      ACValue.instance.SetString(m_currency),
                      20,
                      3,
                      new Vector3(m_MoveObject.localPosition.x, m_MoveObject.localPosition.y, 0),
                      3.5f,
                      2f,
                      new Vector3(0, 200, 0),
                      true);
                    break;
            }
			PxTapGameControl.instance.UpdateUI(null, null);
		}
		
		// After expiry NowTime is 0, so the percentage is 0 and the hidden icon snaps back to the
		// start of the curve.
		float percent = NowTime / MaxTime;
		m_MoveObject.position = m_Curve.GetPointAtTime(percent);
	}
}
