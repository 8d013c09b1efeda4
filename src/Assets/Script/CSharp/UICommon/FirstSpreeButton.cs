using UnityEngine;

public class FirstSpreeButton : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
	    if (GameData.hasBuyFirstSpree) {
            gameObject.SetActive(false);
        }
    }

    public void OnClick() {
        DialogRootController.instance.ShowDialog(DialogType.FirstSpree);
    }
}
