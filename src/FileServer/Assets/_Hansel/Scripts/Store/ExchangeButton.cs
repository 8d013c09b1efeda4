using UnityEngine;

public class ExchangeButton : MonoBehaviour
{
    public DialogRootController dialogController;
    public ExchangeButton ()
	{
	}
	
	private void OnClick()
	{

        dialogController.ShowDialog(DialogType.ExchangeInput);
    }
}
