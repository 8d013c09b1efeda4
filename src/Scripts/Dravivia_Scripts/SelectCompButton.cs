public class SelectCompButton : UnityEngine.MonoBehaviour
{
    public MenuRootController rootController;
    public SelectCompButton()
    {
    }
    private void OnClick()
    {
        rootController.ShowMenu(MenuType.LEVEL_INFO);
    }
}
