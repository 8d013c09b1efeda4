/*
 * Picks a random tip on start and on each enable.
 */
using UnityEngine;

public class TipInfo : MonoBehaviour
{
		public UILabel tipLabel;
		public string[] tips;

		void Start ()
		{
				randomTips ();
		}

		void OnEnable ()
		{
				randomTips ();
		}

		void randomTips ()
		{
				// Integer Random.Range excludes the maximum, so the index runs from 0 to Length-1.
				tipLabel.text = tips [Random.Range (0, tips.Length)];
		}
}
