/*
 * Builds one chart series from the customer's step rows and sends it to its own object as a Glline
 * message, covering either the week ending today or the current month to date. The customer is
 * Otherid for OtherType 2, else the id field, else the saved id.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 步数图表 cType: 0 最近一周步数，1 最近一周里程，2 当月步数；OtherType 2 显示 Otherid 的成员
/// </summary>
public class Test : MonoBehaviour
{
    public int cType;
    public int OtherType;
    public string id = string.Empty;

    IEnumerator Start()
    {
        string customerId = OtherType == 2 ? PlayerPrefs.GetString("Otherid") : (id != string.Empty ? id : PlayerPrefs.GetString("id"));
        string _cols = string.Format("{0}~{1}~{2}", cols.daily_step_count, cols.daily_step_distance, cols.created_date);
        yield return StartCoroutine(MysqlData.MySqlSelect(GbValue.WSIP, "customer_step", _cols.Replace('~', ','), _cols, "customer_id", "=", customerId));
        ArrayList steps = MysqlData.SelectTable;
        DateTime today = Init.ServiceTime.Date;
        // Example: on the 10th, cType 2 starts on the 1st and gives 10 points, while the other
        // types start six days back and give 7.
        DateTime first = cType == 2 ? today.AddDays(1 - today.Day) : today.AddDays(-6);
        Vector3[] points = new Vector3[(today - first).Days + 1];
        for (int i = 0; i < points.Length; i++)
        {
            DateTime day = first.AddDays(i);
            float value = 0;
            foreach (string item in steps)
            {
                if (DateTime.Parse(item.Split('|')[(int)cols.created_date]).Date == day)
                {
                    value += float.Parse(item.Split('|')[cType == 1 ? (int)cols.daily_step_distance : (int)cols.daily_step_count]);
                }
            }
            // x is the day of the month, and y is that day's summed steps or, for cType 1,
            // distance; a day without rows gets 0.
            points[i] = new Vector3(day.Day, value, 0);
        }
        SendMessage("Glline", new object[] { name + "_" + cType, points, null, 2f });
    }

    private enum cols : int
    {
        daily_step_count = 0, daily_step_distance = 1, created_date = 2
    }
}
