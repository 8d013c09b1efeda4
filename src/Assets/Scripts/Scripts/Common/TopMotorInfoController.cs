/*
 * Shows the grade icon and the name of the motor currently selected in MotorShowController, and
 * plays a change effect whenever that selection moves. Update polls showIndex and, only on a
 * change, reads the new motor's MotorData, sets the sprite and label, and spawns one effect
 * instance.
 */
using UnityEngine;

public class TopMotorInfoController : MonoBehaviour
{
    public MotorShowController showController;

    public UISprite iconSprite;

    public UILabel nameLabel;

    public GameObject changeEffect;

    private MotorData motorData;

    /// <summary>
    /// -1 forces the first Update to load a motor, because any real index differs from it.
    /// </summary>
    private int showIndex = -1;

	// Use this for initialization
	void Start ()
    {
        Update();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (showIndex != showController.showIndex)
        {
            showIndex = showController.showIndex;
            motorData = showController.Motors[showIndex].GetComponent<MotorData>();
            ShowIcon(motorData.motorGrade);
            ShowName(motorData.motorName);
            ShowEffect();
        }
	}

    private void ShowIcon(int grade)
    {
        // Grades 0 to 4 map to the suffixes D, C, B, A and S, and any other grade falls back to D;
        // e.g. grade 3 gives Icon_Motor_Grade_A.
        string spriteName = "Icon_Motor_Grade_";
        switch (grade)
        {
            case 0:
                spriteName += "D";
                break;
            case 1:
                spriteName += "C";
                break;
            case 2:
                spriteName += "B";
                break;
            case 3:
                spriteName += "A";
                break;
            case 4:
                spriteName += "S";
                break;
            default:
                spriteName += "D";
                break;
        }
        iconSprite.spriteName = spriteName;
    }

    private void ShowName(string name)
    {
        nameLabel.text = name;
    }

    private void ShowEffect()
    {
        // A new copy is spawned on each change, at the icon's position and rotated -90 degrees
        // about z.
        Instantiate(changeEffect, iconSprite.gameObject.transform.position,
            Quaternion.Euler(0, 0, -90));
    }

}
