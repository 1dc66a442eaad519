using UnityEngine;
using System.Globalization;

namespace PromoPlugin
{
    public static class ServiceUtils
    {
        /// <summary>
        /// The store's platform code, as MarketBridge reads it: 1 and 2 for the two phone players
        /// below, 0 for every other platform (the game's own target).
        /// </summary>
        public static int GetPlatform()
        {
            switch(Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    return 1;
                case RuntimePlatform.WP8Player:
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The system language's two-letter code ("en", "ru"), the locale part of store URLs.
        /// </summary>
        public static string GetCurrentLocale()
        {
            string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // The invariant culture's "iv" is no language.
            return code == "iv" ? "en" : code;
        }
    }
}
