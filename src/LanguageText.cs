/*
 * Fills the attached UI Text with the localized string for the chosen alias. It does this each
 * time the component is enabled, so re-enabling it picks up a language change.
 */
using UnityEngine;
using Utils;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class LanguageText : MonoBehaviour 
{

	/// <summary>
	/// Each member name is used as the lookup key as written, so it must match an entry in the Keys
	/// column.
	/// </summary>
	public enum AliasNames
	{
		//begin:Main Screen
		play_btn,
		disable_ads_btn,
		more_games_btn,
		rate_btn,
		game_label,
		exit_label,
		best_score,
		score,
		achievements,
		//end:Main Screen
		//begin:AchievementsScreen
		loc_complete,
		loc_achievements,
		loc_more_games,
		loc_supermarket,
		loc_aircontroller,
		loc_online_games,
		loc_luntik,
		loc_ivan,
		loc_soccer
		//end:AchievementsScreen
	}
	public AliasNames alias;
	private void OnEnable () 
	{
		GetComponent<UnityEngine.UI.Text>().text = LocalizationManager.GetString(alias.ToString());
	}
}
