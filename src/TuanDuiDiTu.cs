/*
 * Opens a team map when a map thumbnail is tapped. Pointer down and up positions are recorded. On
 * release, the tapped object, or a child of it named DiTu_<id>, gives the map id. setMap hides the
 * numbered pictures under Item, shows the chosen one, hides this canvas and disables the tools
 * canvas. It then asks the TuanDuiPaiMing component on the object named PaiMing to load data for
 * that id.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class TuanDuiDiTu : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public GameObject Item;

    public GameObject thisCanvas;
    public Canvas tools;

    private Vector2 DownPosition;
    private Vector2 UpPosition;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {



    }

    public void OnPointerDown(PointerEventData eventData)
    {
        DownPosition = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        UpPosition = eventData.position;

        // A zero difference means the pointer did not move between down and up. That test applies
        // only to the child search below, so a drag over a child is not taken as a tap.
        Vector2 absdistance = DownPosition - UpPosition;
        Debug.Log(eventData.pointerEnter);
        if (eventData.pointerEnter == null)
        {
            return;
        }
        if (eventData.pointerEnter.name.Contains("DiTu"))
        {
            // An object named DiTu_3 gives id "3".
            string id = eventData.pointerEnter.name.Split('_')[1];
            setMap(id);
        }
        else
        {
            for (int i = 0; i < eventData.pointerEnter.transform.childCount; i++)
            {
                // Every child name must contain '_', because field 1 of the split is read before
                // the name is checked.
                string name1 = eventData.pointerEnter.transform.GetChild(i).name;
                string str = name1.Split('_')[0];
                string id = name1.Split('_')[1];
                if (absdistance.Equals(Vector2.zero) && str == "DiTu")
                {
                    setMap(id);
                }
            }
        }
    }

    private void setMap(string id)
    {
        int picNumber = 1;
        // Pictures are hidden only while the children, in child order, run LeXingTeam_Pic_1, _2
        // and so on. The counter advances only on a match, so a gap or out-of-order child stops
        // the hiding there.
        for (int i = 0; i < Item.transform.childCount; i++)
        {
            if (Item.transform.GetChild(i).name.Equals("LeXingTeam_Pic_" + picNumber))
            {
                Item.transform.GetChild(i).gameObject.SetActive(false);
                picNumber++;
            }
        }
        // The tapped id must match an existing LeXingTeam_Pic_<id> child; this picture is shown
        // even if the loop above skipped it.
        Item.transform.Find("LeXingTeam_Pic_" + id).gameObject.SetActive(true);
        thisCanvas.SetActive(false);
        Item.SetActive(true);
        tools.enabled = false;
        GameObject.Find("PaiMing").GetComponent<TuanDuiPaiMing>().BingData(id);
    }
}
