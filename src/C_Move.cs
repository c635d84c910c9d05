/*
 * Animates the menu between its main layout and its level-select layout. f_Start must run first:
 * it takes the screen's left world edge from the main camera, mirrors it for the right edge, and
 * stores targets 3 units beyond each edge. f_Move starts c_MoveOff or c_MoveOn, which each frame
 * slide the side buttons, shift m_Pro by one unit and cross-fade sprite alphas until position and
 * alpha reach their targets. ms_Dark's collider is on while either animation runs, and the banner
 * is shown at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_Move : MonoBehaviour
{
    public GameObject ms_Dark;

    public GameObject m_leftButton;
    /// <summary>
    /// Off-screen target for the left button. C_MainMenu.f_CheckWinReturn also uses it to place the
    /// button directly.
    /// </summary>
    public Vector3 tmpLeft;

    public GameObject m_RightButton;
    public Vector3 tmpRight;

    public SpriteRenderer m_Play;
    public SpriteRenderer m_LevelSet;

    public SpriteRenderer m_Phone;
    public SpriteRenderer m_back;
    public GameObject m_Pro;

    /// <summary>
    /// World x of the screen edges, used as the buttons' home positions in c_MoveOn.
    /// </summary>
    float m_left;
    float m_right;

    public List<BoxCollider> ml_LevelsBoxCol = new List<BoxCollider>();
    public void f_Start()
    {
        // Example: if the left edge maps to x = -4.5, then m_right is 4.5, tmpLeft.x is -7.5 and
        // tmpRight.x is 7.5. The mirroring holds when the camera is centred on x = 0.
        m_left = Camera.main.ScreenToWorldPoint(Vector3.zero).x;
        m_right = -m_left;

        tmpLeft = new Vector3(m_left - 3, m_leftButton.transform.position.y, m_leftButton.transform.position.z);
        tmpRight = new Vector3(m_right + 3, m_RightButton.transform.position.y, m_RightButton.transform.position.z);
    }
    public void f_Move(bool b)
    {
        if (b)
        {
            print("PlayBack");

            StartCoroutine(c_MoveOn());
        }
        else
        {
            print("PlayOff");
            StartCoroutine(c_MoveOff());
        }
    }

    IEnumerator c_MoveOff()
    {
        bool b = false;
        // The ms_Dark collider stays enabled for the whole animation and is switched off only
        // after the loop.
        ms_Dark.GetComponent<BoxCollider>().enabled = true;

        m_Play.GetComponent<BoxCollider>().enabled = false;
        f_BoxCol(true);

        // Computed once before the loop, so m_Pro ends exactly one unit lower however many frames
        // the move takes.
        Vector3 proTarget = new Vector3(m_Pro.transform.position.x,
                    m_Pro.transform.position.y - 1,
                    m_Pro.transform.position.z);
        while (!b)
        {

            m_leftButton.transform.position =
                Vector3.MoveTowards(m_leftButton.transform.position, tmpLeft, Time.deltaTime * 2f);
            m_RightButton.transform.position =
                Vector3.MoveTowards(m_RightButton.transform.position, tmpRight, Time.deltaTime * 2f);

            m_Pro.transform.position = Vector3.MoveTowards(
                m_Pro.transform.position,
                proTarget, Time.deltaTime);


            m_Play.color -= new Color(0, 0, 0, 0.9f) * Time.deltaTime;
            m_LevelSet.color += new Color(0, 0, 0, 0.9f) * Time.deltaTime;

            m_Phone.color += new Color(0, 0, 0, 0.9f) * Time.deltaTime;
            m_back.color += new Color(0, 0, 0, 0.9f) * Time.deltaTime;

            print(m_Play.color.a + "<><>" + m_LevelSet.color.a);
            // Exact equality works because MoveTowards returns the target itself once it is within
            // reach. The loop ends only when the left button has arrived and both fades have
            // finished.
            if (m_leftButton.transform.position.x == tmpLeft.x)
            {
                if (m_Play.color.a <= 0)
                {
                    if (m_LevelSet.color.a >= 1)
                    {
                        b = true;
                    }
                }
            }
            yield return null;
        }
        ms_Dark.GetComponent<BoxCollider>().enabled = false;
        C_MainMenu.f_HideBaner(false);
        yield return null;
    }

    /// <summary>
    /// The reverse of c_MoveOff. The Play collider is re-enabled only after the loop, so Play
    /// cannot be pressed mid-animation.
    /// </summary>
    IEnumerator c_MoveOn()
    {
        bool b = false;
        ms_Dark.GetComponent<BoxCollider>().enabled = true;

        f_BoxCol(false);


        // Captured once, so m_Pro rises exactly one unit, undoing the drop from c_MoveOff.
        Vector3 proTarget = new Vector3(m_Pro.transform.position.x,
                    m_Pro.transform.position.y + 1,
                    m_Pro.transform.position.z);
        while (!b)
        {
            m_leftButton.transform.position =
                Vector3.MoveTowards(m_leftButton.transform.position,
                new Vector3(m_left,
                    m_leftButton.transform.position.y,
                    m_leftButton.transform.position.z), Time.deltaTime * 2f);
            m_RightButton.transform.position =
                Vector3.MoveTowards(m_RightButton.transform.position,
                new Vector3(m_right,
                    m_RightButton.transform.position.y,
                    m_RightButton.transform.position.z), Time.deltaTime * 2f);

            m_Pro.transform.position = Vector3.MoveTowards(
                m_Pro.transform.position,
                proTarget, Time.deltaTime);

            m_Play.color += new Color(0, 0, 0, 0.9f) * Time.deltaTime;
            m_LevelSet.color -= new Color(0, 0, 0, 0.9f) * Time.deltaTime;

            m_Phone.color -= new Color(0, 0, 0, 0.9f) * Time.deltaTime;
            m_back.color -= new Color(0, 0, 0, 0.9f) * Time.deltaTime;

            if (m_leftButton.transform.position.x == m_left)
            {
                if (m_Play.color.a >= 1)
                {
                    if (m_LevelSet.color.a <= 0)
                    {
                        b = true;
                    }
                }
            }
            yield return null;
        }
        m_Play.GetComponent<BoxCollider>().enabled = true;
        ms_Dark.GetComponent<BoxCollider>().enabled = false;
        C_MainMenu.f_HideBaner(false);
        yield return null;
    }


    /// <summary>
    /// Enables or disables every level-select collider together, so hidden level buttons cannot be
    /// hit by the menu raycast.
    /// </summary>
    public void f_BoxCol(bool b)
    {
        for (int i = 0; i < ml_LevelsBoxCol.Count; i++)
        {
            ml_LevelsBoxCol[i].enabled = b;
        }

    }
}
