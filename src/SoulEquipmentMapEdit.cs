/*
 * Drives a wandering sheep sprite on a map. OpenSheep caches the child SpriteRenderers and their
 * base sorting orders, sets a random resting pose and starts AiLoop. Every 5 to 11 seconds AiLoop
 * either picks a new resting pose through Kanryou or chooses a nearby point that passes the
 * MovePath checks and switches to Run or Walk. Update then moves toward that point, faces it,
 * re-sorts the renderers by height and falls back to Idel on arrival. SetAnim and SetPhiz turn
 * states into Animator bools and an emote sprite, and ignore repeated values.
 */
using UnityEngine;
using System.Collections;

public class SoulEquipmentMapEdit : MBehaviour 
{
    /// <summary>
    /// Driven only through the six bools written in SetAnim.
    /// </summary>
    public Animator m_SA;
    public GameObject m_SheepObj;
    public SpriteRenderer m_PhizObj;
    /// <summary>
    /// World units per second, used by Update for both Run and Walk.
    /// </summary>
    public float m_Speed;


    public enum SheepState
    {
        Run = 0,
        Walk = 1,
        Feed = 2,
        Idel = 3,
        Idel2 = 4,
        Sleep = 5,
        Shock = 6
    }

    public enum SheepPhiz
    {
        Close = 0,
        Sleep = 1,
        Heart = 2,
        Sad = 3,
        Phiz01 = 4,
        Phiz02 = 5,
        Phiz03 = 6,
        Phiz04 = 7,
        Phiz05 = 8,
        Phiz06 = 9,
        Phiz07 = 10,
        Phiz08 = 11,
        Phiz09 = 12,
        Phiz10 = 13,
        Phiz11 = 14,
        Phiz12 = 15,
    }

    /// <summary>
    /// Starting as Idel keeps Update from moving or touching m_Renderers until Run or Walk is set.
    /// m_Renderers is filled only by OpenSheep, so movement states must not be set before it runs.
    /// </summary>
    SheepState m_State = SheepState.Idel;

    /// <summary>
    /// Defaults to Close, so a first SetPhiz(Close) returns early without hiding the emote object.
    /// </summary>
    SheepPhiz m_Phiz;

    /// <summary>
    /// Written by AiLoop and read each frame by Update while running or walking.
    /// </summary>
    Vector3 m_Destination;



    SpriteRenderer[] m_Renderers;
    /// <summary>
    /// Original sortingOrder of each renderer, at the same index as m_Renderers, so the height
    /// offset is always added to the base and never piles up.
    /// </summary>
    int[] m_BasisOrderInLayer;

	public string m_layerName;

    void Update()
    {
        if(m_State == SheepState.Run || m_State == SheepState.Walk)
        {
			// A negative x scale mirrors the sprite when the target lies to the right. Both
			// branches force the magnitude to 0.7, overriding any scale set in the scene.
			if (transform.position.x < m_Destination.x) 
			{
				transform.localScale = new Vector3 (-0.7f, 0.7f, 0.7f);
			}  
			else
			{
				transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
			}
           
            // ClampMagnitude caps each step so the sheep never overshoots. With speed 2 and a 0.02
            // s frame, it moves at most 0.04 units.
            transform.position += Vector3.ClampMagnitude(m_Destination - transform.position ,m_Speed * Time.deltaTime);

            for (int i = 0; i < m_Renderers.Length; i++)
            {
                // The offset is Floor(2 - y) * 10, so it changes in steps of 10 per whole world
                // unit. At y = 0.3 it adds 10; at y = -0.5 it adds 20, so lower sheep draw in
                // front.
                m_Renderers[i].sortingOrder = m_BasisOrderInLayer[i] + (int)(Mathf.Floor(2f - transform.position.y) * 10f);
            }

            // A squared distance under 0.1 means arrival within about 0.32 units. Setting Idel
            // also stops this branch on the next frame.
            if ((m_Destination - transform.position).sqrMagnitude < 0.1f)
            {
                SetAnim(SheepState.Idel);
                SetPhiz(SheepPhiz.Close);
            }
        }
    }


