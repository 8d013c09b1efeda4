/*
 * Picks the title sprite and label from a number returned by an Android Java class, and shows
 * either a notice panel or a loading indicator depending on whether this is the first entry into
 * the game. StartGame, Contact and Quit are button handlers.
 */
using UnityEngine;

public class TitleController : MonoBehaviour
{
	public UISprite titleSprite;

	public UILabel titleLabel;

	public GameObject notice;

	public GameObject loading;

	public LogoController logoController;

	// Use this for initialization
	void Start ()
	{
		// The sprite name is "Title_" plus the number, e.g. "Title_2"; the switch below calls
		// TitleNumber again, making a second Java call.
		titleSprite.spriteName = "Title_" + TitleNumber ();
		if (titleLabel != null) {
			switch (TitleNumber()) {
			case 0:
				titleLabel.text = "全民暴力摩托";
				break;
			case 1:
				titleLabel.text = "暴力摩托HD";
				break;
			case 2:
				titleLabel.text = "全民暴力摩托3D";
				break;
			case 3:
				titleLabel.text = "热血暴力摩托";
				break;
			case 4:
				titleLabel.text = "暴力摩托PK";
				break;
			case 5:
				titleLabel.text = "全民暴力摩托-极速版";
				break;
			case 6:
				titleLabel.text = "全民暴力摩托-最新版";
				break;
            case 7:
                titleLabel.text = "全民暴力摩托-PK版";
                break;
            case 8:
                titleLabel.text = "全民暴力摩托-狂飙版";
                break;
			// Any number outside 0–8 falls back to the same label as 0.
			default:
				titleLabel.text = "全民暴力摩托";
				break;
			}
		}

		if(notice != null)
		{
			// Only notice is null-checked; loading is set whenever notice exists.
			notice.SetActive (!GameData.isFirstIntoGame);
			loading.SetActive (GameData.isFirstIntoGame);
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public int TitleNumber ()
	{
		int titleNum = 0;

		// The using block disposes the Java class reference right after the static call.
		using (AndroidJavaClass manager = new AndroidJavaClass("com.mogoomobile.billing.BillingManager")) {
			titleNum = manager.CallStatic<int>("titleNumber");		
		}

		return titleNum;
	}

	public void StartGame ()
	{
		notice.SetActive (false);
	}

	public void Contact ()
	{
		using (AndroidJavaClass manager = new AndroidJavaClass("com.mogoomobile.billing.BillingManager")) {
			manager.CallStatic("contact");		
		}
	}

	public void Quit ()
	{
		Application.Quit ();
	}
}
