/*
 * Toggles all game audio through AudioListener.volume and swaps the icon sprite to match. The
 * on/off state starts as on and lives only in this instance.
 */
using UnityEngine;

public class C_SoundCheck : MonoBehaviour
{
    public SpriteRenderer ms_SpriteRenderer;
    public Sprite ms_On;
    public Sprite ms_Off;

    bool sound = true;
    void Start()
    {

    }


    /// <summary>
    /// Flips the flag, then applies it: volume 1 with ms_On, or volume 0 with ms_Off.
    /// </summary>
    public void f_soundCheck()
    {
        sound = sound ? false : true;
        if (sound)
        {
            AudioListener.volume = 1;
            ms_SpriteRenderer.sprite = ms_On;
        }
        if (!sound)
        {
            ms_SpriteRenderer.sprite = ms_Off;
            AudioListener.volume = 0;
        }
    }
}
