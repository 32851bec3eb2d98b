/*
 * Makes a map character wander on its own: OnEnable sets the await state and starts AiLoop, which
 * every 5 to 11 seconds either idles or picks a random point within 2 units and, if MovePath
 * accepts it, switches to move. Update walks toward m_Destination at m_Speed, flips scale to face
 * the way it goes, and returns to await once close. Unity stops coroutines when the object is
 * disabled, so each enable starts one fresh loop.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class EquipmentMapAI : MBehaviour
{

    public enum AnimState
    {
        await,
        move,
    };

    public Animator m_Anim;
    public SkeletonAnimator m_ItemObj;
    public float m_Speed;
    public string m_layerName;

    private Vector3 m_Destination;
    /// <summary>
    /// Starts as await, the first enum value, so the first SetAnim(await) returns early without
    /// touching the animator.
    /// </summary>
    private AnimState m_State;

    public void OnEnable()
    {
        SetAnim(AnimState.await);
        StartCoroutine(AiLoop());

    }
    void Update()
    {
        if (m_State == AnimState.move)
        {
            if (transform.position.x < m_Destination.x)
            {
                transform.localScale = new Vector3(-0.7f, 0.7f, 0.7f);
            }
            else
            {
                transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            }
            // Each step is capped at m_Speed * deltaTime; speed 2 at 0.02 s per frame moves at
            // most 0.04 units, and z is then forced to 0.
            transform.position += Vector3.ClampMagnitude(m_Destination - transform.position, m_Speed * Time.deltaTime);
            transform.position = new Vector3(transform.position.x, transform.position.y, 0f);
            // Stops within about 0.32 units, the square root of 0.1.
            if ((m_Destination - transform.position).sqrMagnitude < 0.1f)
            {
                SetAnim(AnimState.await);
            }
        }
    }

    IEnumerator AiLoop()
    {

        while (true)
        {
            yield return new WaitForSeconds(Random.Range(5.0f, 11.0f));
            // The int overload excludes 20, so 3 of 20 values (15%) choose to idle.
            if (Random.Range(0, 20) < 3)
            {
                SetAnim(AnimState.await);
            }
            else
            {
                Vector2 ranPos = Random.insideUnitCircle * 2.0f;
                Vector3 wander = new Vector3(ranPos.x, ranPos.y, 0f) + transform.position;

                // A point is kept only if it lies inside the SP polygon and outside the SOL
                // polygon; otherwise the character idles.
                if (MovePath.IsObjPosInSPPolygon(wander) && !MovePath.IsObjPosInSOLPolygon(wander))
                {
                    m_Destination = wander;
                    SetAnim(AnimState.move);
                }
                else
                {
                    SetAnim(AnimState.await);
                }
            }
        }
    }

    public void SetAnim(AnimState i_state)
    {
        if (m_State == i_state)
        {
            return;
        }
        switch (i_state)
        {
            case AnimState.await:
                m_Anim.SetBool("move", false);
                break;

            case AnimState.move:
                {
                    m_Anim.SetBool("move", true);
                }
                break;
        }
        m_State = i_state;
    }
}
