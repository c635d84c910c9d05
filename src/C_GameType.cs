/*
 * Holds a game type set in the Inspector and returns it on request.
 */
using UnityEngine;

public class C_GameType : MonoBehaviour
{
    public C_Enums.GameType me_GameType;

    public C_Enums.GameType f_GetType()
    {
        return me_GameType;
    }

}
