/*
 * Keeps pools of BezierLine objects for coins, gems and the AF amount, and hands amounts to them.
 * Awake stores the singleton and puts each scene template at index 0 of its pool. It then clones
 * the rest under this object, each with a random curve from SetCurrencyObj, and seeds one shared
 * cursor at random. SetCoin, SetGem and SetTC step that cursor round-robin through their own pool
 * and send each chosen object a value and the start position through SetCurrency.
 */
using UnityEngine;

public class SprayCGValue : MonoBehaviour 
{
    /// <summary>
    /// The last Awake to run wins. SetGem and SetTC also require PxTapGameControl.instance to
    /// exist.
    /// </summary>
    public static SprayCGValue instance;

    public BezierLine m_CoinObj;
    public BezierLine m_GemObj;
    public BezierLine m_AFObj;
    /// <summary>
    /// Pool sizes are read only in Awake. Each must be at least 1, since the Set methods index the
    /// pool whenever the quantity is above zero.
    /// </summary>
    public int m_CoinQuantity = 40;
    public int m_GemQuantity = 20;
    public int m_AFQuantity = 20;

    private BezierLine[] m_CoinObjCount;
    private BezierLine[] m_GemObjCount;
    private BezierLine[] m_AFObjCount;
    /// <summary>
    /// Shared by all three pools. Each Set method wraps it against its own pool length before
    /// indexing, so a value left over from the 40-long coin pool cannot overrun the 20-long gem
    /// pool.
    /// </summary>
    private int m_count = 0;
    void Awake()
    {
        instance = this;
        m_CoinObjCount = new BezierLine[m_CoinQuantity];
        m_GemObjCount = new BezierLine[m_GemQuantity];
        m_AFObjCount = new BezierLine[m_AFQuantity];
        for(int i =0; i < m_CoinObjCount.Length; i++)
        {
            // Index 0 is the scene template itself, so it keeps its own curve and is not passed to
            // SetCurrencyObj.
            if(i <= 0)
            {
                m_CoinObjCount[0] = m_CoinObj;
            }
            else
            {
                m_CoinObjCount[i] = (BezierLine)GameObject.Instantiate(m_CoinObj, gameObject.transform);
                m_CoinObjCount[i].transform.localScale = Vector3.one;
                m_CoinObjCount[i].transform.localPosition = Vector3.one;
                SetCurrencyObj(m_CoinObjCount[i]);
            }
        }
        for (int i = 0; i < m_GemObjCount.Length; i++)
        {
            if (i == 0)
            {
                m_GemObjCount[0] = m_GemObj;
            }
            else
            {
                m_GemObjCount[i] = (BezierLine)GameObject.Instantiate(m_GemObj, gameObject.transform);
                m_GemObjCount[i].transform.localScale = Vector3.one;
                m_GemObjCount[i].transform.localPosition = Vector3.one;
                SetCurrencyObj(m_GemObjCount[i]);
            }
        }
        for (int i = 0; i < m_AFObjCount.Length; i++)
        {
            if (i == 0)
            {
                m_AFObjCount[0] = m_AFObj;
            }
            else
            {
                m_AFObjCount[i] = (BezierLine)GameObject.Instantiate(m_AFObj, gameObject.transform);
                m_AFObjCount[i].transform.localScale = Vector3.one;
                m_AFObjCount[i].transform.localPosition = Vector3.one;
                SetCurrencyObj(m_AFObjCount[i]);
            }
        }
        // The int Range excludes the upper bound, giving 0 to 39 with the default coin size.
        m_count = Random.Range(0, m_CoinObjCount.Length);
    }

    public void SetCoin(int i_quantity, double i_money, Vector3 i_startpos)
    {
        // The cursor advances before first use, so a new call starts one past the last object the
        // previous call used.
        m_count ++;
        if (m_count > m_CoinObjCount.Length -1)
        {
            m_count = 0;
        }
        double Surplus = i_money;
        // Example: 103 over 4 gives NumberOf 25. Three objects get 25, Surplus ends at 3, and the
        // last gets Floor(3 + 25) = 28, for 103 in total. Any fraction is dropped, and a quantity
        // of 0 sends nothing.
        double NumberOf = System.Math.Floor(i_money / i_quantity);
        for (int i =0; i < i_quantity; i++)
        {
            Surplus = Surplus -NumberOf;
            if (i == i_quantity -1)
            {
                m_CoinObjCount[m_count].SetCurrency(System.Math.Floor(Surplus + NumberOf), i_startpos);
            }
            else
            {
                m_CoinObjCount[m_count].SetCurrency(NumberOf, i_startpos);
            }
            m_count++;
            if (m_count > m_CoinObjCount.Length - 1)
            {
                m_count = 0;
            }
        }
    }

