// Stands in for Google's analytics plug-in: nothing is sent; each call prints itself.
using UnityEngine;

public static class GAB
{
    public static void f_Track_Session(bool start)
    {
        Debug.Log("GAB.f_Track_Session " + start);
    }

    public static void f_Track_ScreenMain()
    {
        Debug.Log("GAB.f_Track_ScreenMain");
    }
}
