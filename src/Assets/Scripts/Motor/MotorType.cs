// 服务器赛车编号的顺序（CompetitionController.GetAiInfo）
public enum MotorType
{
	/// <summary>
	/// Values run from Haojue 0 to ChuangZhanJi 10, so reordering changes the server numbers.
	/// </summary>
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
