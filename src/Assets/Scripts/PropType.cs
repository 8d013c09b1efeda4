// The seven props in GameData.propDatas order, then the random prop's other prizes.
public enum PropType
{
    Roll,
    StartSprint,
    Reserve,
    Shield,
    RevivalSprint,
    Performance,
    Missile,
    Coin,
    Nitrogen,
    Weapon
}
