/*
 * Keeps one highlight dot per motor in step with the MotorShowController's showIndex. It turns on
 * the dot at that index and turns off every other dot, but only when the index changes.
 */
using UnityEngine;

public class MotorIndexPoints : MonoBehaviour {
	
	public MotorShowController showController;
	public GameObject[] SelectedPoints;
	
	/// <summary>
	/// -1 differs from any valid index, so the first Start or OnEnable call refreshes the dots.
	/// </summary>
	private int showIndex = -1;
	
	// Use this for initialization
	void Start () {
		Update();
	}
	
	void OnEnable(){
		Update();
	}
	
	// Update is called once per frame
	void Update () {		
		UpdateCurrentMotor();
	}	

	private void UpdateCurrentMotor()
	{
		if(showIndex != showController.showIndex)
		{
			showIndex = showController.showIndex;
			UpdateSelected();
		}
	}
	
	private void UpdateSelected(){
		// If showIndex is beyond the array, every dot is turned off.
		for(int i=0; i<SelectedPoints.Length; i++){
			if(i == showIndex){
				if(!SelectedPoints[i].activeInHierarchy){
					SelectedPoints[i].SetActive(true);
				}
			}else{
				if(SelectedPoints[i].activeInHierarchy){
					SelectedPoints[i].SetActive(false);
				}
			}
		}
	}
}
