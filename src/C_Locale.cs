/*
 * Maps the device's system language to a C_Enums.Local value. Only French, Portuguese, Spanish and
 * Russian (together with Ukrainian and Belarusian) get their own value; every other language
 * yields ENG.
 */
using UnityEngine;

public class C_Locale : MonoBehaviour
{

    public static C_Enums.Local f_GetLang()
    {
        // Logs the raw system language on each call.
        print(Application.systemLanguage);
        if (Application.systemLanguage == SystemLanguage.French)
        {
            return C_Enums.Local.FRA;
        }
        // German, Polish, Italian, Greek, Chinese, Czech and Dutch all return ENG here, so GER,
        // POL, ITAL, GRES, CHI, CHE and DAU never come out of this method.
        if (Application.systemLanguage == SystemLanguage.German)
        {
            return C_Enums.Local.ENG;
        }
        if (Application.systemLanguage == SystemLanguage.Polish)
        {
            return C_Enums.Local.ENG;
        }
        if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            return C_Enums.Local.PORT;
        }
        // Russian, Ukrainian and Belarusian all map to RUS.
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            return C_Enums.Local.RUS;
        }
        if (Application.systemLanguage == SystemLanguage.Ukrainian)
        {
            return C_Enums.Local.RUS;
        }
        if (Application.systemLanguage == SystemLanguage.Belarusian)
        {
            return C_Enums.Local.RUS;
        }
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            return C_Enums.Local.ISP;
        }
        if (Application.systemLanguage == SystemLanguage.Italian)
        {
            return C_Enums.Local.ENG;
        }
        if (Application.systemLanguage == SystemLanguage.Greek)
        {
            return C_Enums.Local.ENG;
        }
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            return C_Enums.Local.ENG;
        }
        if (Application.systemLanguage == SystemLanguage.Czech)
        {
            return C_Enums.Local.ENG;
        }
        if (Application.systemLanguage == SystemLanguage.Dutch)
        {
            return C_Enums.Local.ENG;
        }
        // Any language not tested above, for example Japanese, falls through to ENG.
        return C_Enums.Local.ENG;
    }



}
