/*
 * Holds static ad and rating rules that SceneLoader reads on every switch. It sets the default
 * small-banner position, per-scene position overrides and the scenes where the small banner or the
 * interstitial is not shown. It also lists the scenes whose exit counts toward the rate dialogue.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FenveFen
{
	public static class SceneLoaderSettings
	{
		public static AdmobAd.AdLayout small_banner_default_pos = AdmobAd.AdLayout.Bottom_Centered;
		
		public static Dictionary<Scenes, AdmobAd.AdLayout> small_banner_override = new Dictionary<Scenes, AdmobAd.AdLayout>();
		
		public static List<Scenes> not_allowed_small_banner = new List<Scenes>
		{Scenes.OBTAVEL_Splash,Scenes.Push, Scenes.MainMenu};
		public static List<Scenes> not_allowed_interstitial = new List<Scenes>
		{ Scenes.InitScene, Scenes.OBTAVEL_Splash, Scenes.Push, Scenes.Ambulance};
		
		public static List<Scenes> rate_me_after_end = new List<Scenes> 
		{ Scenes.Sample, Scenes.Ambulance };
	}
}
