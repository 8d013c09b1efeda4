/*
 * Opens Umeng feedback through Umeng.Analytics.FeedBackStart on click.
 */
using UnityEngine;

public class FeedBackButton : MonoBehaviour {

	void Start () {
	
	}
	
	void OnClick () {
		Umeng.Analytics.FeedBackStart ();
	}
}
