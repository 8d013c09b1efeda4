/// <summary>
/// Clicking opens the LEVEL_INFO menu through the assigned MenuRootController.
/// </summary>
public class SelectCompButton : UnityEngine.MonoBehaviour
{
    public MenuRootController rootController;
    private void OnClick()
    {
        rootController.ShowMenu(MenuType.LEVEL_INFO);
    }
}
