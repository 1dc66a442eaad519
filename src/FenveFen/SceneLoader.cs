/*
 * Keeps one persistent loader that moves the game between scenes, either fading through black or
 * loading at once, and runs ads and a rating prompt while the screen is hidden. SwitchToScene sets
 * in_transition, stores the target and starts the chosen path. Once the screen is covered,
 * OnScreenObscured releases audio, offers an interstitial and counts toward the rate dialogue, and
 * then the scene loads. A coroutine waits until the new scene is active, fades back in if needed
 * and clears in_transition; any switch asked for in the meantime is dropped. The
 * interstitial-closed event, or its absence, places the small banner for the stored target scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Utils;
using RateMePlugin;
using ObtavelPlugins;
using DG.Tweening;

namespace FenveFen
{
	public class SceneLoader : MonoBehaviour
	{
		/// <summary>
		/// Default is not a method of its own: SwitchToScene swaps it for transition_method, which
		/// Awake never leaves as Default.
		/// </summary>
		public enum TransitionMethod { Default, Tween, None }

		/// <summary>
		/// Static, so the count of exits from rated scenes survives scene loads and is shared by
		/// every instance.
		/// </summary>
		public static int counterRate;

		public static SceneLoader Instance = null;

		public bool			splash_transition = true;
		public List<Scenes>	splash_scenes = new List<Scenes>();
		public Scenes		first_scene = Scenes.MainMenu;
		public Scenes		push_scene = Scenes.Push;
		/// <summary>
		/// Seconds each splash scene stays on screen before the next switch is asked for.
		/// </summary>
		public float 		splash_duration = 2f;
		public float 		transition_duration = 1f;

		public TransitionMethod 	transition_method = TransitionMethod.Tween;

		/// <summary>
		/// Set by SwitchToScene and read by OnInterClosed, which may run only when an ad closes
		/// after the load has begun.
		/// </summary>
		private Scenes 		_target_scene;

		/// <summary>
		/// True from an accepted SwitchToScene until the new scene is active, and with Tween until
		/// it has faded back in; while it is set, further switches are ignored.
		/// </summary>
		private bool 		in_transition = false;

		public GameObject	loading_screen;
		public GameObject	fadeScreen;
		private Image 		fade_image;
			


		//----------------------------------------------------------------------------------------------------

		private void Awake() 
		{
			// Only the first loader registers and persists; later copies leave Instance pointing
			// at the first one.
			if(!Instance)
			{
				Instance = this;
				DontDestroyOnLoad(gameObject);

				fade_image = fadeScreen.GetComponent<Image>();
				// Without this, a Default switch would resolve to Default and match no case in
				// SwitchToScene, so nothing would load and in_transition would stay set.
				if(transition_method == TransitionMethod.Default)
				{
					transition_method = TransitionMethod.Tween;
				}
			}
		}

		private void OnEnable()
		{
			ManagerGoogle.OnInterstitialShown += ShowLoadingScreen;
			ManagerGoogle.OnInterstitialClosed += OnInterClosed;
		}

		private void OnDisable()
		{
			ManagerGoogle.OnInterstitialShown -= ShowLoadingScreen;
			ManagerGoogle.OnInterstitialClosed -= OnInterClosed;
		}

		private void Start () 
		{

			// Forced on, so the splash sequence runs whatever the inspector value is.
			splash_transition = true;

			if(splash_transition)
			{
				StartCoroutine(SplashSequence());
			}
		}

		private void ShowRateUs(Scenes current_scene, Scenes target_scene)
		{
			if( target_scene != current_scene 
				&& SceneLoaderSettings.rate_me_after_end.Contains(current_scene))
			{
				// Fires on every third exit from a listed scene. The first two exits raise
				// counterRate from 0 to 1 and then to 2, and the third shows the dialogue and
				// resets it to 0. A switch to the same scene doesn't count.
				if (counterRate >= 2) {
					if (RateMeModule.Instance.isCan) {
						PeppasController.isRate = true;
					}
					RateMeModule.Instance.ShowDialogue (true, false);
					counterRate = 0;
				}
				else 
				{
					counterRate++;
				}
			}
		}

		private void ShowBigBanner(Scenes current_scene)
		{
			bool banner_showed = false;

			if(!SceneLoaderSettings.not_allowed_interstitial.Contains(current_scene))
			{
				banner_showed = ManagerGoogle.Instance.ShowFullscreenBanner();
			}

			// When no interstitial is shown, because this scene blocks it or the call returned
			// false, the close handler runs directly so the small banner is still placed for the
			// target scene.
			if(!banner_showed)
			{
				OnInterClosed();
			}
		}

		private void RepositionBanner(Scenes target_scene)
		{
			bool show_small_banner = !SceneLoaderSettings.not_allowed_small_banner.Contains(target_scene);

			if(show_small_banner)
			{
				AdmobAd.AdLayout pos = SceneLoaderSettings.small_banner_default_pos;

				if(SceneLoaderSettings.small_banner_override.ContainsKey(target_scene))
				{
					pos = SceneLoaderSettings.small_banner_override[target_scene];
				}	

				ManagerGoogle.Instance.RepositionSmallBanner(pos);
				ManagerGoogle.Instance.ShowSmallBanner();
			}
			else
			{
				ManagerGoogle.Instance.HideSmallBanner();
			}
		}

		private void CompleteTransition()
		{
			in_transition = false;
		}

		public void ShowLoadingScreen()
		{
			if(loading_screen != null)
				Instantiate(loading_screen);
		}

		private void OnScreenObscured(Scenes target_scene)
		{
			// Read before SceneManager.LoadScene, so this is the scene being left.
			Scenes current_scene = SceneManager.GetActiveScene().name.ToEnum<Scenes>();

			AudioController.ReleaseStreams();

			ShowBigBanner(current_scene);

			ShowRateUs(current_scene, target_scene);
		}

		private void OnInterClosed()
		{
			RepositionBanner(_target_scene);
		}

		private void LoadScene(Scenes scene_to_load)
		{
			string new_scene_name = scene_to_load.ToString();

			OnScreenObscured(scene_to_load);

			SceneManager.LoadScene(new_scene_name);

			StartCoroutine(WaitForTransitionComplete(new_scene_name));
		}

		private void OnApplicationQuit()
		{
			PlayerPrefs.Save();
		}

		private IEnumerator SplashSequence()
		{
			for(int i=0; i<splash_scenes.Count; ++i)
			{
				SwitchToScene(splash_scenes[i], TransitionMethod.Default);

				// Gives the splash scene splash_duration seconds on screen before the next one is
				// asked for.
				yield return new WaitForSeconds(splash_duration);

				// A switch asked for during a transition is dropped, so the next waits for this one.
				while(IsLoadingLevel())
				{
					yield return null;
				}
			}



			// After the splashes, the push scene is chosen when news is available; otherwise
			// first_scene is used.
			Scenes scene_to_load = ObtavelPushService.Instance.AreNewsAvailable() ? push_scene : first_scene;

			SwitchToScene(scene_to_load, TransitionMethod.Default);
		}

		public bool IsLoadingLevel() 
		{ 
			return in_transition;
		}

		public void SwitchToScene(Scenes target_scene, TransitionMethod method = TransitionMethod.Default, float override_duration = -1)
		{
			if(IsLoadingLevel())
			{
				return;
			}

			in_transition = true;

			_target_scene = target_scene;

			if(method == TransitionMethod.Default) 
			{
				method = transition_method;
			}

			// A negative override means use transition_duration. With the default of -1 the fade
			// takes 1 s as configured, while 0 gives an instant fade.
			float duration = (override_duration < 0) ? transition_duration : override_duration;

			switch(method)
			{
			case TransitionMethod.None:
			{
				LoadScene(target_scene);
			}
			break;

			case TransitionMethod.Tween:
			{
				StartTransition(target_scene, fade_image, duration);
			}
			break;
			}
		}
		/// <summary>
		/// With open true, the overlay fades to transparent and is then deactivated; with false, it
		/// is activated and fades to opaque. SetUpdate(true) lets the tweens run even when
		/// Time.timeScale is 0.
		/// </summary>
		public static void SceneTransition(bool open, TweenCallback callback, Image fade_image, float fadeTime)
		{
			if (open)
			{
				TweenCallback StartCallbackWithAction = delegate()
				{
					// stop black screen blocking picking
					fade_image.gameObject.SetActive(false);

					if (callback != null)
					{
						callback();
					}
				};

				fade_image.DOFade(0f, fadeTime).OnComplete(StartCallbackWithAction).SetUpdate(true);
			}
			else
			{
				fade_image.gameObject.SetActive(true);
				fade_image.DOFade(1f, fadeTime).OnComplete(callback).SetUpdate(true);
			}
		}
		public void StartTransition(Scenes scene_to_load, Image fade_image, float transition_duration)
		{
			string new_scene_name = scene_to_load.ToString();
			if (fade_image != null)
			{
				TweenCallback StartCallback = () => {
					SceneManager.LoadScene(new_scene_name);
					StartCoroutine(WaitForTransitionComplete(new_scene_name, transition_duration, fade_image));
				};
				// The order matters: fade to black, then run ads and rating while the screen is
				// covered, then load and wait for the new scene before fading back in.
				SceneLoader.SceneTransition(false, () => {

					OnScreenObscured(scene_to_load);
					StartCallback();

				}, fade_image, transition_duration);
			}
			else
			{
				Debug.Log("Fade image null");
			}
		}

		private IEnumerator WaitForTransitionComplete(string level, float transition_duration, Image fade_image)
		{
			// LoadScene takes effect on a later frame. Wait until the new scene is active before
			// fading back in and clearing in_transition; the first frame also covers a reload.
			yield return null;
			while(SceneManager.GetActiveScene().name != level)
			{
				yield return null;
			}
			SceneTransition(true, () => {

				CompleteTransition();

			}, fade_image, transition_duration);
		}

		/// <summary>
		/// Used by the None method: there is no fade, and in_transition is cleared once the target
		/// scene is active.
		/// </summary>
		private IEnumerator WaitForTransitionComplete(string level)
		{
			yield return null;
			while(SceneManager.GetActiveScene().name != level)
			{
				yield return null;
			}

			CompleteTransition();
		}
	}
}
