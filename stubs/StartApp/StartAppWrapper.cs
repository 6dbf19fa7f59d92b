// Stand-in for the StartApp SDK's back-key wrapper: no network, so there is never an ad to show
// when the back key is pressed.
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd()
        {
            Debug.Log("StartApp ad requested");
        }

        /// <summary>
        /// Returns whether an ad was shown in place of going back.
        /// </summary>
        public static bool onBackPressed(string gameObjectName)
        {
            return false;
        }
    }
}
