/*
 * Moves the menu camera around a motor. When the menu root reports a new menu type, the camera
 * tweens its position and rotation to a marker object chosen for that type. While the type is
 * MOTOR_VIEW, drags become orbit velocities around the motor. These keep going with damping after
 * release, the pitch is limited and the camera is steered back toward the motor.
 */
using UnityEngine;

public class MotorCameraController : MonoBehaviour 
{
	public MenuRootController rootController;
	public GameObject motor;

	public GameObject FullPos;
	public GameObject HalfPos;
	public GameObject ShowPos;
    public GameObject CompSummeryPos;
    public GameObject CompDetailPos;
    public GameObject CompListPos;
	
	private float vx;		// 在x轴上的速度
	private float vy;		// 在y轴上的速度
	public float SpeedX = 10.0f;		// 整体速度
	public float SpeedLimitX = 300.0f;	// 速度限制
	
	public float SpeedY = 10.0f;		// 整体速度
	public float SpeedLimitY = 150.0f;	// 速度限制
	public float Damping = 0.95f;		// 速度衰减
	
	public float limitAngleMin = 5.0f;	// 最低俯视角度
	public float limitAngleMax = 60.0f;	// 最高俯视角度
	
	private Vector3 touchPos = Vector3.zero;	// 记录上次触控位置
	
	public TweenPosition tweenPosition;
	public TweenRotation tweenRotation;
	
	/// <summary>
	/// Last menu type acted on. Comparing against it starts a tween once per change rather than
	/// every frame.
	/// </summary>
	private MenuType currentType;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(rootController.currentType() != this.currentType)
		{
			this.currentType = rootController.currentType();
			switch(this.currentType)
			{
				case MenuType.MAIN:
					this.ShowByPos(this.FullPos);
					break;
				
				case MenuType.GARAGE:
					this.ShowByPos(this.ShowPos);
					break;
				
				// No tween starts here, so the camera stays where the last menu put it and the
				// drag orbit below takes over.
				case MenuType.MOTOR_VIEW:
					GameData.isFromMotorView = true;
					break;
                
                case MenuType.COMPETITIONSUMMARY:
                    this.ShowByPos(this.CompSummeryPos);
                    break;
                case MenuType.COMPETITIONDETAILS:
                    this.ShowByPos(this.CompDetailPos);
                    break;
                case MenuType.COMPETITIONLIST:
                    this.ShowByPos(this.CompListPos);
                    break;
                case MenuType.COMPETITIONSELECTMOTOR:
                    this.ShowByPos(this.ShowPos);
                    break;
				default:
					this.ShowByPos(this.HalfPos);
					break;
			}
		}
		
		if(currentType != MenuType.MOTOR_VIEW)
		{
			return;
		}
		
		if(Input.GetMouseButton(0))
		{
			// Vector3.zero means that no earlier sample exists. The first frame of a press only
			// records the position and sets no velocity.
			if(touchPos == Vector3.zero)
			{
				touchPos = Input.mousePosition;
			}else{
				Vector3 touchNowPos = Input.mousePosition;
				// Velocity is the pixel delta times speed, in degrees per second. A 10-pixel drag
				// with SpeedX 10 gives 100; a 40-pixel drag gives 400, which is clamped to
				// SpeedLimitX 300.
				vx = (touchNowPos.x - touchPos.x) * SpeedX;
				vy = (touchNowPos.y - touchPos.y) * -SpeedY;
				touchPos = touchNowPos;

				if(Mathf.Abs(vx) > SpeedLimitX){
					vx = Mathf.Sign(vx) * SpeedLimitX;
				}
				if(Mathf.Abs(vy) > SpeedLimitY){
					vy = Mathf.Sign(vy) * SpeedLimitY;
				}
			}
		}else{
			// After release the velocity shrinks by Damping each frame. With 0.95 it falls to
			// about 0.05 of its value after 60 frames, so the orbit coasts to a stop.
			touchPos = Vector3.zero;
			vx *= Damping;
			vy *= Damping;
		}
		
		// The y of the unit offset is the sine of the camera's elevation above the motor. With the
		// defaults, negative vy stops below sin 5° ≈ 0.087 and positive vy stops above sin 60° ≈
		// 0.866. Only motion further out of range is blocked, so the camera can still move back.
		Vector3 current = this.transform.position - motor.transform.position;
		current.Normalize();
		if(vy < 0){
			if(current.y < Mathf.Sin(limitAngleMin * Mathf.PI / 180)){
				vy = 0.0f;
			}
		}else if(vy > 0){
			if(current.y > Mathf.Sin(limitAngleMax * Mathf.PI / 180)){
				vy = 0.0f;
			}
		}
		
		// Yaw turns around the motor's up axis, then pitch turns around the camera's own right
		// axis. Both are scaled by deltaTime.
		transform.RotateAround(motor.transform.position, motor.transform.up, vx * Time.deltaTime);
	    transform.RotateAround(motor.transform.position, transform.right, vy * Time.deltaTime);
		
		// Each frame the camera re-aims at the motor by turning 5 × deltaTime of the way toward
		// the look rotation.
		Quaternion targetRotation = Quaternion.LookRotation(motor.transform.position - transform.position);		
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 5f * Time.deltaTime);
	}
	
	private void ShowByPos(GameObject pos)
	{
		this.tweenPosition.from = this.transform.position;
		this.tweenPosition.to = pos.transform.position;
		// ResetToBeginning before PlayForward restarts each tween from the new start values, even
		// if an earlier tween is still running.
		this.tweenPosition.ResetToBeginning();
		this.tweenPosition.PlayForward();
		this.tweenRotation.from = this.transform.localEulerAngles;
		this.tweenRotation.to = pos.transform.localEulerAngles;
		this.tweenRotation.ResetToBeginning();
		this.tweenRotation.PlayForward();
	}
}
