using UnityEngine;
using System;
using System.Collections;

namespace PromoPlugin
{

    public class MarketBridge : MonoBehaviour
    {
    
        /// <summary>
        /// FormatIconURL adds this prefix to scraped icon URLs on every platform except Apple (1).
        /// </summary>
        const string protocol_alias = "http:";
    
        /// <summary>
        /// Play page icon marker: GetIconURL takes the text after it up to the next double quote,
        /// which is the src attribute value.
        /// </summary>
        const string android_app_icon_tag = "<img class=\"cover-image\" src=\"";
        const string android_app_icon_tag_close = "\"";
    
    
        // attention, needs @class=\"lockup product application
        const string ios_app_icon_header = "class=\"lockup product application";
        // attention, needs @class=\"lockup product application
        const string ios_app_icon_tag = "src-swap-high-dpi=\"";
        /// <summary>
        /// The Apple icon URL ends at the closing quote of the src-swap-high-dpi attribute, and the
        /// search for that attribute starts at ios_app_icon_header.
        /// </summary>
        const string ios_app_icon_tag_close = "\"";
        
        const string wp_app_icon_tag_1 = "<img class=\"cli_image m-b-lg srv_screenshot srv_microdata\" itemprop=\"screenshot\" src=\"";
        const string wp_app_icon_tag_close_1 = "?w=100&amp;h=100&amp;q=60";
        /// <summary>
        /// Platform 2 reads the icon URL from the og:image meta content.
        /// </summary>
        const string wp_app_icon_tag_2 = "<meta property=\"og:image\" content=\"";
        /// <summary>
        /// Because this sizing query is the end marker, the captured URL stops just before it and
        /// carries no ?w=150 parameters.
        /// </summary>
        const string wp_app_icon_tag_close_2 = "?w=150&amp;h=150&amp;q=60";
        
    
        /// <summary>
        /// GetApplicationName returns the text between a platform's opening name tag and the first
        /// matching closing tag after it.
        /// </summary>
        const string android_app_name_tag = "<div class=\"id-app-title\" tabindex=\"0\">";
        const string android_app_name_tag_close = "</div>";
    
    
        const string ios_app_name_tag = "<h1 itemprop=\"name\">";
        const string ios_app_name_tag_close = "</h1>";
    
        
        const string wp_app_name_tag = "<h1 id=\"page-title\" class=\"header-small m-v-n srv_title srv_microdata\" itemprop=\"name\">";
        const string wp_app_name_tag_close = "</h1>";
    
    
        // Google
        const string android_market_url = "https://play.google.com/store/apps/details?id=";
    
    
        // Apple
        const string ios_market_url_1 = "https://itunes.apple.com/";
        const string ios_market_url_2 = "app/";
    
    
        // Windows Phone, position 1 stands for @language_@REGION
        const string wp_market_url_1 = "https://www.microsoft.com/";
        const string wp_market_url_2 = "store/phoneappid/";
    
    
        // aliases of protocol
        const string android_market_app_url = "market://details?id=";
        /// <summary>
        /// GetAppMarketURL only appends the alias to these scheme prefixes, giving a link for the
        /// store client rather than a web page.
        /// </summary>
        const string ios_market_app_url = "itms-apps://itunes.apple.com/app/";
        const string wp_market_app_url = "ms-windows-store:navigate?appid=";
        

        /// <summary>
        /// Signature of OnDataReceived handlers: they get the bundle and the assembled PackageData.
        /// Inside MarketBridge this name hides System.Action.
        /// </summary>
        public delegate void Action(string app_bundle, PackageData info);
        public delegate void EditorAction(PackageData info);
        /// <summary>
        /// Raised at the end of each GetPackageDataOneShot run that has announce set, even when a
        /// request failed; the name is then empty and the icon null.
        /// </summary>
        public static event Action OnDataReceived;
    

        /// <summary>
        /// Set by the first instance that runs Awake; later instances leave it alone while it is
        /// still alive.
        /// </summary>
        public static MarketBridge Instance;


        /// <summary>
        /// Counts GetPackageDataOneShot coroutines that have started but not finished; it is raised
        /// before the initial delay, so a waiting item already counts.
        /// </summary>
        int in_progress;
        /// <summary>
        /// Downloaded icons narrower than this many pixels are dropped and reported as a null icon.
        /// </summary>
        float min_texture_width = 100;
        


        void Awake()
        {
            // Unity converts an object to false when it is null or destroyed, so a destroyed
            // instance gets replaced here.
            if(!Instance)
            {
                Instance = this;
            }
        }


