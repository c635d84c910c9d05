/*
 * Turns off the Animator bools that C_Main and ExampleVoiceRepeaterSprite turn on, shows or hides
 * the phone object, and sets C_Main's pick-down flag.
 */
using UnityEngine;

public class C_Char : MonoBehaviour
{
    public C_Main mc_Main;
    private Animator ma_Animator;
    public GameObject ms_Phone;
    void Awake()
    {
        ma_Animator = this.gameObject.GetComponent<Animator>();
    }

    public void f_OffSpeak()
    {
        ma_Animator.SetBool("speak", false);
    }

    public void f_OffHendUp()
    {
        ma_Animator.SetBool("pickUp", false);
    }

    public void f_OffHandDown()
    {
        ma_Animator.SetBool("speakOff", false);
    }

    public void f_SwitchPhoneOn()
    {
        ms_Phone.SetActive(true);
    }

    public void f_SwitchPhoneOff()
    {
        ms_Phone.SetActive(false);
    }

    public void f_ListenOff()
    {
        ma_Animator.SetBool("listen", false);
    }

    /// <summary>
    /// This releases C_Main.c_End from its wait loop, so the scene can only be left after this
    /// method runs.
    /// </summary>
    public void f_PickDown()
    {
        mc_Main.m_isPickDown = true;
    }

    public void f_LaugOff()
    {
        ma_Animator.SetBool("laug", false);
    }
}
