/*
 * Keeps a stack of menu groups, each a set of GameObjects switched on and off together, so opening
 * a menu hides the one beneath it and going back restores it. Start initializes several linked
 * controllers and publishes the static instance. Show must run before ShowMenu or BackMenu,
 * because it creates the stack and hides every configured menu. All visibility changes go through
 * SetMenuActive, which also reports each show or hide to analytics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MenuContainer
{
    public MenuType type;

    public GameObject[] menuItems;
}

public class MenuRootController : MonoBehaviour
{
    public MenuContainer[] Menus;

    /// <summary>
    /// The top entry is the visible menu; entries below stay hidden until they are popped back to
    /// the top.
    /// </summary>
    private Stack<MenuContainer> MenuStack;

    public UICamera NGUICamera;

    public LayerMask ClickLayer;

    public LayerMask UnClickLayer;

    public static MenuRootController instance;

    public GuideShowController guideController;

    public GuideExeMessage guideExeMessage;

    public DiamondBuyQueue buyQueue;

    public WeaponSelectController weaponController;

    public AllMissionsController missionController;

    public MotorPromo motorPromo;

    public PropSelectedInfo propInfo;

    public StoreBoardController storeController;

    void Start(){
        guideController.InitGuide();
        guideExeMessage.Init();
        buyQueue.Init();
        weaponController.Init();
        motorPromo.Init();
        propInfo.Init();
        storeController.Init();
		instance = this;
    }
	
	public void Show()
	{
		InitMenu();
        ShowMenu(MenuType.MAIN);
	}
	
	private void InitMenu()
	{
		MenuStack = new Stack<MenuContainer>();
		for (int index = 0; index < Menus.Length; index++)
		{
			SetMenuActive(Menus [index], false);
		}
	}
	
	private void PreMenu()
	{
		if (MenuStack.Count > 0)
		{
			SetMenuActive(MenuStack.Peek(), false);
		}
	}

    public void SetClickLayer()
    {
        NGUICamera.eventReceiverMask = ClickLayer;
    }

    public void SetUnClickLayer()
    {
        NGUICamera.eventReceiverMask = UnClickLayer;
    }

	/// <summary>
	/// Click events are re-enabled even when the requested menu is already on top. If several Menus
	/// entries share the type, each is pushed in turn and PreMenu hides the one pushed before it,
	/// so the last match ends up on top.
	/// </summary>
	public void ShowMenu(MenuType type){
        SetClickLayer();
		if (currentType () == type) {
			return;
		}
        for (int index = 0; index < Menus.Length; index++)
        {
            if (Menus [index].type == type)
            {
                PreMenu();
                MenuStack.Push(Menus [index]);
                SetMenuActive(Menus [index], true);
            }
        }
    }

    /// <summary>
    /// The bottom menu is never popped, so one entry always stays shown; with zero or one entry
    /// nothing happens.
    /// </summary>
    public void BackMenu()
    {
		if (MenuStack.Count > 1) {
			SetMenuActive (MenuStack.Peek (), false);

			MenuStack.Pop ();

			SetMenuActive (MenuStack.Peek (), true);
		}
    }

    /// <summary>
    /// Replaces the top entry instead of stacking on it: with a stack of MAIN then STORE, changing
    /// to X leaves MAIN then X, so BackMenu returns to MAIN. Does nothing when the stack is missing
    /// or empty.
    /// </summary>
    public void ChangeCurrentType(MenuType type){
		if (MenuStack != null && MenuStack.Count > 0) {
			if (currentType () == type) {
				return;
			}
			SetMenuActive (MenuStack.Peek (), false);
			
			MenuStack.Pop ();

			ShowMenu (type);
		}
	}

	public MenuType currentType(){
		if (MenuStack != null && MenuStack.Count > 0)
		{
			return MenuStack.Peek().type;
		}
		
		return MenuType.NONE;
	}

	/// <summary>
	/// Only the first Menus entry with this type is looked for in the stack.
	/// </summary>
	public bool ContainMenuType(MenuType type){
		for (int index = 0; index < Menus.Length; index++){
			if(Menus[index].type == type){
				return MenuStack.Contains(Menus[index]);
			}
		}
		return false;
	}

	void SetMenuActive(MenuContainer menu, bool isActive)
	{
		for (int index = 0; index < menu.menuItems.Length; index++)
		{
			menu.menuItems[index].SetActive(isActive);
		}
		// The second argument is true when the menu is being hidden.
		GameAnalytics.PageAnalytics (menu.type , !isActive);
	}

    /// <summary>
    /// Pops down to the bottom menu and shows it again; if no stack exists yet, an empty one is
    /// created instead.
    /// </summary>
    public void ClearMenu()
    {
		if (MenuStack != null) {	
			while (MenuStack.Count > 1) {
				SetMenuActive (MenuStack.Peek (), false);
				MenuStack.Pop ();
			}
			SetMenuActive (MenuStack.Peek (), true);
		} else {
			MenuStack = new Stack<MenuContainer>();
		}
    }
}
