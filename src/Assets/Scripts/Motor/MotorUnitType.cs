// 赛车的四个部件，按 MotorData.motorUnits 的顺序：引擎、刹车、氮气、轮胎
public enum MotorUnitType
{
	/// <summary>
	/// Power is 0 and Tire is 3, so reordering breaks the matching MotorData.motorUnits positions.
	/// </summary>
	Power,
	Brake,
	Nitrogen,
	Tire
}
