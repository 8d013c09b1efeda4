/*
 * Highlights the page-indicator point for the season SeasonShowController is showing, updating
 * only when that index changes.
 */
using UnityEngine;

public class SeasonIndexPoints : MonoBehaviour
{
    public SeasonShowController showController;
    public GameObject[] selectedPoints;

    /// <summary>
    /// -1 forces ShowSelected on the first Update.
    /// </summary>
    private int seasonIndex = -1;

    // Use this for initialization
    void Start()
    {
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        if (seasonIndex != showController.seasonIndex)
        {
            seasonIndex = showController.seasonIndex;
            ShowSelected();
        }
    }

    /// <summary>
    /// Only the point at seasonIndex is active; an index outside the array turns every point off.
    /// </summary>
    public void ShowSelected()
    {
        for (int i = 0; i < selectedPoints.Length; i++)
        {
            if (i == seasonIndex)
            {
                selectedPoints[i].SetActive(true);
            }
            else
            {
                selectedPoints[i].SetActive(false);
            }
        }
    }
}
