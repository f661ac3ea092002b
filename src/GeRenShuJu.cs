/*
 * Fetches one customer row by id through MysqlData and writes its name, height, weight, age and
 * short description into five Text labels. For type 0 it also saves the row's group id. BingData
 * only starts the coroutine, so the labels change once the download finishes in a later frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 个人基本信息 绑定：type 0 登入的个人，1 其他成员
/// </summary>
public class GeRenShuJu : MonoBehaviour
{
    public Text UserName;
    public Text height;
    public Text weight;
    public Text age;
    public Text short_desc;

    public void BingData(string id, int type)
    {
        StartCoroutine(StartBingData(id, type));
    }

    IEnumerator StartBingData(string id, int type)
    {
        // Formatting enum values gives their names, so the column list is
        // name~height~weight~age~short_desc~group_id. Each returned row is one string split on
        // bars, and the enum gives each column's index.
        string _cols = string.Format("{0}~{1}~{2}~{3}~{4}~{5}", cols.name, cols.height, cols.weight, cols.age, cols.short_desc, cols.group_id);
        yield return StartCoroutine(MysqlData.MySqlSelect(GbValue.WSIP, "customer", _cols.Replace('~', ','), _cols, "id", "=", id));
        ArrayList geren = MysqlData.SelectTable;
        // If no row comes back, the labels and the saved group id are left as they were.
        if (geren.Count > 0)
        {
            UserName.text = geren[0].ToString().Split('|')[(int)cols.name];
            height.text = geren[0].ToString().Split('|')[(int)cols.height];
            weight.text = geren[0].ToString().Split('|')[(int)cols.weight];
            age.text = geren[0].ToString().Split('|')[(int)cols.age];
            short_desc.text = geren[0].ToString().Split('|')[(int)cols.short_desc];
            if (type == 0)
            {
                PlayerPrefs.SetString("group_id", geren[0].ToString().Split('|')[(int)cols.group_id]);//保存团队ID
            }
        }
    }

    private enum cols : int
    {
        name = 0, height = 1, weight = 2, age = 3, short_desc = 4, group_id = 5
    }
}
