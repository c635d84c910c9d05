/*
 * Snaps an object to a screen edge computed from the main camera's bottom-left world point. The
 * right edge is taken as the negated left, which holds for a camera centred on x = 0. f_Start must
 * be called after the camera is placed.
 */
using UnityEngine;

public class c_border : MonoBehaviour
{
    public enum borderSide
    {
        left,
        right,
        center,
        leftOffScene,
        rightOffScene
        
    }

    public borderSide me_side;
    public GameObject delta;

    private float deltaX;
    private float m_left;
    private float m_right;

    public void f_Start()
    {
        Vector3 edge = Camera.main.ScreenToWorldPoint(Vector3.zero);
        m_left = edge.x;
        m_right = -m_left;
        // Horizontal gap to the delta object; the off-screen sides place the object this far
        // beyond the edge.
        deltaX = Mathf.Abs(this.gameObject.transform.position.x - delta.transform.position.x);

        // The else also catches center and both off-screen sides, putting them on the right edge
        // first; the later checks then overwrite x for those sides. Example: edge.x = -5 with a
        // gap of 2 puts leftOffScene at -7 and rightOffScene at 7.
        if (me_side == borderSide.left)
        {
            transform.position = new Vector3(edge.x, transform.position.y, transform.position.z);
        }
        else
        {
            transform.position = new Vector3(edge.x * -1, transform.position.y, transform.position.z);
        }

        if (me_side == borderSide.center)
        {
            // center uses the bottom-left corner for both x and y.
            transform.position = new Vector3(edge.x, edge.y, transform.position.z);
        }

        if (me_side == borderSide.leftOffScene)
        {
            transform.position = new Vector3(m_left - deltaX , transform.position.y, transform.position.z);
        }

        if (me_side == borderSide.rightOffScene)
        {
            transform.position = new Vector3(m_right + deltaX , transform.position.y, transform.position.z);
        }
    }
}
