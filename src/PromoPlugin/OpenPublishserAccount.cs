using UnityEngine;
using System;


namespace PromoPlugin
{
    public class OpenPublishserAccount : MonoBehaviour
    {
        const string android_market_url = "market://search?q=pub:";
        const string ios_market_url = "itms-apps://itunes.apple.com/developer/";
        const string wp_market_url = "ms-windows-store:search?publisher=";

        #region PublicMethods
        public void Action()
        {
            string account_alias = PromoModule.Instance.GetPublisher();
            Application.OpenURL(GetURL(account_alias));
        }
        #endregion

        #region PrivateMethods
        /// <summary>
        /// Appends the alias to the pub: search query.
        /// </summary>
        string GetURL(string acc_alias)
        {
            return android_market_url + acc_alias;
        }
        #endregion

    }

}
