/*
 * Drives the game scene. Each frame it checks for Escape or a click on a tagged collider. A click
 * on the character plays a random laugh. Escape or a click on the menu tag starts an ending
 * coroutine, which waits for C_Char to set m_isPickDown before loading scene 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_Main : MonoBehaviour
{
    public Animator ma_Char;
    /// <summary>
    /// Set by C_Char.f_PickDown; c_End waits until it is true.
    /// </summary>
    public bool    m_isPickDown;
    /// <summary>
    /// Guards c_End so that its body runs only once.
    /// </summary>
    private bool   m_isEnd;
    public List <AudioClip> ml_Luagth = new List<AudioClip>();

	// Use this for initialization
	void Start () {
        // The banner is raised on entry and lowered by c_End before the scene is left.
        C_MainMenu.f_SetBanerUP(true);
        ma_Char.SetBool("pickUp", true);
	}
	
	// Update is called once per frame
    void Update()
    {
        f_Click();
    }



    // Проверка на нажатия
    void f_Click()
    {
        if ((Input.GetKeyDown(KeyCode.Escape)))
        {
            print ("Срань");
            // Escape and the menu tag both start c_End; a repeated press leaves it at once.
            StartCoroutine(c_End());
        }

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if ((Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 50)))
        {
            if (hit.collider.CompareTag("menu"))
            {
                print("Срань");
                StartCoroutine(c_End());
            }
            if (hit.collider.CompareTag("char"))
            {
                ma_Char.SetBool("laug", true);
                // Random.Range with int arguments excludes the maximum, so any index from 0 to
                // Count-1 can play. An empty list throws here.
                AudioSource.PlayClipAtPoint(ml_Luagth[Random.Range(0, ml_Luagth.Count)], Vector3.zero);
            }

           
        }

    }

    IEnumerator c_End()
    {
        if (m_isEnd)
        {
            yield break;
        }
        m_isEnd = true;
        ma_Char.SetBool("speakOff", true);

        // Polls once per frame until the put-down step reports in.
        while (!m_isPickDown)
        {
            yield return null;
        }
        C_MainMenu.f_SetBanerUP(false);
        C_MainMenu.m_isGameReturn = true;
        C_MainMenu.f_HideBaner(true);
        C_MainMenu.f_StartInter();
        Application.LoadLevel(1);
    }
}
