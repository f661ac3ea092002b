/*
 * Handles clicks on the team map. A click on an object whose name contains "name" shows a large
 * picture loaded from Resources. A click on an object whose name contains ':' lists the team
 * members linked to that point, with a distance for each. Both paths read static data from
 * TuanDuiPaiMing (MapName, MatchGroup), so that data must be loaded before clicks arrive.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapShuoMing : MonoBehaviour, IEventSystemHandler, IPointerClickHandler
{


    public Image active;
    public Image Null;

    public GameObject TermListFather;
    public GameObject TermListPlane;
    public GameObject TermList;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {



    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The name of the object under the pointer decides what was hit and carries the key after
        // '_' or ':'.
        string name = eventData.pointerEnter.name;
        if (name.Contains("name"))
        {
            active.enabled = true;
            Null.enabled = true;

            string mapFolder = string.Empty;
            // One map name is sent to a different resource folder; every other map uses its own
            // name as the folder.
            if (TuanDuiPaiMing.MapName == "黄河之路测试")
            {
                mapFolder = "黄河之路";
            }
            else
            {
                mapFolder = TuanDuiPaiMing.MapName;
            }

            // The text after the first '_' picks the picture: a click on name_3 loads
            // Max_Map/<folder>/tu_3.
            active.sprite = Resources.Load<Sprite>("Max_Map/" + mapFolder + "/tu_" + name.Split('_')[1]);
        }
        else if (eventData.pointerEnter.name.Contains(":"))
        {
            TermListPlane.SetActive(true);
            Null.enabled = true;

            ArrayList cacheArrayList = new ArrayList();
            cacheArrayList.Clear();
            // Entries left from the previous click are destroyed, so only the current point's
            // members are listed.
            for (int j = 0; j < TermListFather.transform.childCount; j++)
            {
                Destroy(TermListFather.transform.GetChild(j).gameObject);
            }
            // MatchGroup rows are '|'-separated. Field 1 is compared with the text after ':' in
            // the clicked name, and fields 0 and 2 are kept. For the row A|5|12 and a click on
            // p:5, the list gets A|12, shown as A and 12公里.
            foreach (string term in TuanDuiPaiMing.MatchGroup)
            {
                if (term.Split('|')[1].Equals(eventData.pointerEnter.name.Split(':')[1]))
                {
                    cacheArrayList.Add(term.Split('|')[0] + "|" + term.Split('|')[2]);
                }
            }
            foreach (string termName in cacheArrayList)
            {
                GameObject listTerm = Instantiate(TermList);
                listTerm.transform.parent = TermListFather.transform;
                listTerm.transform.localScale = new Vector3(1, 1, 1);
                listTerm.transform.Find("LeXingTeam_ChengYuan_Name").GetComponent<Text>().text = termName.Split('|')[0];
                listTerm.transform.Find("LeXingTeam_ChengYuan_Mi").GetComponent<Text>().text = termName.Split('|')[1] + "公里";
            }
        }
    }
}
