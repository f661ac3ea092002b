/*
 * Rebuilds a ranking panel and map markers for one match, whose id is passed to BingData. The
 * coroutine first clears old markers and rows. It then fetches the match dates and name, trying
 * statuses 0–1 and then 2, and shows the date range and a four-digit days-left counter. Next it
 * fetches the groups ordered by step distance. For a running match it lays out ranks two per row,
 * fills the static MatchGroup list and places markers on map points. For a finished match it only
 * lays out ranks. Each query result is read from MysqlData.SelectTable after its yield, so the
 * steps must stay in sequence.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TuanDuiPaiMing : MonoBehaviour {
    /// <summary>
    /// Its children LXT_HD_DateTime and LXT_HD_Day1 to LXT_HD_Day4 receive the date range and the
    /// days-left digits.
    /// </summary>
    public GameObject LeXingTeam_HuoDong;
    /// <summary>
    /// Marker for the viewer's own group, shown only when a MatchGroup entry's group name equals
    /// TuanDuiChengYuanShuJi.GroupName.
    /// </summary>
    public Image xiaoren;
    /// <summary>
    /// Marker for the first other group. Later groups get copies of it named "OtherClone:…", so the
    /// next rebuild finds them by the "Clone" text and destroys them.
    /// </summary>
    public Image xiaoren1;
    public GameObject xiaorens;
    /// <summary>
    /// Overwritten with the match name whenever a match row is found, and left unchanged when none
    /// is.
    /// </summary>
    public static string MapName = string.Empty;
    public GameObject paimingfather;
    /// <summary>
    /// Row prefab holding two rank slots, PaiMing_1 and PaiMing_2, each with a Num text and a
    /// nested Text for the group name.
    /// </summary>
    public GameObject paiming;
    void Start()
    {
        
    }
	/// <summary>
	/// Recreated on every rebuild of a running match. Each entry has the form
	/// "groupName|pointName|average", for example "A|P2|12.34".
	/// </summary>
	public static ArrayList MatchGroup;
    /// <summary>
    /// Runs the rebuild as a coroutine because every query yields until MysqlData finishes.
    /// </summary>
    public void BingData( string id)
    {
        StartCoroutine(StartBingData(id));
    }
    /// <summary>
    /// Quotes a value for SQL text, turning null into ''. Backslashes are doubled before quotes are
    /// escaped, so the backslash added before a quote is not doubled again. For example, it's
    /// becomes 'it\'s' and a\b becomes 'a\\b'.
    /// </summary>
    private static string SqlValue(string value)
    {
        if (value == null)
        {
            return "''";
        }
        return "'" + value.Replace("\\", "\\\\").Replace("'", "\\'") + "'";
    }
    private IEnumerator StartBingData(string id)
    {
        ArrayList GameObjects = new ArrayList();
        GameObjects.Clear();
        // Only children whose names contain "Clone" are collected, which covers the "OtherClone:"
        // copies. The xiaoren and xiaoren1 markers are renamed "My:" and "Other:" and stay.
        for (int i = 0; i < xiaorens.transform.childCount; i++)
        {
            if (xiaorens.transform.GetChild(i).name.Contains("Clone"))
            {
                GameObjects.Add(xiaorens.transform.GetChild(i).gameObject);
            }
        }
        foreach (GameObject item in GameObjects)
        {
            DestroyObject(item);
        }
        // Indexing by i works because Destroy is deferred to the end of the frame, so childCount
        // does not shrink during the loop.
        for (int i = 0; i < paimingfather.transform.childCount; i++)
        {
            DestroyObject(paimingfather.transform.GetChild(i).gameObject);
        }
        // Both markers start hidden, so only markers matched in this run become visible.
        xiaoren.enabled = false;
        xiaoren1.enabled = false;
        //排名关联比赛赛事表查询对应的赛事信息
        string sql1 = string.Format("select m.*,ifnull(t.person_count,0) as person_count from `match` as m left join (select sum(g.person_count) as person_count,match_id from groupmatch as gm inner join `group` as g on g.id = gm.group_id group by gm.match_id) as t  on t.match_id = m.id where m.match_status>=0 and m.match_status<=1 and m.id=" + SqlValue(id));
        // The names are joined with '~' in enum order. Rows are later split on '|' and indexed by
        // the same enum ordinals, so the two orders must agree.
        string _cols1 = string.Format(
                                    "{0}~{1}~{2}",
                                    matchCols.start_date.ToString(),
                                    matchCols.end_date.ToString(),
                                    matchCols.name.ToString()
                                    );
        yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, _cols1, sql1));
        ArrayList PaiMing1 = MysqlData.SelectTable;
        // Only the first row is read, since the query filters on a single match id.
        if (PaiMing1.Count > 0)
        {
            MapName = PaiMing1[0].ToString().Split('|')[(int)matchCols.name];
            DateTime enddate = DateTime.Parse(PaiMing1[0].ToString().Split('|')[(int)matchCols.end_date]);
            // Formats as year.month.day without zero padding. For example, month 3 and day 7 give
            // "….3.7".
            string _enddate = enddate.Year.ToString() + "." + enddate.Month.ToString() + "." + enddate.Day.ToString();

            DateTime startdate = DateTime.Parse(PaiMing1[0].ToString().Split('|')[(int)matchCols.start_date]);
            string _startdate = startdate.Year.ToString() + "." + startdate.Month.ToString() + "." + startdate.Day.ToString();
            LeXingTeam_HuoDong.transform.Find("LXT_HD_DateTime").GetComponent<Text>().text = _startdate + "-" + _enddate;
            // TimeSpan.Days truncates, so 2.5 days left gives 2, and JLDay becomes 3 because the
            // end day itself counts.
            TimeSpan end = enddate - Init.ServiceTime;
            int JLDay = end.Days + 1;
            // Digits fill from the right: i = 0 writes the units digit into LXT_HD_Day4. For JLDay
            // 37, Day4 shows 7, Day3 shows 3, and Day2 and Day1 load "Number/0". Only the last
            // four digits of a longer number are shown.
            for (int i = 0; i < 4; i++)
            {
                if (JLDay.ToString().Length > i)
                {
                    LeXingTeam_HuoDong.transform.Find("LXT_HD_Day" + (4 - i).ToString()).GetComponent<Image>().sprite = Resources.Load<Sprite>
                    ("Number/" + JLDay.ToString().ToCharArray()[JLDay.ToString().Length - i - 1].ToString());
                }
                else
                {
                    LeXingTeam_HuoDong.transform.Find("LXT_HD_Day" + (4 - i).ToString()).GetComponent<Image>().sprite = Resources.Load<Sprite>("Number/0");
                }
            }
        }
        else
        {
            // Fallback for a match with status 2. It reads the same three fields.
            string sql1else = string.Format("select m.*,ifnull(t.person_count,0) as person_count from `match` as m left join (select sum(g.person_count) as person_count,match_id from groupmatch as gm inner join `group` as g on g.id = gm.group_id group by gm.match_id) as t  on t.match_id = m.id where m.match_status=2 and m.id=" + SqlValue(id));
            string _cols1else = string.Format(
                                        "{0}~{1}~{2}",
                                        matchCols.start_date.ToString(),
                                        matchCols.end_date.ToString(),
                                        matchCols.name.ToString()
                                        );
            yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, _cols1else, sql1else));
            ArrayList PaiMing1else = MysqlData.SelectTable;
            if (PaiMing1else.Count > 0)
            {
                MapName = PaiMing1else[0].ToString().Split('|')[(int)matchCols.name];
                DateTime startdate = DateTime.Parse(PaiMing1else[0].ToString().Split('|')[(int)matchCols.start_date]);
                DateTime enddate = DateTime.Parse(PaiMing1else[0].ToString().Split('|')[(int)matchCols.end_date]);
                string _startdate = startdate.Year.ToString() + "." + startdate.Month.ToString() + "." + startdate.Day.ToString();
                string _enddate = enddate.Year.ToString() + "." + enddate.Month.ToString() + "." + enddate.Day.ToString();
                LeXingTeam_HuoDong.transform.Find("LXT_HD_DateTime").GetComponent<Text>().text = _startdate + "-" + _enddate;
            }
            // Runs whether or not the status-2 row was found, so the counter always shows zeros
            // here.
            for (int i = 0; i < 4; i++)
            {
                LeXingTeam_HuoDong.transform.Find("LXT_HD_Day" + (4 - i).ToString()).GetComponent<Image>().sprite = Resources.Load<Sprite>
                    ("Number/0");
            }
        }
        //排名关联groupmatch，match，group，map这4张表查询对应的赛事信息
        string sql2 =string.Format("select mp.id,gm.group_step_distance,gm.group_id,g.`name` as group_name from groupmatch as gm INNER JOIN `match` as m ON gm.match_id=m.id INNER JOIN `group` as g ON g.id=gm.group_id INNER JOIN `map` as mp ON m.map_id=mp.id where m.match_status=1 and m.id="+SqlValue(id)+" order by gm.group_step_distance desc");
		string _cols3 = string.Format(
                                    "{0}~{1}~{2}~{3}",
                                    rankingCols.id.ToString(),
                                    rankingCols.group_step_distance.ToString(),
                                    rankingCols.group_id.ToString(),
                                    rankingCols.group_name.ToString()
                                    );
		yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, _cols3, sql2));
        ArrayList Match = MysqlData.SelectTable;
        if (Match.Count > 0)
        {
            GameObject saiShi = null;
            // Two ranks share one row. Even i creates a new row, fills PaiMing_1 and blanks
            // PaiMing_2; the following odd i fills PaiMing_2 of that row. saiShi is always set
            // before use because i = 0 takes the creating branch. Five groups give rows (1,2),
            // (3,4) and (5, blank).
            for (int i = 0; i < Match.Count; i++)
            {
                if ((i + 1) % 2 == 0)
                {
                    saiShi.transform.Find("PaiMing_2").Find("Num").GetComponent<Text>().text = (i + 1).ToString();
                    saiShi.transform.Find("PaiMing_2").Find("Num").Find("Text").GetComponent<Text>().text = Match[i].ToString().Split('|')[(int)rankingCols.group_name];
                }
                else
                {
                    saiShi = Instantiate(paiming);
                    saiShi.transform.parent = transform;
                    saiShi.transform.localScale = new Vector3(1, 1, 1);
                    saiShi.transform.Find("PaiMing_1").Find("Num").GetComponent<Text>().text = (i + 1).ToString();
                    saiShi.transform.Find("PaiMing_1").Find("Num").Find("Text").GetComponent<Text>().text = Match[i].ToString().Split('|')[(int)rankingCols.group_name];
                    saiShi.transform.Find("PaiMing_2").Find("Num").GetComponent<Text>().text = string.Empty;
                    saiShi.transform.Find("PaiMing_2").Find("Num").Find("Text").GetComponent<Text>().text = string.Empty;

                }
            }
			// Built only in the running-match branch. In the finished branch it keeps whatever it
			// held before.
			MatchGroup = new ArrayList();

			MatchGroup.Clear();
            //query groups latest point
			string sql3 = string.Format("select * from map_points where map_id=" + SqlValue(Match[0].ToString().Split('|')[(int)rankingCols.id]) + " order by distance desc");
			string _cols4 = string.Format(
										"{0}~{1}",
										pointCols.point_name.ToString(),
										pointCols.distance.ToString()
										);
			yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, _cols4, sql3));
			ArrayList points = MysqlData.SelectTable;
			// For each group, consecutive point pairs (point, point1) are scanned for one where
			// point ≥ distance ≥ point1. A distance above the first point or below the last one
			// matches no pair and adds no entry.
			for (int i = 0; i < Match.Count; i++)
            {
				int distance = int.Parse(Match[i].ToString().Split('|')[(int)rankingCols.group_step_distance]);
				for (int j = 0; j < points.Count; j++)
				{ 
					int point = int.Parse(points[j].ToString().Split('|')[(int)pointCols.distance]);
					int point1 = 0;
					// The last point has no successor, so the scan stops there.
					if (j < points.Count - 1)
					{
						point1 = int.Parse(points[j + 1].ToString().Split('|')[(int)pointCols.distance]);
					}
					else
					{
						break;
					}
					// Example: with points 5000, 3000 and 1000 and a distance of 3800, the pair
					// (5000, 3000) matches. Then _point is 1200 and _point1 is 800.
					if (distance <= point && distance >= point1)
					{
						int _point = Math.Abs(distance - point);
						int _point1 = Math.Abs(distance - point1);

                        // Averages daily_step_count over the customer_step rows whose id belongs
                        // to a customer in this group. This query runs once for each placed group.
                        string sql11 = string.Format("SELECT AVG(daily_step_count) AS OrderAverage FROM customer_step WHERE id in (SELECT id FROM customer WHERE group_id=" + SqlValue(Match[i].ToString().Split('|')[(int)rankingCols.group_id]) + ")");
                        string _cols11 = string.Format(
                                                    "{0}",
                                                    "OrderAverage"
                                                    );
                        yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, _cols11, sql11));
                        ArrayList OrderAverage = MysqlData.SelectTable;
                        string meter = string.Empty;
                        // When no row comes back, meter stays empty.
                        if (OrderAverage.Count > 0)
                        { 
                                meter=OrderAverage[0].ToString().Split('|')[0];
                        }
                        // Picks the nearer of the two points; a tie goes to the upper point. In
                        // the example, 800 < 1200, so points[j + 1] (3000) is chosen. The average
                        // is divided by 1000 and written with two decimals, so 12340 becomes
                        // "12.34".
                        if (Math.Min(_point, _point1) == _point)
						{
							MatchGroup.Add(Match[i].ToString().Split('|')[(int)rankingCols.group_name] + "|" + points[j].ToString().Split('|')[(int)pointCols.point_name] + "|" + ((decimal.Parse(meter) / 1000m)).ToString("#0.00"));
						}
						else
						{
							MatchGroup.Add(Match[i].ToString().Split('|')[(int)rankingCols.group_name] + "|" + points[j + 1].ToString().Split('|')[(int)pointCols.point_name] + "|" + ((decimal.Parse(meter) / 1000m)).ToString("#0.00"));
						}
						// Stops at the first matching pair, so each group adds at most one entry.
						break;
					}

				}
			}
			string name = string.Empty;
			// Each entry's marker is moved onto the "Image" child of the object named "name_"
			// followed by the point name.
			for (int j = 0; j < MatchGroup.Count; j++)
			{
				name = MatchGroup[j].ToString().Split('|')[0];
				if (TuanDuiChengYuanShuJi.GroupName.Equals(name))
				{
					xiaoren.enabled = true;
					xiaoren.name = "My:"+MatchGroup[j].ToString().Split('|')[1];
					xiaoren.transform.position = GameObject.Find("name_" + MatchGroup[j].ToString().Split('|')[1]).transform.Find("Image").transform.position;
				}
                else if (!xiaoren1.enabled)//第一个其他团队用 xiaoren1，其余复制
                {
                    xiaoren1.enabled = true;
                    xiaoren1.name ="Other:"+ MatchGroup[j].ToString().Split('|')[1];
                    xiaoren1.transform.position = GameObject.Find("name_" + MatchGroup[j].ToString().Split('|')[1]).transform.Find("Image").transform.position;
                }
                else
                {
                    // Copies keep xiaoren1's parent and scale, and get an "OtherClone:" name so
                    // the clearing step at the start removes them.
                    Image newXiaoren = Instantiate(xiaoren1);
                    newXiaoren.transform.parent = xiaoren1.transform.parent;
					newXiaoren.transform.localScale = xiaoren1.transform.localScale;
                    newXiaoren.enabled = true;
                    newXiaoren.name ="OtherClone:"+ MatchGroup[j].ToString().Split('|')[1];
                    newXiaoren.transform.position = GameObject.Find("name_" + MatchGroup[j].ToString().Split('|')[1]).transform.Find("Image").transform.position;
                }
				
			}
		}
        else
        {
            // Same group query for a finished match (status 2). Here only the rank rows are built,
            // with no markers or MatchGroup entries.
            string sql3 = string.Format("select mp.id,gm.group_step_distance,gm.group_id,g.`name` as group_name from groupmatch as gm INNER JOIN `match` as m ON gm.match_id=m.id INNER JOIN `group` as g ON g.id=gm.group_id INNER JOIN `map` as mp ON m.map_id=mp.id where m.match_status=2 and m.id=" + SqlValue(id) + " order by gm.group_step_distance desc");
            string _cols4 = string.Format(
                                        "{0}~{1}~{2}~{3}",
                                        rankingCols.id.ToString(),
                                        rankingCols.group_step_distance.ToString(),
                                        rankingCols.group_id.ToString(),
                                        rankingCols.group_name.ToString()
                                        );
            yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, _cols4, sql3));
            ArrayList Match1 = MysqlData.SelectTable;
            if (Match1.Count>0)
            {
                GameObject saiShi = null;
                for (int i = 0; i < Match1.Count; i++)
                {
                    if ((i + 1) % 2 == 0)
                    {
                        saiShi.transform.Find("PaiMing_2").Find("Num").GetComponent<Text>().text = (i + 1).ToString();
                        saiShi.transform.Find("PaiMing_2").Find("Num").Find("Text").GetComponent<Text>().text = Match1[i].ToString().Split('|')[(int)rankingCols.group_name];
                    }
                    else
                    {
                        saiShi = Instantiate(paiming);
                        saiShi.transform.parent = transform;
                        saiShi.transform.localScale = new Vector3(1, 1, 1);
                        saiShi.transform.Find("PaiMing_1").Find("Num").GetComponent<Text>().text = (i + 1).ToString();
                        saiShi.transform.Find("PaiMing_1").Find("Num").Find("Text").GetComponent<Text>().text = Match1[i].ToString().Split('|')[(int)rankingCols.group_name];
                        saiShi.transform.Find("PaiMing_2").Find("Num").GetComponent<Text>().text = string.Empty;
                        saiShi.transform.Find("PaiMing_2").Find("Num").Find("Text").GetComponent<Text>().text = string.Empty;

                    }
                }
            }
            else
            {
                // With no groups at all, one placeholder row shows fixed text in the first slot,
                // sets both slot images to white and hides both markers.
                GameObject saiShi = Instantiate(paiming);
                saiShi.transform.parent = transform;
                saiShi.transform.localScale = new Vector3(1, 1, 1);
                saiShi.transform.Find("PaiMing_1").Find("Num").GetComponent<Text>().text = "暂无排名";
                saiShi.transform.Find("PaiMing_1").Find("Image").GetComponent<Image>().color = Color.white;
                saiShi.transform.Find("PaiMing_1").Find("Num").Find("Text").GetComponent<Text>().text = string.Empty;
                saiShi.transform.Find("PaiMing_2").Find("Num").GetComponent<Text>().text = string.Empty;
                saiShi.transform.Find("PaiMing_2").Find("Image").GetComponent<Image>().color = Color.white;
                saiShi.transform.Find("PaiMing_2").Find("Num").Find("Text").GetComponent<Text>().text = string.Empty;


                xiaoren.enabled = false;
                xiaoren1.enabled = false;
            }
        }
        StopCoroutine(StartBingData(id));
    }
    enum cols
    {
        name
    }
    /// <summary>
    /// The ordinals index the '|'-split fields of the match query, in the same order as _cols1.
    /// </summary>
    enum matchCols
    {
        start_date,end_date,name
    }
    /// <summary>
    /// The order must match the '~' list used for the group queries.
    /// </summary>
    enum rankingCols
    {
        id,group_step_distance,group_id,group_name
    }
    /// <summary>
    /// The order must match the '~' list used for the map point query.
    /// </summary>
    enum pointCols
    {
        point_name,distance
    }
}
