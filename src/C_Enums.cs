/*
 * Holds the enums shared by the scripts: button actions, game types, and the locales that C_Locale
 * picks and C_RateUs matches on.
 */
using UnityEngine;

public class C_Enums : MonoBehaviour
{
    public enum ButtonType
    {
        eEmpty,
        ePlay,
        eOBTAVEL,
        eRate,
        eMoney,
        eMenu,
        eBack,
        eSound,
        eExit
    }

    public enum GameType
    {
        eRabit,
        eOvca,
        eKot,
        eVolk,
        eSova,
        ePanda,
        eRandom
    }
    public enum Local
    {
        /// <summary>
        /// ENG is 0, and C_RateUs uses (int)ENG as a clip index, so it must stay first.
        /// </summary>
        ENG,
        ISP,
        ITAL,
        GER,
        POL,
        PORT,
        RUS,
        FRA,
        GRES,
        CHI,
        CHE,
        DAU,
        none
    }
}
