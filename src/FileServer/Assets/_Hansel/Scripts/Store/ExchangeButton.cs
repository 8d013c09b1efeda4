/*
 * Click handler that pushes the ExchangeInput dialog through an assigned controller.
 */
using UnityEngine;

public class ExchangeButton : MonoBehaviour
{
    public DialogRootController dialogController;
	private void OnClick()
	{

        dialogController.ShowDialog(DialogType.ExchangeInput);
    }
}
