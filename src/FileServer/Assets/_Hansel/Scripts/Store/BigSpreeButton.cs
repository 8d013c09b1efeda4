/*
 * Click handler that pushes the BigSpree dialog onto the shared dialog stack.
 */
using UnityEngine;

public class BigSpreeButton : MonoBehaviour
{

	public void OnClick()
	{
		DialogRootController.instance.ShowDialog(DialogType.BigSpree);
	}

}
