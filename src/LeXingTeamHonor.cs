/*
 * Fills this object with one row per finished match of the player's group, showing the match name
 * and the group's ranking, best first, at most 25 rows. BingData starts a coroutine that sends SQL
 * through MysqlData.MySqlExecuteQuery and waits for it. It then reads the shared
 * MysqlData.SelectTable, destroys the old rows and instantiates one Item copy per result.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;
using System;
//团队排名信息
public class LeXingTeamHonor : MonoBehaviour
{
    public GameObject Item;
    /// <summary>
    /// The enum order must match the column order in _cols, because each value serves both as the
    /// result key and as the index into the '|'-split row string.
    /// </summary>
    enum cols
    {
        name,
        ranking
    }
    void Start()
    {

    }
    public void BingData()
    {
        StartCoroutine(StartBingData());
    }


    IEnumerator StartBingData()
    {
        // Backslashes and single quotes are doubled so the stored id can sit inside the quoted SQL
        // literal.
        string groupId = PlayerPrefs.GetString("group_id").Replace("\\", "\\\\").Replace("'", "''");
        string sql = string.Format("select gm.match_id,gm.ranking,m.name from groupmatch as gm inner join `match` as m on gm.match_id=m.id inner join `group` as g on g.id = gm.group_id WHERE m.match_status=2 and gm.group_id='" + groupId + "' order by gm.ranking ASC limit 0,25");
        string _cols = string.Format("{0}~{1}", cols.name.ToString(), cols.ranking.ToString());        
        yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, _cols, sql));
        // SelectTable is read only after the query coroutine has finished, because the query
        // replaces it.
        ArrayList _TeamHonor = MysqlData.SelectTable;
        if (transform.childCount != 0)
        {
            for (int j = 0; j < transform.childCount; j++)
            {
                DestroyObject(transform.GetChild(j).gameObject);
            }
        }
        for (int i = 0; i < _TeamHonor.Count; i++)
        {
            GameObject saiShi = Instantiate(Item);
            saiShi.transform.parent = this.transform;
            saiShi.transform.localScale = new Vector3(1, 1, 1);
            saiShi.transform.Find("liuyi").GetComponent<Text>().text = _TeamHonor[i].ToString().Split('|')[(int)cols.name];
            // A row "Final|3|" gives name "Final" at index 0 and ranking "3" at index 1, shown as
            // 第3名.
            saiShi.transform.Find("mingci").GetComponent<Text>().text = "第" + _TeamHonor[i].ToString().Split('|')[(int)cols.ranking] + "名";
        }
        StopCoroutine(StartBingData());
    }
}
