/*
 * Shows either a locked or an unlocked marker for the fixed motorIndex, polled every frame. A null
 * MotorData is shown the same way as a locked motor.
 */
using UnityEngine;

public class MotorPoint : MonoBehaviour {
	
	public MotorShowController showController;
	public int motorIndex;
	public GameObject unLockPoint;
	public GameObject lockPoint;
	// Use this for initialization
	void Start () {
		Update();
	}
	
	void OnEnable(){
		Update();
	}
	
	// Update is called once per frame
	void Update () {
		// Exactly one of the two markers ends up active. SetActive is called only on a mismatch,
		// which avoids re-enabling objects every frame.
		if(showController.GetMotorData(motorIndex) != null){
			if(showController.GetMotorData(motorIndex).isLock){
				if(this.unLockPoint.activeInHierarchy){
					this.unLockPoint.SetActive(false);
				}
				
				if(!this.lockPoint.activeInHierarchy){
					this.lockPoint.SetActive(true);
				}
			}else{
				if(!this.unLockPoint.activeInHierarchy){
					this.unLockPoint.SetActive(true);
				}
				
				if(this.lockPoint.activeInHierarchy){
					this.lockPoint.SetActive(false);
				}
			}
		}else{
			if(this.unLockPoint.activeInHierarchy){
					this.unLockPoint.SetActive(false);
				}
			
			if(!this.lockPoint.activeInHierarchy){
					this.lockPoint.SetActive(true);
				}
		}
	}
}
