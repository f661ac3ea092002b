/*
 * Switches from the personal canvas to the statistics canvas and shows one chart of the user's own
 * data, picked by the clicked button's name.
 */
using UnityEngine;
using UnityEngine.UI;
public class GeRenQuXianTu : MonoBehaviour
{
    public Canvas personalTongJi;
    public Canvas personal;
    public Canvas Tools;
    public GameObject TagetItem;
    public Text UserName;
    /// <summary>
    /// Zero until the first call, while the chart's Test component has not yet been enabled.
    /// </summary>
    private int click;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
 
    public void OnPointerClick(string name)
    {
        Tools.enabled = false;
        personal.gameObject.SetActive(false);
        personalTongJi.gameObject.SetActive(true);
        personalTongJi.enabled = true;
        Test chart = TagetItem.GetComponent<Test>();
        chart.id = PlayerPrefs.GetString("id");
        // "1", "2" and "3" select cType 0, 1 and 2 with the matching title; any other name only
        // switches canvases.
        if (name == "1")
        {
            UserName.text = "最近一周步数";
            chart.cType = 0;
            // The first call enables the component so Unity runs its Start. Later calls send Start
            // directly, since it would not run again on its own.
            if (click > 0)
            {
                chart.SendMessage("Start");
            }
            else
            {
                chart.enabled = true;
            }
        }
        else if (name == "2")
        {
            UserName.text = "最近一周里程";
            chart.cType = 1;
            if (click > 0)
            {
                chart.SendMessage("Start");
            }
            else
            {
                chart.enabled = true;
            }
        }
        else if (name == "3")
        {
            UserName.text = "当月步数";
            chart.cType = 2;
            if (click > 0)
            {
                chart.SendMessage("Start");
            }
            else
            {
                chart.enabled = true;
            }
        }
        click++;
    }
}
