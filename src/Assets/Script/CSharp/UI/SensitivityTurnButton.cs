/*
 * Turns a circular dial into GameData.sensitivityValue, the filled fraction of a full turn. Update
 * redraws the dial whenever the stored value changes. It starts a drag when a mouse-down ray from
 * uiCamera hits this object's collider, follows the pointer while the button is held, and saves
 * the value through CommonUtil on release.
 */
using UnityEngine;

public class SensitivityTurnButton : MonoBehaviour {
    public Camera uiCamera;
    public UISprite spt;
    public UILabel label;
    public GameObject lightGO;
    public float sensitivityValue = -1;
    private bool moveWhatever = false;
    private float distance;
    private float recordValue;
    private float tempValue = -1f;
    // Use this for initialization
    void Start () {
        Update();
	}
    // Update is called once per frame
    void Update() {
        if (sensitivityValue != GameData.sensitivityValue) {
            sensitivityValue = GameData.sensitivityValue;
            OnValueChanage();
        }
        if (Input.GetMouseButtonDown(0)) {
            Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit) && hit.collider == collider) {
                Vector3 force = hit.point - transform.position;
                // The angle from straight up runs 0–180 on either side, and mirroring the left
                // half gives 0–360. For example, a point down-left at 135° becomes 225°, stored as
                // 0.625.
                float value = Vector3.Angle(Vector3.up, force);
                if (force.x < 0) {
                    value = 360f - value;
                }
                GameData.sensitivityValue = value / 360;
                // The hit distance is kept so that, while dragging, the pointer ray is sampled at
                // the dial's depth.
                distance = hit.distance;
                moveWhatever = true;
                recordValue = value;
            }
        }
        if (Input.GetMouseButton(0) && moveWhatever) {
            Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
            Vector3 force = ray.GetPoint(distance) - transform.position;
            float value = Vector3.Angle(Vector3.up, force);
            if (force.x < 0) {
                value = 360f - value;
            }
            // A jump of 180° or more means the pointer crossed the top. The value then clamps to
            // full (360) or 1% (3.6), depending on the drag side, and recordValue is left as it
            // was so the clamp holds until the pointer comes back.
            if (Mathf.Abs(recordValue - value) >= 180) {
                if (recordValue > 180) {
                    value = 360;
                } else {
                    value = 3.6f;
                }
            } else {
                recordValue = value;
            }
            GameData.sensitivityValue = value / 360;
        }
        if (Input.GetMouseButtonUp(0)) {
            moveWhatever = false;
            RecordValue();
        }
    }
    public void OnValueChanage() {
        // The light turns by (1 − value) of a circle, or one full turn at 1 or above. The label
        // shows the fill as a truncated percentage.
        lightGO.transform.rotation = Quaternion.Euler(0, 0, (sensitivityValue >= 1f ? 1f : 1f-sensitivityValue) * 360);
        spt.fillAmount = sensitivityValue;
        tempValue = spt.fillAmount * 100;
        label.text = (int)tempValue + "%";
    }
    public void RecordValue() {
        CommonUtil.SetDataFloat("sensitivityValue", GameData.sensitivityValue);
    }
}
