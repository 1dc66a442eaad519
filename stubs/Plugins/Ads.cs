// Stand-in for the ad service: no interstitial is ever shown; the small banner's place and visibility are kept and logged.
using System;
using UnityEngine;

public class AdmobAd
{
    public enum AdLayout { Top_Centered, Bottom_Centered }
}

public class ManagerGoogle
{
    static ManagerGoogle instance;

    public static ManagerGoogle Instance
    {
        get
        {
            if (instance == null) instance = new ManagerGoogle();
            return instance;
        }
    }

#pragma warning disable CS0067
    public static event Action OnInterstitialShown;
    public static event Action OnInterstitialClosed;
#pragma warning restore CS0067

    public AdmobAd.AdLayout BannerLayout { get; private set; } = AdmobAd.AdLayout.Bottom_Centered;
    public bool BannerVisible { get; private set; }

    public bool ShowFullscreenBanner()
    {
        return false;
    }

    public void RepositionSmallBanner(AdmobAd.AdLayout layout)
    {
        BannerLayout = layout;
        Engine.Print("[ads] banner moved to " + layout);
    }

    public void ShowSmallBanner()
    {
        BannerVisible = true;
        Engine.Print("[ads] banner shown at " + BannerLayout);
    }

    public void HideSmallBanner()
    {
        BannerVisible = false;
        Engine.Print("[ads] banner hidden");
    }
}
