using UnityEngine;

/// <summary>
/// Lets equipment be dragged by touch, but only while PxTapGameControl.instance.m_isEditEM is set.
/// </summary>
public class EquipmentMapEdit : MonoBehaviour
{

    private bool m_isDrag;

    void Update()
    {
        if (!PxTapGameControl.instance.m_isEditEM)
            return;

        // OnMouseDown and OnMouseUp set the drag flag; Unity also raises them for touches on the
        // object's collider.
        if (!m_isDrag)
            return;

        //mobile
        MobileInput();
    }

    void OnMouseDown()
    {
        if (!PxTapGameControl.instance.m_isEditEM)
            return;

        m_isDrag = true;
    }

    void OnMouseUp()
    {
        if (!PxTapGameControl.instance.m_isEditEM)
            return;

        m_isDrag = false;
    }

    private void MouseInput()
    {
        // Currently no code here calls this method; Update uses MobileInput.
        bool isIn = MovePath.IsObjPosInEMPolygon(PxTapGameControl.instance.m_SheepCamera.ScreenToWorldPoint(Input.mousePosition));

        if (isIn)
            gameObject.transform.position = PxTapGameControl.instance.m_SheepCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1));
    }

    private void MobileInput()
    {
        // Reads touch 0, so it does nothing while no touch is present.
        // The point is tested against the EM polygon before the move, so the object stays put
        // outside it.
        if (Input.touchCount == 0)
            return;

        bool isIn = MovePath.IsObjPosInEMPolygon(PxTapGameControl.instance.m_SheepCamera.ScreenToWorldPoint(Input.touches[0].position));

        // A z of 1 places the object one unit in front of the camera.
        if (isIn)
            gameObject.transform.position = PxTapGameControl.instance.m_SheepCamera.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, 1));
    }
}