        public void EnqueItems(PackageInfo[] package_info, float delay = 0, bool locale_override = false)
        {
            // StartCoroutine runs each coroutine up to its first yield at once, so in_progress is
            // already above zero when this method returns. A second call before the batch ends
            // queues nothing and only logs in debug mode.
            if(in_progress <= 0)
            {
                for(int i = 0; i < package_info.Length; i++)
                {
                    // Item i starts after i*0.1 seconds, so the fourth item (i = 3) waits 0.3 s
                    // and the requests are staggered.
                    float interval = i * 0.1f;
                    StartCoroutine(GetPackageDataOneShot(package_info[i], null, true, locale_override, interval));
                }
               
            }
            else if(PromoModule.debug)
            {
                Debug.Log("PromoModule: There still " + in_progress + " downloads in progress");
            }
            
        }


        /// <summary>
        /// Builds the web store page URL that GetPackageDataOneShot downloads; an unrecognised
        /// platform gives an empty string.
        /// </summary>
        public static string GetMarketURL(string app_alias, bool locale_override)
        {
            string app_market_url = string.Empty;
            int device_platform = ServiceUtils.GetPlatform();
        
            switch(device_platform)
            {
                case 0:
                {
                    // add hl= extension for android to keep platform language intact
                    app_market_url = android_market_url + app_alias + (locale_override ? ("&hl=" + ServiceUtils.GetCurrentLocale()) : string.Empty);
                    break;
                }
                case 1:
                {
                    app_market_url = ios_market_url_1 + (locale_override ? ServiceUtils.GetCurrentLocale() + "/" : string.Empty) + ios_market_url_2 + app_alias;
                    break;
                }
                case 2:
                {
                    app_market_url = wp_market_url_1 + (locale_override ? ServiceUtils.GetCurrentLocale() + "/" : string.Empty) + wp_market_url_2 + app_alias;
                    break;
                }
            }
        
            return app_market_url;
        }
        
        public static string GetAppMarketURL(string app_alias)
        {
            string app_url = string.Empty;
            int device_platform = ServiceUtils.GetPlatform();
            
            switch(device_platform)
            {
                case 0:
                {
                    app_url = android_market_app_url + app_alias;
                    break;
                }
                case 1:
                {
                    app_url = ios_market_app_url + app_alias;
                    break;
                }
                case 2:
                {
                    app_url = wp_market_app_url + app_alias;
                    break;
                }
            }
            
            return app_url;
        }

        public static string FormatAppAlias(string app_alias)
        {
            return app_alias;
        }

        /// <summary>
        /// Gives the start marker when close is false and the end marker when true; GetIconURL asks
        /// for both. Platform 2 uses the og:image pair.
        /// </summary>
        public static string GetIconTag(bool close)
        {
            string app_icon_tag = string.Empty;
            int device_platform = ServiceUtils.GetPlatform();
            
            switch(device_platform)
            {
                case 0:
                {
                    app_icon_tag = close ? android_app_icon_tag_close : android_app_icon_tag;
                    break;
                }
                case 1:
                {
                    app_icon_tag = close ? ios_app_icon_tag_close : ios_app_icon_tag;
                    break;
                }
                case 2:
                {
                    app_icon_tag = close ? wp_app_icon_tag_close_2 : wp_app_icon_tag_2;
                    break;
                }
            }
            return app_icon_tag;
        }
        
        
        /// <summary>
        /// Works like GetIconTag but for the name markers; an unknown platform gets an empty
        /// string.
        /// </summary>
        public static string GetNameTag(bool close)
        {
            string app_name_tag = string.Empty;
            int device_platform = ServiceUtils.GetPlatform();

            switch(device_platform)
            {
                case 0:
                {
                    app_name_tag = close ? android_app_name_tag_close : android_app_name_tag;
                    break;
                }
                case 1:
                {
                    app_name_tag = close ? ios_app_name_tag_close : ios_app_name_tag;
                    break;
                }
                case 2:
                {
                    app_name_tag = close ? wp_app_name_tag_close : wp_app_name_tag;
                    break;
                }
            }
            return app_name_tag;
        }