    public void SetGem(int i_quantity, double i_gem, Vector3 i_startpos)
    {
        m_count++;
        // The gem label's UIMove is shown before the gems are sent out.
        PxTapGameControl.instance.m_Clontrol.m_GemLabel.GetComponent<UIMove>().Show();
        if (m_count > m_GemObjCount.Length - 1)
        {
            m_count = 0;
        }
        // Gems are not split: each of the i_quantity objects receives the full i_gem value.
        double NumberOf = i_gem;
        for (int i = 0; i < i_quantity; i++)
        {
            m_GemObjCount[m_count].SetCurrency(NumberOf, i_startpos);
            m_count++;
            if (m_count > m_GemObjCount.Length - 1)
            {
                m_count = 0;
            }
        }
    }

    public void SetTC(int i_quantity, double i_af, Vector3 i_startpos)
    {
        m_count++;
        PxTapGameControl.instance.m_Clontrol.m_AFLabel.GetComponent<UIMove>().Show();
        if (m_count > m_AFObjCount.Length - 1)
        {
            m_count = 0;
        }
        double Surplus = i_af;
        // The same even split as SetCoin: the last object takes the remainder.
        double NumberOf = System.Math.Floor(i_af / i_quantity);
        for (int i = 0; i < i_quantity; i++)
        {
            Surplus = Surplus - NumberOf;
            if (i == i_quantity - 1)
            {
                m_AFObjCount[m_count].SetCurrency(System.Math.Floor(Surplus + NumberOf), i_startpos);
            }
            else
            {
                m_AFObjCount[m_count].SetCurrency(NumberOf, i_startpos);
            }
            m_count++;
            if (m_count > m_AFObjCount.Length - 1)
            {
                m_count = 0;
            }
        }
    }

    public void SetCurrencyObj(BezierLine m_Obj)
    {
        // The int Range gives 0 to 9. Cases 0 to 8 are explicit and 9 falls to the default, so
        // there are ten equally likely curve shapes.
        int RanCount = Random.Range(0, 10);
        switch (RanCount)
        {
            case 0:
                m_Obj.m_p1t1 = 0f;
                m_Obj.m_p1t2 = 1f;
                m_Obj.m_p2t1 = 1f;
                m_Obj.m_p2t2 = 0f;
                break;
            case 1:
                m_Obj.m_p1t1 = 0f;
                m_Obj.m_p1t2 = -0.5f;
                m_Obj.m_p2t1 = 0.5f;
                m_Obj.m_p2t2 = 0f;
                break;
            case 2:
                m_Obj.m_p1t1 = 0.6f;
                m_Obj.m_p1t2 = 1f;
                m_Obj.m_p2t1 = 0.6f;
                m_Obj.m_p2t2 = 1f;
                break;
            case 3:
                m_Obj.m_p1t1 = 0f;
                m_Obj.m_p1t2 = -0.5f;
                m_Obj.m_p2t1 = 1f;
                m_Obj.m_p2t2 = -0.5f;
                break;
            case 4:
                m_Obj.m_p1t1 = 0f;
                m_Obj.m_p1t2 = 1f;
                m_Obj.m_p2t1 = 0.5f;
                m_Obj.m_p2t2 = 0f;
                break;
            case 5:
                m_Obj.m_p1t1 = -0.5f;
                m_Obj.m_p1t2 = 0f;
                m_Obj.m_p2t1 = 0.5f;
                m_Obj.m_p2t2 = -0.5f;
                break;
            case 6:
                m_Obj.m_p1t1 = 0.3f;
                m_Obj.m_p1t2 = 0.5f;
                m_Obj.m_p2t1 = 0.5f;
                m_Obj.m_p2t2 = 0.3f;
                break;
            case 7:
                m_Obj.m_p1t1 = 0f;
                m_Obj.m_p1t2 = 0f;
                m_Obj.m_p2t1 = -0.4f;
                m_Obj.m_p2t2 = -0.5f;
                break;
            case 8:
                m_Obj.m_p1t1 = -0.2f;
                m_Obj.m_p1t2 = 0f;
                m_Obj.m_p2t1 = 0f;
                m_Obj.m_p2t2 = -1f;
                break;
            default:
                m_Obj.m_p1t1 = 0f;
                m_Obj.m_p1t2 = 0.6f;
                m_Obj.m_p2t1 = 0.6f;
                m_Obj.m_p2t2 = 0f;
                break;
        }
    }
}
