/*
 * Moves the small ad banner to the top center or bottom center through ManagerGoogle's shared
 * instance.
 */
using UnityEngine;

public class MoveBanner : MonoBehaviour {

	public void MoeToTop() {
		ManagerGoogle.Instance.RepositionSmallBanner(AdmobAd.AdLayout.Top_Centered);
	}
	public void MoeToBottom() {
		ManagerGoogle.Instance.RepositionSmallBanner(AdmobAd.AdLayout.Bottom_Centered);
	}
}
