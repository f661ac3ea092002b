/*
 * Switches which child canvas of the scene object named Main is shown, and keeps the toggles under
 * this object in one group with one toggle selected. Every frame, Update attaches any child toggle
 * that has no group to this object's ToggleGroup. It then forces the toggle stored through
 * setCuttentToggle on, so the selection follows that field rather than the last toggle clicked.
 */
using UnityEngine;
using UnityEngine.UI;

//首页添加组件，目的是全局控制界面转换
public class Choose : MonoBehaviour
{
    //常规变量
    public Toggle cuttentToggle;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        // Every child must carry a Toggle, because the group check reads it without testing for
        // null.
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
    public void ChooseObject(Canvas CurrentCanvas)
    {
        for (int i = 0; i < GameObject.Find("Main").transform.childCount; i++)
        {
            Canvas canvas = GameObject.Find("Main").transform.GetChild(i).gameObject.GetComponent<Canvas>();
            if (CurrentCanvas.gameObject == canvas.gameObject)
            {
                canvas.gameObject.SetActive(true);
                canvas.enabled = true;
            }
            else
            {
                // Unselected canvases are hidden, except the one named Tools, which keeps its
                // state and stays visible alongside whichever canvas is chosen.
                if(canvas.name != "Tools")
                {
                    canvas.gameObject.SetActive(false);
                    canvas.enabled = false;
                }
                
            }
        }
    }
}
