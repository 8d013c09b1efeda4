/*
 * Checks and submits a nickname typed into an NGUI input. Spaces are stripped every frame and
 * again on click. The name then goes through a length check, the word filter, a connection check
 * and a server post. Each rejection shows one of three warning labels, or a dialog if there is no
 * connection or a timeout.
 */
using System;
using UnityEngine;

public class NickNameOKButton : MonoBehaviour {

    public UIInput nickName;

    public GameObject errorLabel;
    public GameObject existNickNameLabel;
    public GameObject limitedLabel;

    void Start()
    {
        // Prepares the word filter that OnClick uses, before any click can arrive.
        Gallanix.Update.DFA.Load();
    }

    void OnEnable()
    {
        initLabels();
    }

    void Update()
    {
        // OnClick strips spaces again, in case the click comes before the next Update.
        nickName.label.text = nickName.label.text.Replace(" ", string.Empty);
    }

	void OnClick () {
        nickName.label.text = nickName.label.text.Replace(" ", string.Empty);
        // A faded label (alpha below 1) is rejected, and so is any name outside 2 to 8 characters.
        // For example, "A" has length 1 and fails, while "AB" passes.
        if (nickName.label.color.a < 1f || nickName.label.text.Length <= 1 || nickName.label.text.Length > 8)
        {
            initLabels();
            errorLabel.SetActive(true);
            return;
        }
        bool isBad = false;
        // The filtered text, not the raw label, is what gets posted.
        string filter = Gallanix.Update.DFA.FilterWords(nickName.label.text, out isBad);
        if (isBad)
        {
            initLabels();
            limitedLabel.SetActive(true);
            return;
        }
        if (!InterfaceForServer.isNetworkConnected())
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }

        InterfaceForServer.PostNickName(true, filter, (ondone) =>
        {
            if (ondone)
            {
                // When ondone is true, existNickName shows whether the name was already taken.
                if (!GameData.existNickName)
                {
                    CommonUtil.SetDataString("NickName", UserAllInfo.allInfo.nickname);
                    initLabels();
                    GameData.isInputedNickName = true;
                    DialogRootController.instance.CloseDialog();
                    MenuRootController.instance.ShowMenu(MenuType.COMPETITIONSUMMARY);
                    GameData.isLoadComp = true;
                }   
                else{
                    initLabels();
                    existNickNameLabel.SetActive(true);
                }      
            }
            else
            {
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
            }
        });
        
	}

    private void initLabels()
    {
        limitedLabel.SetActive(false);
        existNickNameLabel.SetActive(false);
        errorLabel.SetActive(false);
    }
}
