/*
 * Holds the labels and background for one leaderboard row. On Start, the row is stretched to the
 * width of the container tagged CompetitionListContent.
 */
using UnityEngine;

public class CompetitionListItem : MonoBehaviour {
	public UILabel pos;
	public UILabel name;
	public UILabel motor;
	public UILabel time;

	public UISprite background;

	// Use this for initialization
	void Start () {
		GameObject contentContainer = GameObject.FindGameObjectWithTag ("CompetitionListContent");
		GetComponent<UIWidget>().width = contentContainer.GetComponent<UIWidget>().width;
	}

}
