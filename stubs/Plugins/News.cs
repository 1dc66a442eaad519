// Stand-in for the publisher's news server: there is never any news.
using UnityEngine;

namespace ObtavelPlugins
{
    public class ObtavelPushService
    {
        static ObtavelPushService instance;

        public static ObtavelPushService Instance
        {
            get
            {
                if (instance == null) instance = new ObtavelPushService();
                return instance;
            }
        }

        public bool AreNewsAvailable()
        {
            Engine.Print("[news] none");
            return false;
        }
    }
}
