using UnityEngine;

public class BigSpreeButton : MonoBehaviour
{

	public BigSpreeButton ()
	{
	}
	
	public void OnClick()
	{
		DialogRootController.instance.ShowDialog(DialogType.BigSpree);
	}

}
