/*
 * Keeps this object across scene loads and loads scene 1 as soon as it wakes.
 */
using UnityEngine;

public class C_StartManagerGoogle : MonoBehaviour
{
    void Awake()
    {
        Object.DontDestroyOnLoad(this);
        Application.LoadLevel(1);
    }
}
