/*
 * Third step of the startup chain: once GarageManager has finished, it hides the dialog and
 * loading roots and shows the menu a single time. It then sets isLoadUIFinished and starts the
 * menu music.
 */
using UnityEngine;

public class MenuUIManager : MonoBehaviour {

    public MenuRootController menuRoot;

    public DialogRootController dialogRoot;

    public GameObject loadRoot;

    public static bool isLoadUIFinished = false;
    bool isStartLoadUI;
	
	void Start ()
    {
        isStartLoadUI = false;
        isLoadUIFinished = false;
	}
	
	void Update ()
    {
        // isStartLoadUI keeps loadUI from running again on later frames.
        if (GarageManager.isLoadGarageFinished && !isStartLoadUI)
        {
            isStartLoadUI = true;
            loadUI();
        }
	}

    void loadUI()
    {

        dialogRoot.Show(false);
        loadRoot.SetActive(false);

        menuRoot.Show(); 
        isLoadUIFinished = true;
        
            SoundManager.instance.PlayMenuBackGroundMusic();
        
    }
}
