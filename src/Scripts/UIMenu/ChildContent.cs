/*
 * Inspector-wired holder for a top label and a child grid object.
 */
using UnityEngine;

public class ChildContent : MonoBehaviour {

	 public UILabel top;
	 public GameObject childGrid;
}
