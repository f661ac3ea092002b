/*
 * Loads and saves the logged-in customer's profile in the customer table, using the id stored in
 * PlayerPrefs. BingData fills the Text fields and UpdateData writes height, weight and short
 * description; both run as coroutines that wait on MysqlData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PersonaBianJi : MonoBehaviour {

    public Text name;
    public Text height;
    public Text weight;
    public Text age;
    public Text short_desc;


    void Start()
    {


    }

    public void BingData()
    {
        StartCoroutine(StartBingData());
    }

    public void UpdateData(string height,string weight,string short_desc)
    {
        StartCoroutine(UpdateBingData(height, weight, short_desc));
    }

    IEnumerator StartBingData()
    {
        // Column names come from the cols enum, so each '|'-separated result field is read at that
        // same enum index; age is fetched but not shown.
        string _cols = string.Format("{0}~{1}~{2}~{3}~{4}", cols.name, cols.height, cols.weight, cols.age, cols.short_desc);
        yield return StartCoroutine(MysqlData.MySqlSelect(GbValue.WSIP, "customer", _cols.Replace('~', ','), _cols, "id", "=", PlayerPrefs.GetString("id")));
        ArrayList bianji = MysqlData.SelectTable;
        if (bianji.Count > 0)
        {
            name.text = bianji[0].ToString().Split('|')[(int)cols.name];
            height.text = bianji[0].ToString().Split('|')[(int)cols.height];
            weight.text = bianji[0].ToString().Split('|')[(int)cols.weight];
            short_desc.text = bianji[0].ToString().Split('|')[(int)cols.short_desc];
        }
        StopCoroutine(StartBingData());
    }

    IEnumerator UpdateBingData(string height, string weight, string short_desc)
    {
        string sql = string.Format("UPDATE customer set height='{0}',weight='{1}',short_desc='{2}' where id='{3}'",EscapeSql(height),EscapeSql(weight),EscapeSql(short_desc),EscapeSql(PlayerPrefs.GetString("id")));
        string _cols = string.Format("{0}~{1}~{2}", cols.height, cols.weight, cols.short_desc);
        yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, _cols, sql));

        StopCoroutine(StartBingData());
    }

    /// <summary>
    /// Doubles backslashes and single quotes so values stay inside the quoted SQL literals; null is
    /// returned unchanged, and string.Format turns it into empty text.
    /// </summary>
    private static string EscapeSql(string value)
    {
        if (value == null)
        {
            return value;
        }
        return value.Replace("\\", "\\\\").Replace("'", "''");
    }

    private enum cols : int
    {
        name = 0, height = 1, weight = 2, age = 3, short_desc = 4
    }
}
