/*
 * Scales a button to 0.93 while it is pressed and back to 1 afterwards. buttonClick plays a 0.13 s
 * pulse. f_ButtonDown and f_buttonUp split that pulse across press and release, and f_ButtonDown
 * returns itself so that the caller can keep it for the release.
 */
using UnityEngine;
using System.Collections;

public class buttonScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.localScale = new Vector3(1, 1 , 1);
	}

    IEnumerator pressScale()
    {
        
           transform.localScale = new Vector3(0.93f, 0.93f, 1);
           yield return new WaitForSeconds(0.13f);
           transform.localScale = new Vector3(1, 1 , 1); 
    }

    public void buttonClick()
    {
        StartCoroutine("pressScale");
    }

    public buttonScale f_ButtonDown()
    {
        // Z shrinks here too, unlike the pulse, which keeps z at 1.
        transform.localScale = new Vector3(0.93f, 0.93f, 0.93f);
        return this;
    }
    public void f_buttonUp()
    {
        this.transform.localScale = new Vector3(1, 1, 1);
    }
}
