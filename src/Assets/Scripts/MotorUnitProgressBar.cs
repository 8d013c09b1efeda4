/*
 * Keeps two sliders in step with one motor unit's stat. currentBar eases toward the value at the
 * unit's current grade, and updateBar eases toward the value at the next grade. Each frame it
 * first finds which unit belongs to the motor that the show controller currently shows. It then
 * scales that unit's value by its type and moves the bar part of the way toward it. The update bar
 * is visible only on the motor update menu, and only while a higher grade exists.
 */
using UnityEngine;

public class MotorUnitProgressBar : MonoBehaviour {
	public	MotorUnitType type;
	public UISlider currentBar;
	public UISlider updateBar;

	public MotorShowController showController;
	public MenuRootController rootController;
	/// <summary>
	/// Index of the motor whose data is cached. It starts at -1 so that the first check loads data,
	/// unless the controller also reports -1.
	/// </summary>
	private int showIndex = -1;


	private MotorData motorData;
	private MotorUnit motorUnit;
	// Use this for initialization
	void Start () {
		// Calling Update here finds the unit and starts moving the bars before the first frame
		// runs.
		Update();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateCurrentMotor();

		if(motorUnit.unitGrade < motorUnit.unitGradeInfos.Length && currentBar.value != motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue){
			if(type == MotorUnitType.Tire){
				// Each frame the bar covers 13% of the gap left to its target, so it eases in
				// instead of jumping. For Tire, 30 is subtracted from the value and the result is
				// divided by 15. The other types divide by their GameData maximum.
				currentBar.value = Mathf.Lerp(currentBar.value,(motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue - 30) / (45 - 30),0.13f);
			}else if(type == MotorUnitType.Power){
				currentBar.value = Mathf.Lerp(currentBar.value,(motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue)/ GameData.motorEngineMaxValue,0.13f);
			}else if(type == MotorUnitType.Nitrogen){
				currentBar.value = Mathf.Lerp(currentBar.value,(motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue)/ GameData.motorNitrogenMaxValue,0.13f);
			}else{
				currentBar.value = Mathf.Lerp(currentBar.value,(motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue)/ GameData.motorUnitMaxValue,0.13f);
			}

		}else if(motorUnit.unitGrade >= motorUnit.unitGradeInfos.Length && currentBar.value != motorUnit.unitGradeInfos[ motorUnit.unitGradeInfos.Length - 1].unitValue){

			// When the grade is past the last entry, the last grade's value is used.
			if(type == MotorUnitType.Tire){
				currentBar.value = Mathf.Lerp(currentBar.value,(motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue - 30)/ (45 - 30),0.13f);	
			}else if(type == MotorUnitType.Power){
				currentBar.value = Mathf.Lerp(currentBar.value,(motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue)/ GameData.motorEngineMaxValue,0.13f);
			}else if(type == MotorUnitType.Nitrogen){
				currentBar.value = Mathf.Lerp(currentBar.value,(motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue)/ GameData.motorNitrogenMaxValue,0.13f);
			}else{
				currentBar.value = Mathf.Lerp(currentBar.value,(motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue)/ GameData.motorUnitMaxValue,0.13f);
			}
		}


		// The check unitGrade < Length - 1 keeps unitGrade + 1 inside the array.
		if(rootController.currentType() == MenuType.MOTOR_UPDATE && motorUnit.unitGrade < motorUnit.unitGradeInfos.Length - 1){
			if(!updateBar.gameObject.activeInHierarchy){
				updateBar.gameObject.SetActive(true);
			}
			if(updateBar.value != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue){
				if(type == MotorUnitType.Tire){
					updateBar.value = Mathf.Lerp(updateBar.value,(motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue - 30)/ (45 - 30),0.13f);
				}else if(type == MotorUnitType.Power){
					updateBar.value = Mathf.Lerp(updateBar.value,(motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue)/ GameData.motorEngineMaxValue,0.13f);
				}else if(type == MotorUnitType.Nitrogen){
					updateBar.value = Mathf.Lerp(updateBar.value,(motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue)/ GameData.motorNitrogenMaxValue,0.13f);
				}else{
					updateBar.value = Mathf.Lerp(updateBar.value,(motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue)/ GameData.motorUnitMaxValue,0.13f);
				}
				
			}
		}else if(updateBar.gameObject.activeInHierarchy){
			updateBar.gameObject.SetActive(false);
		}
	}


	private void UpdateCurrentMotor(){
		// The search runs only when the shown index changes. If several units share this type, the
		// last one found is kept.
		if(showIndex != showController.showIndex){
			showIndex = showController.showIndex;
			motorData = showController.GetMotorData(showIndex);
			for(int i = 0;i < motorData.motorUnits.Length;i++){
				if(motorData.motorUnits[i].type == type){
					motorUnit = motorData.motorUnits[i];
				}
			}
		}
	}




}
