/*
 * Keeps the rolled random prop in GameData and in saved data under "RandomPropIndex", and shows
 * its description. Start and OnEnable reload the saved index, -1 meaning none, into
 * GameData.randomProp, and Update shows the label and background only while one is set.
 * GetRandomProp picks a new entry, saves it, writes the text and spawns a change effect;
 * PropSelectedInfo later consumes it and saves -1.
 */
using UnityEngine;

public class RandomProp : MonoBehaviour {
	public	PropInfo[] randomPropInfos;

	public GameObject BackGround;

	public UILabel infoLabel;

	public WeaponSelectController weaponController;
	public GameObject changeEffect;

	// Use this for initialization
	void Start () {
		InitRandomProp();
		Update();
	}

	void OnEnable(){
		InitRandomProp();
		Update();
	}
	
	// Update is called once per frame
	void Update () {
		if(GameData.randomProp != null){
			if(!infoLabel.gameObject.activeInHierarchy){
				infoLabel.gameObject.SetActive(true);
			}
			if(!BackGround.gameObject.activeInHierarchy){
				BackGround.gameObject.SetActive(true);
			}
		}
		else{
			if(infoLabel.gameObject.activeInHierarchy){
				infoLabel.gameObject.SetActive(false);
			}
			if(BackGround.gameObject.activeInHierarchy){
				BackGround.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Any saved value other than -1 is used directly as an index into randomPropInfos.
	/// </summary>
	private void InitRandomProp(){
		GameData.randomPropIndex = CommonUtil.GetDataInt("RandomPropIndex",-1);
		if(GameData.randomPropIndex != -1){
			GameData.randomProp = randomPropInfos[GameData.randomPropIndex];
		}else{
			GameData.randomProp = null;
		}
	}
	public void GetRandomProp(){
		// Integer Random.Range excludes the max, so 6 entries give 0 to 5; a new roll replaces any
		// unused one.
		GameData.randomPropIndex = Random.Range(0,randomPropInfos.Length);
		CommonUtil.SetDataInt("RandomPropIndex",GameData.randomPropIndex);
		GameData.randomProp = randomPropInfos[GameData.randomPropIndex];
		UpdateLabel();
		ShowChangeEffect();
	}

	private void ShowChangeEffect(){
		// Spawned at this object's position turned -90 degrees about z; it is not parented or
		// destroyed here.
		Instantiate(changeEffect,gameObject.transform.position,Quaternion.Euler(0,0,-90));
	}

	private void UpdateLabel(){
		// Update runs first so the label is activated before its text is set.
		Update();
		string info = string.Empty;
		switch(GameData.randomProp.type){
			case PropType.Coin:
				info = "单局金币数量提升" + GameData.randomProp.value + "倍";
				break;
			case PropType.StartSprint:
				info = "开局冲刺" + GameData.randomProp.value + "秒";
				break;
			case PropType.Nitrogen:
				info = "开局氮气罐储备量增加" + GameData.randomProp.value + "%";
				break;
			case PropType.Performance:
				info = "单局提升赛车所有属性" + GameData.randomProp.value + "%";
				break;
			case PropType.RevivalSprint:
				info = "重置后加速" + GameData.randomProp.value + "秒";
				break;
			case PropType.Weapon:
				// The Weapon value is used as an index into weaponController.weapons.
				info = "本局免费使用<" + weaponController.weapons[(int)GameData.randomProp.value].weaponName + ">道具";
				break;

		}
		infoLabel.text = info; 
	}
}
