/*
 * Flips a prize card through a chain of 0.5-second iTween steps, each naming the next method as
 * its oncomplete callback: turn edge-on, swap in the back, turn over, slide toward the panel
 * centre, turn edge-on again, swap the prize face back, turn to the front, then slide home.
 */
using UnityEngine;

public class ItemLotteryAnimation : MonoBehaviour
{

		public UIPanel fatherUIPanel;
		public GameObject PrizeBG;
		public GameObject Prize;
		public GameObject ResetTagert;

		private float originPositonX;
	
		void Start ()
		{
				originPositonX = transform.localPosition.x;
				PrizeBG.SetActive (false);
				Prize.SetActive (true);
		}

		public void StartLottery ()
		{
				// iTween looks the callback up by name on this object, so renaming any step method
				// silently ends the chain.
				iTween.RotateTo (gameObject, iTween.Hash ("y", 90f, "islocal", true, "time", 0.5f, "oncomplete", "ChangeBG"));
		}

		void ChangeBG ()
		{
				PrizeBG.SetActive (true);
				Prize.SetActive (false);
				iTween.RotateTo (gameObject, iTween.Hash ("y", 180f, "islocal", true, "time", 0.5f, "oncomplete", "MoveCenter"));
		}
	
		void MoveCenter ()
		{
				iTween.MoveTo (gameObject, iTween.Hash ("x", fatherUIPanel.GetViewSize ().x / 2 - 105, "islocal", true, "time", 0.5f, "oncomplete", "ChangeBack"));
		}

		void ChangeBack ()
		{
				iTween.RotateTo (gameObject, iTween.Hash ("y", 90f, "islocal", true, "time", 0.5f, "oncomplete", "ChangeForward"));

		}

		void ChangeForward ()
		{
				PrizeBG.SetActive (false);
				Prize.SetActive (true);
				iTween.RotateTo (gameObject, iTween.Hash ("y", 0f, "islocal", true, "time", 0.5f, "oncomplete", "MoveBack"));
		}

		void MoveBack ()
		{
				iTween.MoveTo (gameObject, iTween.Hash ("x", originPositonX, "islocal", true, "time", 0.5f, "oncompletetarget", ResetTagert, "oncomplete", "AnimationFinished"));
		}
}