    IEnumerator AiLoop()
    {
        while (true)
        {
            // The float Range includes both ends, so the pause lies anywhere from 5 to 11 seconds.
            yield return new WaitForSeconds(Random.Range(5f, 11f));
            // The int Range excludes 20, giving 6 chances in 20 (30%) to rest in place instead of
            // wandering.
            if (Random.Range(0, 20) < 6)
            {
                
                Kanryou();
            }
            else
            {
                // ゴール位置をランダムに抽出
                Vector2 ranPos = Random.insideUnitCircle * 2f;
                // The offset stays within radius 2 of the current position, and z is kept at the
                // sheep's own value.
                Vector3 wander = new Vector3(ranPos.x, ranPos.y, 0f) + transform.position;
				// A candidate is used only when IsObjPosInSPPolygon is true and
				// IsObjPosInSOLPolygon is false. Otherwise the sheep goes Idel with no emote and
				// waits for the next tick.
				if (MovePath.IsObjPosInSPPolygon(wander) && !MovePath.IsObjPosInSOLPolygon(wander) ) {
					// 散歩用の座標に設定
					m_Destination = wander;
					SetPhiz(SheepPhiz.Close);
					// An even split between Run and Walk; Update moves both at m_Speed.
					if (Random.Range(0,2) == 0)
					{
						SetAnim(SheepState.Run);
					}
					else
					{
						SetAnim(SheepState.Walk);
					}
				} else {
					SetAnim(SheepState.Idel);
					SetPhiz(SheepPhiz.Close);
				}
            }
        }
    }

    public void OpenSheep()
    {
        m_Renderers = m_SheepObj.GetComponentsInChildren<SpriteRenderer>();
        m_BasisOrderInLayer = new int[m_Renderers.Length];

        for (int i = 0; i < m_Renderers.Length; i++)
        {
			m_Renderers [i].sortingLayerName = m_layerName;
            // The base order is saved before the height offset is applied, which Update relies on.
            m_BasisOrderInLayer[i] = m_Renderers[i].sortingOrder;
            m_Renderers[i].sortingOrder = m_BasisOrderInLayer[i] + (int)(Mathf.Floor(2f - transform.position.y) * 10f);
        }
        SetActive(true);
        Kanryou();
		// Each call starts another AiLoop; nothing here stops an earlier one.
		StartCoroutine(AiLoop());
    }

    public void Kanryou()
    {
        // One draw in four (0 of 0..3) gives Sleep with the sleep emote. Otherwise a pose is
        // chosen from Idel2, Feed and Idel, and a second draw of 0..6 picks one of Phiz01 to
        // Phiz07. Calling this while moving also ends the movement, because Update only moves in
        // Run or Walk.
        int i_step = Random.Range(0, 4);
        if(i_step == 0)
        {
            SetAnim(SheepState.Sleep);
            SetPhiz(SheepPhiz.Sleep);
        }
        else
        {
            if (i_step == 1)
            {
                SetAnim(SheepState.Idel2);
            }
            else if(i_step == 2)
            {
                SetAnim(SheepState.Feed);
            }
            else
            {
                SetAnim(SheepState.Idel);
            }
            i_step = Random.Range(0, 7);
            if (i_step == 0)
            {
                SetPhiz(SheepPhiz.Phiz01);
            }
            else if (i_step == 1)
            {
                SetPhiz(SheepPhiz.Phiz02);
            }
            else if (i_step == 2)
            {
                SetPhiz(SheepPhiz.Phiz03);
            }
            else if (i_step == 3)
            {
                SetPhiz(SheepPhiz.Phiz04);
            }
            else if (i_step == 4)
            {
                SetPhiz(SheepPhiz.Phiz05);
            }
            else if (i_step == 5)
            {
                SetPhiz(SheepPhiz.Phiz06);
            }
            else if (i_step == 6)
            {
                SetPhiz(SheepPhiz.Phiz07);
            }


        }
       
    }

