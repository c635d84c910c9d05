/*
 * Fades a sprite's alpha to hide object swaps and scene changes. f_zatemnenie fades to dark,
 * deactivates one object and activates another, fades back out, then sets the static darkEnd flag.
 * f_StarScene only fades out, and f_EndLvl fades to dark and then loads a scene. The optional
 * collider is turned on during a swap.
 */
using UnityEngine;
using System.Collections;

public class C_Zatemnenie : MonoBehaviour
{
    /// <summary>
    /// False while a swap runs and true once its fade-out ends. The flag is static, so all
    /// instances share it.
    /// </summary>
    public static bool darkEnd = false;
    public SpriteRenderer msr_spriterend;
    /// <summary>
    /// Alpha change per second; a value of 2 makes each full fade take about half a second.
    /// </summary>
    public float alfa;
    public BoxCollider ms_BoxColl;

    public void f_zatemnenie(GameObject _curent, GameObject _destination)
    {
        StartCoroutine(_zatemnenie(_curent, _destination));
    }

    /// <summary>
    /// Receives the two GameObjects from f_zatemnenie in order: the current object, then the
    /// destination.
    /// </summary>
    IEnumerator  _zatemnenie(params object[] arg)
    {
        
        GameObject _gmo1 = (GameObject)arg[0];
        GameObject _gmo2 = (GameObject)arg[1];

        darkEnd = false;

        if (ms_BoxColl != null)
        {
            ms_BoxColl.enabled = true;
        }
        // With <= 1 the loop runs once more after alpha reaches 1, so alpha ends slightly above 1.
        // The fade-out loops likewise end slightly below 0.
        while (msr_spriterend.color.a <= 1)
        {
            msr_spriterend.color += new Color(0, 0, 0, alfa * Time.deltaTime);
            yield return null;
        }

        _gmo1.SetActive(false);
        _gmo2.SetActive(true);
        // Waits one frame at full dark after the swap before fading out.
        yield return null;
        
        while (msr_spriterend.color.a >= 0)
        {
            msr_spriterend.color += new Color(0, 0, 0, -alfa * Time.deltaTime);
            yield return null;
        }
        if (ms_BoxColl != null)
        {
            ms_BoxColl.enabled = false;
        }
        darkEnd = true;

    }
    public void f_SetBoxCollOn(bool b)
    {
        ms_BoxColl.enabled = b;
    }

    public void f_StarScene()
    {
        // Started by name, so StopCoroutine can stop it by the same name.
        StartCoroutine("c_StartScene");
    }

    IEnumerator c_StartScene()
    {
        // Unlike _zatemnenie, there is no null check here, so ms_BoxColl must be assigned.
        ms_BoxColl.enabled = false;
        while (msr_spriterend.color.a >= 0)
        {
            msr_spriterend.color += new Color(0, 0, 0, -alfa * Time.deltaTime);
            yield return null;
        }
    }
    // Конец сцены
    public void f_EndLvl(int index)
    {
        StartCoroutine(c_EndScene(index));
    }
    IEnumerator c_EndScene(int index)
    {
        while (msr_spriterend.color.a <= 1)
        {
            msr_spriterend.color += new Color(0, 0, 0, alfa * Time.deltaTime);
            yield return null; 
        }

         Application.LoadLevel(index);
    }
}
