/*
 * Ties the m_Obj effect to this component's active state, setting it up at its current position on
 * enable and deactivating it on disable, and skips both when m_Obj is unassigned.
 */
using UnityEngine;

public class Skill14 : MonoBehaviour
{ 
    public GFX m_Obj;

    private void OnEnable()
    {
        if (m_Obj != null)
        {
            m_Obj.Setup(m_Obj.transform.position);
        }
    }

    private void OnDisable()
    {
        if (m_Obj != null)
        {
            m_Obj.SetActive(false);
        }
    }
}
