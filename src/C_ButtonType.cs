/*
 * Shrinks a button when it is pressed and restores its saved scale on release, reporting the
 * action the button stands for.
 */
using UnityEngine;

public class C_ButtonType : MonoBehaviour
{
    public C_Enums.ButtonType me_ButtonType;
    private Vector3 m_Scale;

    void Start()
    {
        m_Scale = transform.localScale;
    }

    public C_ButtonType f_StartScaleDown()
    {
        // Z scale is set to 0 rather than kept; the scale saved in Start restores it.
        transform.localScale = new Vector3(0.9f, 0.9f, 0);
        return this;
    }

    public C_Enums.ButtonType f_StartScaleUp()
    {
        transform.localScale = m_Scale;
        return me_ButtonType;
    }
}
