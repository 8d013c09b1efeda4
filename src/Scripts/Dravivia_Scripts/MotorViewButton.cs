/*
 * Lets a drag over the button flip between motors and a click open the motor view. Update records
 * the direction of the pointer's latest movement while the mouse is held. On release, OnPress
 * shows the next motor after a leftward move and the previous one after a rightward move.
 */
using UnityEngine;

public class MotorViewButton : MonoBehaviour {

    public MenuRootController rootController;
    public MotorShowController showController;
	// Use this for initialization
	void Start () {
		
	}
    

    // Update is called once per frame
    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            first = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        if (Input.GetMouseButton(0)) {
            second = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            if (second.x < first.x) {
                isLeft = true;
                isRight = false;
            }
            else if (second.x > first.x) {
                isLeft = false;
                isRight = true;
            }
            else {
                isLeft = false;
                isRight = false;
            }
            // first follows the pointer every frame, so direction reflects only the latest frame's
            // movement, and a still last frame clears both flags.
            first = second;
        }
    }
    private bool isLeft = false;
    private bool isRight = false;
    private Vector2 first = Vector2.zero;
    private Vector2 second = Vector2.zero;

    void OnPress(bool isPressed) {

        if (isPressed) {
            return;
        }
        if (isLeft) {
            showController.ShowNext();
        }
        else if (isRight) {
            showController.ShowPre();
        }
    }


    void OnClick(){
        GameData.isFromMotorView = true;
		rootController.ShowMenu(MenuType.MOTOR_VIEW);
	}
}
