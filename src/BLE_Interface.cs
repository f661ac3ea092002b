/*
 * Connects the Unity scene to an Android activity over JNI for a device that reports step, energy,
 * distance and time records. Public methods call Java methods of the same name on the current
 * activity, and private single-string methods take the results. A history sync runs in order:
 * returnHistoryStart announces the record count, then returnHistoryTime delivers one record per
 * call into HistoryData with generated timestamps. returnHistoryEnd then adds the records up into
 * daily totals and merges them into the customer_step table through MysqlData. Loading binds a
 * logged-in id to the personal panel and three list components, and shuju, Null and loading show
 * the sync state throughout.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class BLE_Interface : MonoBehaviour
{
    public GameObject Personal;

    public GameObject LieBiao1;
    public GameObject LieBiao2;
    public GameObject LieBiao3;

    /// <summary>
    /// Buffered history records, each "timestamp|seq|steps|kcal|distance|time". returnHistoryStart
    /// rebuilds it and returnHistoryEnd reads it.
    /// </summary>
    System.Collections.ArrayList HistoryData;
    private string HistoryTimeString = string.Empty;
    /// <summary>
    /// "1" while a sync is running or has received data, "0" otherwise; it is static, so all
    /// instances share it.
    /// </summary>
    public static string HistoryNull = "0";

    public Canvas main;
    public Button thisbutton;//测量按钮

    public GameObject LeXing_DengRu;//登入乐心

    public Slider loading;
    public Image Null;

    public Text shuju;//数据同步状态

    public GameObject tools_BG;

    public Toggle startToggle;

    /// <summary>
    /// count is the number of records still expected and spaces AddData's timestamps 5 minutes
    /// apart; _Number counts records received; allcount holds the total announced at the start of
    /// the sync.
    /// </summary>
    int count = 0;
    int _Number = 0; int allcount = 0;

    private string CurrentDataString = string.Empty;
    private string bleNamestring = string.Empty;

    private string dengru = string.Empty;
    private bool firstLoading = true;

    private string DataString = string.Empty;
    private string idstring1 = string.Empty;

    /// <summary>
    /// 连接 蓝牙
    /// </summary>
    public void LinkBle()
    {
        // Every bridge method uses this pattern: get UnityPlayer.currentActivity and call a Java
        // method with no arguments by name. The using blocks release the JNI references, and the
        // call works only in an Android player.
        AndroidJNIHelper.debug = true;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("linkBle");
            }
        }
    }

    /// <summary>
    /// 断开连接
    /// </summary>
    public static void diconnectService()
    {
        // Static, so it can be called without an instance; otherwise it is the same bridge call as
        // LinkBle.
        AndroidJNIHelper.debug = true;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("diconnectService");
            }
        }
    }
    /// <summary>
    /// 同步完成
    /// </summary>
    public void sendHistorySuccess()
    {
        AndroidJNIHelper.debug = true;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                 
                // returnHistoryEnd calls this only after the first synced day is found in the
                // database.
                jo.Call("sendHistorySuccess");
            }
        }
    } 

    /// <summary>
    /// 获取历史数据
    /// </summary>
    public void HistoryTime()
    {
        // Runs as a coroutine so the "no data" message can stay on screen for one second.
        StartCoroutine(VoidHistoryTime());
    }
    /// <summary>
    /// idstring is a scratch string rebuilt while the days are added up; one stays true until the
    /// first record of a sync is buffered.
    /// </summary>
    string idstring = string.Empty;
    bool one = true;
   public IEnumerator VoidHistoryTime()
    {
        AndroidJNIHelper.debug = true;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {

                // HistoryNull is checked right after the Java call; if it is still "0", the
                // counters reset and "暂无数据" shows for one second before the label goes back to
                // "数据同步".
                jo.Call("HistoryTime");
                if (HistoryNull.Equals("0"))
                {
                    idstring = string.Empty;
                    one = true; count = 0; _Number = 0;
                    shuju.text = "暂无数据";
                    yield return new WaitForSeconds(1);
                    shuju.text = "数据同步";
                }

            }
        }

    }

    /// <summary>
    /// 登入 乐心
    /// </summary>
    public void login()
    {
        AndroidJNIHelper.debug = true;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("login");
            }
        }
    }
    /// <summary>
    /// 登入 个人
    /// </summary>
    public void loginPersonal()
    {
        AndroidJNIHelper.debug = true;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("loginPersonal");
            }
        }
    }
    /// <summary>
    /// 登入 绑定数据
    /// </summary>
    private void BingData(string id)
    {
        dengru = "chenggong:" + id;
       
        // Loading does the binding; BingDataGeRenData reuses it with the id an earlier Loading
        // saved in PlayerPrefs.
        StartCoroutine(Loading(id));
    }
    /// <summary>
    /// 登入 个人 绑定数据
    /// </summary>
    private void BingDataGeRenData()
    {
        StartCoroutine(Loading(PlayerPrefs.GetString("id")));
    }
    /// <summary>
    /// Id of the bound account; returnHistoryEnd writes it into new customer_step rows.
    /// </summary>
    private string Cuttentid = string.Empty;
   
    /// <summary>
    /// 登入 处理加载显示
    /// </summary>
    /// <returns></returns>
    IEnumerator Loading(string id)
    {
        Cuttentid = id;
        main.gameObject.SetActive(true);
        main.enabled = true;
        //初始化 2种打开方式 第一次进入 和  作为第二次 切换账号更新 默认显示
        PlayerPrefs.SetString("StartImage", "Yes");
        //触发 关闭遮罩 第一种方式
        Button.ButtonClickedEvent _button = thisbutton.onClick;
        // Persistent listeners 0 to 2 are set to run at runtime before Invoke, so the button's
        // configured handlers fire as if it were clicked; this needs at least three persistent
        // listeners on thisbutton.
        _button.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        _button.SetPersistentListenerState(1, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        _button.SetPersistentListenerState(2, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
        _button.Invoke();


          // The id saved just below is what later SQL in this class reads back from PlayerPrefs
          // "id".
          Personal.GetComponent<GeRenShuJu>().BingData(id,0);//发送 个人基本信息 绑定
        PlayerPrefs.SetString("id", id);//保存ID

        #region 激活脚本 列表


        // All three lists use the Test component and differ only by cType 0, 1 and 2.
        Test LieBiao1Test = LieBiao1.GetComponent<Test>();
        Test LieBiao2Test = LieBiao2.GetComponent<Test>();
        Test LieBiao3Test = LieBiao3.GetComponent<Test>();


        //默认显示
        LieBiao1Test.cType = 0;
        LieBiao1Test.enabled = true;
        // The half-second waits stagger the three lists.
        yield return new WaitForSeconds(0.5F);
        // On the first load, enabling the component lets Unity call its Start. On later loads the
        // component may already be enabled, so Start is restarted by name.
        if (!firstLoading)
        {
            LieBiao1Test.StartCoroutine("Start");
        }

        //第二种方式
        LieBiao2Test.cType = 1;
        LieBiao2Test.enabled = true;
        yield return new WaitForSeconds(0.5F);
        if (!firstLoading)
        {
            LieBiao2Test.StartCoroutine("Start");

        }

        LieBiao3Test.cType = 2;
        LieBiao3Test.enabled = true;
        yield return new WaitForSeconds(0.5F);
        if (!firstLoading)
        {
            LieBiao3Test.StartCoroutine("Start");

        }

        #endregion




        // Registers the panel with Choose and makes startToggle current; firstLoading is cleared
        // only after the whole sequence finishes.
        tools_BG.GetComponent<Choose>().ChooseObject(main);//把 panel 加入 tolls 清单
        tools_BG.GetComponent<Choose>().setCuttentToggle(startToggle);
        firstLoading = false;
    }


    string Connected = "0";
    /// <summary>
    /// 监测是不是连接了蓝牙
    /// </summary>
    /// <param name="str"></param>
    private void isConnected(string str)
    {
        // Only "0" changes the UI: it hides the progress bar and the Null image and brings back
        // the status text. Any other value is only stored.
        Connected = str;
        Debug.Log(Connected);
        if (Connected == "0")
        {
            Null.enabled = false;
            shuju.enabled = true;
            loading.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// 获取蓝牙的名字
    /// </summary>
    /// <param name="str"></param>
    private void bleName(string str)
    {
        bleNamestring = str;
        // Saved under "bleName" in PlayerPrefs.
        PlayerPrefs.SetString("bleName", bleNamestring);
        
        Debug.Log(bleNamestring);
    }
    /// <summary>
    /// 同步为空
    /// </summary>
    /// <param name="str"></param>
    private void returnHistoryNull(string str)
    {
        // Only sets the flag; VoidHistoryTime reads it to decide whether to show the no-data
        // message.
        HistoryNull = "0";
  
    }
    /// <summary>
    /// 同步数据开始
    /// </summary>
    /// <param name="str"></param>
    private void returnHistoryStart(string str)
    {
        // str is the number of records to come, and int.Parse throws if it is not numeric. These
        // resets must run before the first returnHistoryTime. The slider range 0 to N matches the
        // sequence numbers the records carry.
        allcount = 0;
        HistoryNull = "1";
        HistoryData = new ArrayList();
        _Number = 0;
        count = int.Parse(str);
        allcount = count;
        one = true;
        HistoryData.Clear();
        Null.enabled = true;
        shuju.enabled = false;
        loading.gameObject.SetActive(true);
        loading.minValue = 0;
        loading.maxValue = int.Parse(str);
    }

    /// <summary>
    /// 计算 每天的数据
    /// </summary>
    /// <param name="str"></param>
    IEnumerator returnHistoryEnd(string str)
    {
        // Records are added up only if more than 90% of the announced ones arrived, e.g. 9 of 10
        // gives 0.9, which does not pass. This is float division, so with allcount and _Number
        // both 0 the ratio is NaN and nothing in this block runs, including the UI reset at the
        // end.
        if (((float)_Number / allcount) > 0.9f)//判断数据是否为空
        {
            HistoryNull = "1";
            ArrayList newData = new ArrayList();
            newData.Clear();
            idstring = string.Empty;
            int stepCount = 0; int kcal = 0; int distance = 0; int time = 0;
            bool oneDay = true;
            // A day's total closes when the next record's date differs. The last record is
            // compared with the default TwoKTime (year 1), so it closes its own day. For example,
            // records at 23:50, 23:55 and 00:00 the next day give two totals: one with two
            // records' sums and one with a single record.
            for (int i = 0; i < HistoryData.Count; i++)
            {
                ////开始成一循环  是一天为单位
                DateTime OneKTime = DateTime.Parse(HistoryData[i].ToString().Split('|')[0]);
                DateTime TwoKTime = new DateTime();
                
                if (HistoryData.Count == 1)
                {
                    stepCount = int.Parse(HistoryData[i].ToString().Split('|')[2]);
                    kcal = int.Parse(HistoryData[i].ToString().Split('|')[3]);
                    distance = int.Parse(HistoryData[i].ToString().Split('|')[4]);
                    time = int.Parse(HistoryData[i].ToString().Split('|')[5]);
                    // Each day string is "time|steps|kcal|distance|time", so in the database merge
                    // below index 2 is energy and index 3 is distance.
                    idstring = OneKTime.ToString() + "|" + stepCount.ToString() + "|" + kcal.ToString() + "|" + distance.ToString() + "|" + time.ToString();
                    
                    newData.Add(idstring);
                    break;
                }
                else if (i < HistoryData.Count - 1)
                {
                    TwoKTime = DateTime.Parse(HistoryData[i + 1].ToString().Split('|')[0]);
                }
                if (OneKTime.ToShortDateString().Equals(TwoKTime.ToShortDateString()))
                {
                    stepCount +=int.Parse(HistoryData[i].ToString().Split('|')[2]);
                    kcal += int.Parse(HistoryData[i].ToString().Split('|')[3]);
                    distance += int.Parse(HistoryData[i].ToString().Split('|')[4]);
                    time += int.Parse(HistoryData[i].ToString().Split('|')[5]);
                    oneDay = true;
                    idstring = OneKTime.ToString() + "|" + stepCount.ToString() + "|" + kcal.ToString() + "|" + distance.ToString() + "|" + time.ToString();
                }
                else//当天最后一条 加入当天 再开始下一天
                {
                    stepCount += int.Parse(HistoryData[i].ToString().Split('|')[2]);
                    kcal += int.Parse(HistoryData[i].ToString().Split('|')[3]);
                    distance += int.Parse(HistoryData[i].ToString().Split('|')[4]);
                    time += int.Parse(HistoryData[i].ToString().Split('|')[5]);
                    oneDay = false;
                    idstring = OneKTime.ToString() + "|" + stepCount.ToString() + "|" + kcal.ToString() + "|" + distance.ToString() + "|" + time.ToString();
                    newData.Add(idstring);
                    stepCount = 0; kcal = 0; distance = 0; time = 0;
                }


            }

            yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, "id",
              "SELECT id FROM customer_step ORDER BY id DESC"));
            // zj starts from the highest existing id, and each inserted row takes the next value;
            // an empty result starts at 0, so the first insert uses 1.
            ArrayList DESC = MysqlData.SelectTable;

            int zj = DESC.Count > 0 ? int.Parse(DESC[0].ToString().Split('|')[0]) : 0;
            // Backslashes and single quotes are escaped before the id goes into the quoted SQL
            // literal.
            string customerId = PlayerPrefs.GetString("id").Replace("\\", "\\\\").Replace("'", "''");
            for (int i = 0; i < newData.Count; i++)
            {
                string item = newData[i].ToString();

                DateTime thisDateTime = DateTime.Parse(item.Split('|')[0]);
                // Year-Month-Day with no zero padding.
                string DTString = thisDateTime.Year.ToString() + "-" + thisDateTime.Month.ToString() + "-" + thisDateTime.Day.ToString();
                string sql = string.Format("SELECT * FROM customer_step WHERE customer_id='{0}' AND created_date='{1}'", customerId, DTString);
                // The column list and the cols enum share one order, so (int)cols.X picks the
                // matching '|'-separated field of each result row.
                string _cols = string.Format("{0}~{1}~{2}~{3}~{4}", cols.daily_step_count.ToString(), cols.daily_step_distance.ToString(), cols.daily_energy.ToString(), cols.daily_step_time.ToString(), cols.id.ToString());

                IEnumerator selectDay = MysqlData.MySqlExecuteQuery(GbValue.WSIP, _cols, sql);
                yield return StartCoroutine(selectDay);

                ArrayList dayRows = MysqlData.SelectTable;
                // If a row already exists for that day, the device totals are added to the stored
                // ones and written back by row id; otherwise a new row is inserted.
                if (dayRows.Count > 0)//修改
                {
                    int daily_step_count = int.Parse(dayRows[0].ToString().Split('|')[(int)cols.daily_step_count]) + int.Parse(item.Split('|')[1]);
                    int daily_step_distance = int.Parse(dayRows[0].ToString().Split('|')[(int)cols.daily_step_distance]) + int.Parse(item.Split('|')[3]);
                    int daily_energy = int.Parse(dayRows[0].ToString().Split('|')[(int)cols.daily_energy]) + int.Parse(item.Split('|')[2]);
                    int daily_step_time = int.Parse(dayRows[0].ToString().Split('|')[(int)cols.daily_step_time]) + int.Parse(item.Split('|')[4]);
                    string sqlupdate = string.Format("UPDATE customer_step SET `{0}` ={4}, `{1}` ={5}, `{2}` ={6}, `{3}` ={7} WHERE id = {8}", cols.daily_step_count.ToString(), cols.daily_step_distance.ToString(), cols.daily_energy.ToString(), cols.daily_step_time.ToString(), daily_step_count, daily_step_distance, daily_energy, daily_step_time, dayRows[0].ToString().Split('|')[(int)cols.id]);

                    yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, "~", sqlupdate));

                }
                else//新增
                {
                    zj++;
                    // Insert fields, in order: id, customer, steps, distance, energy, time, date,
                    // joined with underscores for MySqlInsert.
                    string values = string.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}", zj, Cuttentid, int.Parse(item.Split('|')[1]), int.Parse(item.Split('|')[3]), int.Parse(item.Split('|')[2]), int.Parse(item.Split('|')[4]), DTString);
                    yield return StartCoroutine(MysqlData.MySqlInsert(GbValue.WSIP, "customer_step", values));

                    idstring+="tiao:"+newData.Count.ToString()+ "@" + DTString+item.ToString() + "*\n";
                }
                yield return StartCoroutine(selectDay);
                dayRows = MysqlData.SelectTable;
                
            }
            // Checks that the first day was stored before reporting success through
            // sendHistorySuccess.
            if (newData.Count > 0)
            {
                string item = newData[0].ToString();
                DateTime thisDateTime = DateTime.Parse(item.Split('|')[0]);
                string DTString = thisDateTime.Year.ToString() + "-" + thisDateTime.Month.ToString() + "-" + thisDateTime.Day.ToString();
                string sql = string.Format("SELECT * FROM customer_step WHERE customer_id='{0}' AND created_date='{1}'", customerId, DTString);
                string _cols = string.Format("{0}~{1}~{2}~{3}~{4}", cols.daily_step_count.ToString(), cols.daily_step_distance.ToString(), cols.daily_energy.ToString(), cols.daily_step_time.ToString(), cols.id.ToString());

                yield return StartCoroutine(MysqlData.MySqlExecuteQuery(GbValue.WSIP, _cols, sql));
                ArrayList dayRows = MysqlData.SelectTable;
                if (dayRows.Count > 0)
                {
                    sendHistorySuccess();

                }
            }


            // Leaves the result on screen for one second, then clears the flag and restores the
            // idle UI.
            yield return new WaitForSeconds(1);
            HistoryNull = "0";
            Null.enabled = false;
            shuju.enabled = true;
            loading.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 同步数据
    /// </summary>
    /// <param name="str"></param>
    private void returnHistoryTime(string str)
    {
        // Each call carries one record whose first field is its sequence number; the slider and
        // percentage follow it, e.g. 30 of 120 shows 25%.
        CurrentDataString+= str;
        HistoryNull = "1";
        _Number++;
        loading.value = int.Parse(str.Split('|')[0]);
        loading.transform.Find("value").GetComponent<Text>().text = ((loading.value / loading.maxValue) * 100).ToString("0")+"%";
        // After the first record, a record is added only if its sequence differs from field 1 of
        // the last buffered record, which drops repeats; the first record of a sync is always
        // added.
        if (HistoryData.Count > 0 && !one)
        {
            if (!HistoryData[HistoryData.Count - 1].ToString().Split('|')[1].Equals(str.Split('|')[0]))
            {
                AddData(str);
            }
        }
        else if (one)
        {
            AddData(str);
            one = false;
        }

    }

    /// <summary>
    /// 添加 不足5分钟 0|0|0|0|0
    /// </summary>
    /// <param name="str"></param>
    private void AddData(string str)
    {
        //读的时候一次读5分钟
        DateTime sDateTime = Init.ServiceTime.AddMinutes(-count * 5);
        // Timestamps count down from Init.ServiceTime in 5-minute steps: with count at 3 the
        // records get -15, -10 and then -5 minutes. A record whose sequence number differs from
        // _Number keeps its time slot but gets all-zero values.
        if (_Number.ToString().Equals(str.Split('|')[0]))
        {
            HistoryData.Add(sDateTime.ToString() + "|" + str);
            count--;

        }
        else
        {
            HistoryData.Add(sDateTime.ToString() + "|0|0|0|0|0");
            count--;
        }
    }

    /// <summary>
    /// Field positions in the '|'-separated customer_step rows; they must match the order of the
    /// column list built in returnHistoryEnd.
    /// </summary>
    private enum cols : int
    {
        daily_step_count = 0, daily_step_distance = 1, daily_energy = 2, daily_step_time = 3, id = 4
    }
    private void returnCurrentData(string str)
    {
            // Replaces whatever returnHistoryTime has appended to CurrentDataString.
            CurrentDataString = str;
            Debug.Log(CurrentDataString);

    }

    private void OnGUI()
    {
    }
}