    public void SetAnim(SheepState i_State)
    {
        // The early return keeps the Animator bools from being rewritten for the same state. Idel
        // and the default case clear all six bools.
        if (m_State == i_State)
            return;
        switch (i_State)
        {
            case SheepState.Run:
                m_SA.SetBool("run", true);
                m_SA.SetBool("walk", false);
                m_SA.SetBool("feed", false);
                m_SA.SetBool("static2", false);
                m_SA.SetBool("couch", false);
                m_SA.SetBool("shock", false);
                break;
            case SheepState.Walk:
                m_SA.SetBool("run", false);
                m_SA.SetBool("walk", true);
                m_SA.SetBool("feed", false);
                m_SA.SetBool("static2", false);
                m_SA.SetBool("couch", false);
                m_SA.SetBool("shock", false);
                break;
            case SheepState.Feed:
                m_SA.SetBool("run", false);
                m_SA.SetBool("walk", false);
                m_SA.SetBool("feed", true);
                m_SA.SetBool("static2", false);
                m_SA.SetBool("couch", false);
                m_SA.SetBool("shock", false);
                break;
            case SheepState.Idel:
                m_SA.SetBool("run", false);
                m_SA.SetBool("walk", false);
                m_SA.SetBool("feed", false);
                m_SA.SetBool("static2", false);
                m_SA.SetBool("couch", false);
                m_SA.SetBool("shock", false);
                break;
            case SheepState.Idel2:
                m_SA.SetBool("run", false);
                m_SA.SetBool("walk", false);
                m_SA.SetBool("feed", false);
                m_SA.SetBool("static2", true);
                m_SA.SetBool("couch", false);
                m_SA.SetBool("shock", false);
                break;
            case SheepState.Sleep:
                m_SA.SetBool("run", false);
                m_SA.SetBool("walk", false);
                m_SA.SetBool("feed", false);
                m_SA.SetBool("static2", false);
                m_SA.SetBool("couch", true);
                m_SA.SetBool("shock", false);
                break;
            case SheepState.Shock:
                m_SA.SetBool("run", false);
                m_SA.SetBool("walk", false);
                m_SA.SetBool("feed", false);
                m_SA.SetBool("static2", false);
                m_SA.SetBool("couch", false);
                m_SA.SetBool("shock", true);
                break;
            default:
                m_SA.SetBool("run", false);
                m_SA.SetBool("walk", false);
                m_SA.SetBool("feed", false);
                m_SA.SetBool("static2", false);
                m_SA.SetBool("couch", false);
                m_SA.SetBool("shock", false);
                break;
        }
        m_State = i_State;
    }

    public void SetPhiz(SheepPhiz i_Phiz)
    {
        // Same early return as SetAnim, so a repeated emote does not reload its sprite.
        if (m_Phiz == i_Phiz)
            return;
        switch (i_Phiz)
        {
            case SheepPhiz.Close:
                m_PhizObj.gameObject.SetActive(false);
                break;
            case SheepPhiz.Sleep:
                // Resources.Load returns null for a missing path, which leaves the renderer with
                // no sprite.
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx04");
                break;
            case SheepPhiz.Heart:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx_heart");
                break;
            case SheepPhiz.Sad:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx_sad");
                break;
            case SheepPhiz.Phiz01:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx05");
                break;
            case SheepPhiz.Phiz02:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx06");
                break;
            case SheepPhiz.Phiz03:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx07");
                break;
            case SheepPhiz.Phiz04:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx08");
                break;
            case SheepPhiz.Phiz05:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx10");
                break;
            case SheepPhiz.Phiz06:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx11");
                break;
            case SheepPhiz.Phiz07:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx12");
                break;
            case SheepPhiz.Phiz08:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx13");
                break;
            case SheepPhiz.Phiz09:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx14");
                break;
            case SheepPhiz.Phiz10:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx15");
                break;
            case SheepPhiz.Phiz11:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx16");
                break;
            case SheepPhiz.Phiz12:
                m_PhizObj.sprite = Resources.Load<Sprite>("SVN_Art_PNG/Phiz/izx17");
                break;
            default:
                m_PhizObj.gameObject.SetActive(false);
                break;
        }
        // Every value except Close re-shows the emote object after its sprite is set, so an emote
        // hidden by Close reappears.
        if (i_Phiz != SheepPhiz.Close)
        {
            m_PhizObj.gameObject.SetActive(true);
        }
        m_Phiz = i_Phiz;
    }
}
