/*
 * Loads the persisted game data on Awake, then waits for a server time reply before initialising
 * reward dates and loading mission data again. Only then does it raise isLoadDataFinished, the
 * flag GarageManager polls to start the rest of the startup chain.
 */
using UnityEngine;
using Client;

public class GameDataManager : MonoBehaviour
{

    public GameObject UI;
    public BillingManager billingManager;

    public static bool isLoadDataFinished = false;
    void Awake()
    {
        // The flag is static and so outlives scene reloads; resetting it here makes waiters hold
        // until the new server reply arrives.
        isLoadDataFinished = false;
        loadData();
    }

    
    void loadData()
    {
        DontDestroyOnLoad(UI);
        billingManager.InitManager();
        
        
        
        GameData.VerificationData();
        GameData.LoadLevelData();
        GameData.LoadMotorData();
        GameData.LoadMissionData();
        GameData.LoadWeaponData();
        GameData.LoadPropData();
        GameData.LoadStoreData();
        GameData.LoadSetData();
         
            InterfaceForServer.GetTime((bool ondone) =>
            {
                RewardDate.sharedInstance().InitDate();
                GameData.LoadMissionData();
                isLoadDataFinished = true; 
            });
    }
}
