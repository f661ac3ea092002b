/*
 * Lists the matches of the current player's group. The customer id stored in PlayerPrefs under
 * "id" drives a single query. Each result row becomes a list item under this object, and each
 * named match also gets a map thumbnail under MapFather. The MainMove component on MapFather's
 * parent is disabled while the children are rebuilt, then re-enabled and reset with SetFenYe(0).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TuanDuiSaiShiShuJi : MonoBehaviour {

    /// <summary>
    /// List entry prefab, which needs a LeXingTeam_TuanDuiSaiShi_Name child with a Text component.
    /// </summary>
    public GameObject Item;
    /// <summary>
    /// Thumbnail prefab with an Image component and a BDiTu child.
    /// </summary>
    public GameObject Map;
    public GameObject MapFather;


    // Use this for initialization
    void Start () {
        
    }
    /// <summary>
    /// Starts the rebuild coroutine; each call queries again and replaces all items.
    /// </summary>
    public void BingData()
    {
        StartCoroutine(StartBingData());
    }
    /// <summary>
    /// Same quoting as in TuanDuiPaiMing: null becomes '', and backslashes are escaped before
    /// single quotes.
    /// </summary>
    private static string SqlValue(string value)
    {
        if (value == null)
        {
            return "''";
        }
        return "'" + value.Replace("\\", "\\\\").Replace("'", "\\'") + "'";
    }
    private IEnumerator StartBingData()
    {
        // Left joins keep the customer row even without a group or match. In that case name comes
        // back empty, which the loop below handles.
        string sql = string.Format("SELECT m.`name`,m.map_id,m.id,m.match_status FROM customer as cs left join `group` as gr on cs.group_id=gr.id  left join groupmatch as gm on cs.group_id=gm.group_id left join `match` as m on gm.match_id=m.id where cs.id="+ SqlValue(PlayerPrefs.GetString("id")));
        string _cols = string.Format(
                                    "{0}~{1}~{2}~{3}",
                                    cols.name.ToString(),
                                    cols.map_id.ToString(),
                                    cols.id.ToString(),
                                    cols.match_status.ToString()
                                    );
        // Waits half a second before querying.
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, _cols, sql));
        ArrayList TuanDuiSaiShi = MysqlData.SelectTable;
        if (transform.childCount != 0)
        {
            // Indexing by i works because Destroy is deferred, so childCount stays fixed during
            // the loop.
            for (int i = 0; i < transform.childCount; i++)
            {
                DestroyObject(transform.GetChild(i).gameObject);
            }
        }
        if (MapFather.transform.childCount != 0)
        {
            for (int i = 0; i < MapFather.transform.childCount; i++)
            {
                DestroyObject(MapFather.transform.GetChild(i).gameObject);
            }
        }
        MapFather.transform.parent.GetComponent<MainMove>().enabled = false;
        if (TuanDuiSaiShi.Count>0)
        {
            for (int i = 0; i < TuanDuiSaiShi.Count; i++)
            {
                string name = TuanDuiSaiShi[i].ToString().Split('|')[(int)cols.name];
                // An empty match name gets the placeholder item with no map.
                if (name == string.Empty)
                {
                    GameObject saiShi = Instantiate(Item);
                    saiShi.transform.parent = transform;
                    saiShi.transform.localScale = new Vector3(1, 1, 1);
                    saiShi.transform.Find("LeXingTeam_TuanDuiSaiShi_Name").GetComponent<Text>().text = "暂无参加任何赛事";
                    saiShi.transform.Find("LeXingTeam_TuanDuiSaiShi_Name").GetComponent<Text>().name = string.Empty;
                }
                else
                {
                    GameObject saiShi = Instantiate(Item);
                    saiShi.transform.parent = transform;
                    saiShi.transform.localScale = new Vector3(1, 1, 1);
                    string match_status = TuanDuiSaiShi[i].ToString().Split('|')[(int)cols.match_status];
                    // A match_status of exactly "1" gets a suffix appended to the displayed name.
                    saiShi.transform.Find("LeXingTeam_TuanDuiSaiShi_Name").GetComponent<Text>().text =match_status=="1"? name+"(当前)":name;
                    // Renames the Text's GameObject. The BDiTu child of the thumbnail gets the
                    // same "DiTu_" plus id name, which pairs each list entry with its map.
                    saiShi.transform.Find("LeXingTeam_TuanDuiSaiShi_Name").GetComponent<Text>().name = "DiTu_" + TuanDuiSaiShi[i].ToString().Split('|')[(int)cols.id];
                    
                    GameObject MapItem = Instantiate(Map);
                    MapItem.transform.parent = MapFather.transform;
                    MapItem.transform.localScale = new Vector3(1, 1, 1);
                    MapItem.name = "Map_" + TuanDuiSaiShi[i].ToString().Split('|')[(int)cols.id];
                    // Loads "Min_Map/Map_" plus the match id from Resources.
                    MapItem.GetComponent<Image>().sprite = Resources.Load<Sprite>("Min_Map/Map_" + TuanDuiSaiShi[i].ToString().Split('|')[(int)cols.id]);
                    MapItem.GetComponent<Image>().transform.Find("BDiTu").name= "DiTu_" + TuanDuiSaiShi[i].ToString().Split('|')[(int)cols.id];
                }
            }
        }
        else
        {
            GameObject saiShi = Instantiate(Item);
            saiShi.transform.parent = transform;
            saiShi.transform.localScale = new Vector3(1, 1, 1);
           
            saiShi.transform.Find("LeXingTeam_TuanDuiSaiShi_Name").GetComponent<Text>().text = "暂无参加任何赛事";
            saiShi.transform.Find("LeXingTeam_TuanDuiSaiShi_Name").GetComponent<Text>().name = string.Empty;
        }
        MapFather.transform.parent.GetComponent<MainMove>().enabled = true;
        // After this wait, the children destroyed above have been removed, since Destroy takes
        // effect at the end of the frame.
        yield return new WaitForSeconds(0.1f);
        MapFather.transform.parent.GetComponent<MainMove>().SetFenYe(0);
        StopCoroutine(StartBingData());
    }
    /// <summary>
    /// The ordinals index the '|'-split fields and must follow the order of the _cols list.
    /// </summary>
    enum cols
    {
        name, map_id, id, match_status

    }
}
