using UnityEngine;

public class ExchangeForServerInputDialog : MonoBehaviour
{

	public ExchangeForServerInputDialog ()
	{
	}
}
