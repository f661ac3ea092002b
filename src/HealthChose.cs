/*
 * Shows one panel at a time among the children of the object named AllText, using the same toggle
 * upkeep as the canvas switcher. Update puts ungrouped child toggles into this ToggleGroup and
 * forces cuttentToggle on every frame. ChooseObject activates the Image child that matches the
 * given object and hides the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthChose : MonoBehaviour {
    //常规变量
    public Toggle cuttentToggle;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (this.transform.GetChild(i).gameObject.GetComponent<Toggle>().group == null)
            {
                this.transform.GetChild(i).gameObject.GetComponent<Toggle>().group = GetComponent<ToggleGroup>();
            }
        }
        cuttentToggle.isOn = true;
    }
    public void setCuttentToggle(Toggle _cuttentToggle)
    {
        cuttentToggle = _cuttentToggle;
    }
    public void ChooseObject(GameObject CurrentCanvas)
    {
        for (int i = 0; i < GameObject.Find("AllText").transform.childCount; i++)
        {
            Image canvas = GameObject.Find("AllText").transform.GetChild(i).GetComponent<Image>();
            if (CurrentCanvas.gameObject == canvas.gameObject)
            {
                canvas.gameObject.SetActive(true);
                // The ScrollRect's content is pointed at the panel just shown, because only that
                // panel is active and the scroll view must move it rather than a hidden one.
                GameObject.Find("AllText").GetComponent<ScrollRect>().content = canvas.GetComponent<RectTransform>();
                
            }
            else
            {
                canvas.gameObject.SetActive(false);
            }
        }
    }
}
