/*
 * Closes the current dialog through DialogRootController on click.
 */
using UnityEngine;

public class CloseNoticeInfoButton : MonoBehaviour {

	void OnClick () {
		DialogRootController.instance.CloseDialog ();
	}
}
