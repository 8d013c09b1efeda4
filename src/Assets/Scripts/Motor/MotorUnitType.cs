// A motor's four units in MotorData.motorUnits order: engine, brake, nitrogen, tire.
public enum MotorUnitType
{
    Power,
    Brake,
    Nitrogen,
    Tire
}
