// Order of the server's motor ids (CompetitionController.GetAiInfo).
public enum MotorType
{
    Haojue,
    LiFan,
    ChuanQi,
    LinMu,
    YAMAHA,
    BenTian,
    HaLei,
    BaoMa,
    DaoQi,
    FaLaLi,
    ChuangZhanJi
}
