using UnityEngine;

namespace PromoPlugin
{
    /// <summary>
    /// Holds the publisher's store alias and the switch for the plugin's debug logs.
    /// </summary>
    public class PromoModule : MonoBehaviour
    {
        public static PromoModule Instance;

        public static bool debug;

        public string publisher_alias;

        void Awake()
        {
            // The first instance keeps Instance, as in MarketBridge.
            if(!Instance)
            {
                Instance = this;
            }
        }

        public string GetPublisher()
        {
            return publisher_alias;
        }
    }
}