        /// <summary>
        /// Fetches one store page and reports its name and icon. call receives the result directly,
        /// and announce decides whether OnDataReceived is raised. locale_override is passed on to
        /// GetMarketURL, and delay waits before the first request.
        /// </summary>
        public IEnumerator GetPackageDataOneShot(PackageInfo package_info, EditorAction call = null, bool announce = true, bool locale_override = false, float delay = 0)
        {
            in_progress++;
            if(delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            
            string URL = GetMarketURL(package_info.app_alias, locale_override);
            WWW www = new WWW(URL);


            string app_name = string.Empty;
            Texture2D icon = null;
        
            // Yielding the WWW object resumes the coroutine once the download finishes or fails.
            yield return www;
        
            // On a page error the name stays empty and the icon null, but the result is still
            // reported below and in_progress still drops.
            if(!string.IsNullOrEmpty(www.error))
            {
                if(PromoModule.debug)
                {
                    Debug.LogWarning("PromoModule: Request error=" + www.error + "\nURL=" + URL);
                }
            }
            else if(www.text.Length > 0)
            {
            
                // No clear way to get name for ios/winphone
                if (PrimarySettings.receive_app_name)
                {
                    app_name = GetApplicationName(www.text);
                }
            
                // The icon comes from a second request, stored in the same variable after the page
                // text has been read.
                string icon_url = GetIconURL(www.text);
            
                www = new WWW(icon_url);
            
                yield return www;
            
                if(!string.IsNullOrEmpty(www.error))
                {
                    if(PromoModule.debug)
                    {
                        Debug.LogWarning("PromoModule: Request error URL=" + icon_url + " error = " + www.error);
                    }
                }
                else if(www.texture.width >= min_texture_width)
                {
                    icon = www.texture;
                }
            }
            
            // Each receiver gets its own PackageData built from the same values. The name comes
            // from the page, not from package_info.app_name.
            if(announce && OnDataReceived != null)
            {
                OnDataReceived(package_info.app_bundle, new PackageData(package_info.app_bundle, package_info.app_alias, app_name, icon));
            }
            
            if(call != null)
            {
                call(new PackageData(package_info.app_bundle, package_info.app_alias, app_name, icon));
            }
            // Both the error path and the success path reach this decrement.
            in_progress--;
        }
        

        /// <summary>
        /// Example: for Apple text containing &lt;h1 itemprop="name"&gt;Foo&lt;/h1&gt;, the start
        /// index moves past the opening tag, the end index finds &lt;/h1&gt;, and Foo is returned.
        /// A missing tag or an empty name gives an empty string.
        /// </summary>
        static string GetApplicationName(string txt)
        {
            string name_tag = MarketBridge.GetNameTag(false);
            
            int sub_start_index = txt.IndexOf(name_tag);
            if(sub_start_index >= 0)
            {
                sub_start_index += name_tag.Length;
                int sub_end_index = txt.IndexOf(MarketBridge.GetNameTag(true), sub_start_index);
            
                if(sub_end_index > sub_start_index)
                {
                    return txt.Substring(sub_start_index, sub_end_index - sub_start_index);
                }
            }
            
            return string.Empty;
        }
        
        
        /// <summary>
        /// Returns the icon URL found between the platform's icon markers after FormatIconURL, or
        /// an empty string if either marker is missing.
        /// </summary>
        static string GetIconURL(string txt)
        {
            string ret = string.Empty;
        
            string icon_tag = MarketBridge.GetIconTag(false);
            
            int platform = ServiceUtils.GetPlatform();
            // On Apple the search starts at the lockup header, so an earlier src-swap-high-dpi
            // attribute is skipped. If the header is absent, the whole text is searched.
            int start_index = platform == 1 ? txt.IndexOf(ios_app_icon_header) : 0;
            if(start_index < 0)
            {
                start_index = 0;
            }
            int sub_start_index = txt.IndexOf(icon_tag, start_index);
            if(sub_start_index >= 0)
            {
                sub_start_index += icon_tag.Length;
                int sub_end_index = txt.IndexOf(MarketBridge.GetIconTag(true), sub_start_index);
            
                if(sub_end_index > sub_start_index)
                {
                    ret = FormatIconURL(txt.Substring(sub_start_index, sub_end_index - sub_start_index));
                    
                    // Android has limited icon output. > is added for retina
                    if(ServiceUtils.GetPlatform() == 0)
                    {
                        // For example, a URL ending in =w300-rw becomes one ending in =w300; other
                        // URLs are unchanged.
                        ret = ret.Replace("=w300-rw", "=w300");
                    }
                }
            }
            
            return ret;
        }

        public static string FormatIconURL(string found_url)
        {
            if(ServiceUtils.GetPlatform() != 1)
            {
                found_url = protocol_alias + found_url;
            }
        
            return found_url;
        }

    }

    /// <summary>
    /// Input to EnqueItems and GetPackageDataOneShot. app_bundle tags the result for
    /// OnDataReceived, and app_alias is the store id put into the URLs; all fields default to empty
    /// strings.
    /// </summary>
    public struct PackageInfo
    {
        public string app_bundle;
        public string app_alias;
        public string app_name;

        public PackageInfo(string bundle = "", string alias = "", string _name = "")
        {
            app_bundle = bundle;
            app_name = _name;
            app_alias = alias;
            
        }
    }
}
