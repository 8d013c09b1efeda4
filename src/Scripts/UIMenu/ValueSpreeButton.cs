/*
 * Opens the value spree dialog through the shared dialog controller on click.
 */
using UnityEngine;

public class ValueSpreeButton : MonoBehaviour {
	public  void OnClick() {
		DialogRootController.instance.ShowDialog(DialogType.ValueSpree);
	}
}
