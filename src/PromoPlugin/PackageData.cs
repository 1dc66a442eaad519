using UnityEngine;

namespace PromoPlugin
{
    /// <summary>
    /// What MarketBridge found for one app. app_name is empty and app_icon null when the store
    /// page or icon could not be read.
    /// </summary>
    public class PackageData
    {
        public string app_bundle;
        public string app_alias;
        public string app_name;
        public Texture2D app_icon;

        public PackageData(string bundle, string alias, string name, Texture2D icon)
        {
            app_bundle = bundle;
            app_alias = alias;
            app_name = name;
            app_icon = icon;
        }
    }
}
