// Stands in for the Google services plug-in: billing, Play services, the AdMob banner and
// interstitial and the store pages. No service is reached: each call prints itself and keeps the
// state that later calls read. Billing has nothing bought.
using UnityEngine;
using Ralvoro.Admob;

namespace Ralvoro
{
    public static class ManagerGoogle
    {
        public static Banner.BannerPosition.PositionType M_BANNER_POSITION;
        private static bool m_isBanner;
        private static bool m_isInter;
        private static bool m_isInterLoaded;

        private static void f_Print(string message)
        {
            Debug.Log("ManagerGoogle." + message);
        }

        public static void f_BillingInit()
        {
            f_Print("f_BillingInit: nothing bought");
        }

        public static void f_ServiceInit()
        {
            f_Print("f_ServiceInit");
        }

        public static void f_ServiceStart()
        {
            f_Print("f_ServiceStart");
        }

        public static void f_InterInit()
        {
            m_isInter = true;
            f_Print("f_InterInit");
        }

        public static void f_InterLoad()
        {
            m_isInterLoaded = m_isInter;
            f_Print("f_InterLoad: " + (m_isInter ? "loaded" : "no interstitial made"));
        }

        public static void f_InterShow()
        {
            f_Print("f_InterShow: " + (m_isInterLoaded ? "interstitial shown" : "none loaded"));
            m_isInterLoaded = false;
        }

        public static void f_BannerInit()
        {
            m_isBanner = true;
            f_Print("f_BannerInit");
        }

        public static void f_BannerShow()
        {
            f_Print("f_BannerShow: " + (m_isBanner ? "banner shown at " + M_BANNER_POSITION : "no banner made"));
        }

        public static void f_BannerHide()
        {
            f_Print("f_BannerHide: " + (m_isBanner ? "banner hidden" : "no banner made"));
        }

        public static void f_BannerPosition()
        {
            f_Print("f_BannerPosition: " + M_BANNER_POSITION);
        }

        public static void f_AssessYourSite()
        {
            f_Print("f_AssessYourSite: the developer's site");
        }

        public static void f_AssessYourGoogle()
        {
            f_Print("f_AssessYourGoogle: the rating page");
        }
    }
}
