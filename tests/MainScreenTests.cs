/*
 * Drives the scene through SceneTest's Run, which takes command lines such as "call Object Method
 * args", "set", "tap", "mouse", "pref" and "show" and returns the text of the last "show" or
 * "pref". The tests then check that text, the values Db reads back and the lines in Db.Logs. Calls
 * on BLE_Interface play the band's messages, and BingData with a customer id logs that customer in
 * first. Tests that depend on the day set Init.ServiceTime before anything runs, and the step
 * totals they expect add to rows already stored for customer 1.
 */
using System;
using UnityEngine;
using Xunit;

public class MainScreenTests : SceneTest
{
    [Fact]
    public void LoginOpensTheMainScreen()
    {
        // BingData 1 acts as a successful login of customer 1. The login screen goes inactive, the
        // main screen opens on its home toggle, and the id is saved as a pref that the later
        // reload reads.
        Run("call BLE_Interface BingData 1");
        string shown = Run("show Main");
        Assert.Contains("ZhuYe: Canvas", shown);
        Assert.Contains("ZheZhao [inactive]", shown);
        Assert.Contains("Name: Text \"张三\"", shown);
        Assert.Contains("Toggle_ZhuYe: Toggle on", shown);
        // The trailing newline makes the match fail if the Tools canvas line carries anything
        // after its type, such as (off).
        Assert.Contains("Tools: Canvas\n", shown);
        Assert.Contains("Login [inactive]", Run("show Login"));
        Assert.Equal("id = 1", Run("pref id"));
        Assert.StartsWith("line\n  LieBiao3_2: Line (1,", Run("show line"));

        // with the saved id, the profile and the three charts load again
        Db.Logs.Clear();
        Run("call BLE_Interface BingDataGeRenData");
        // Clearing the log just before keeps the login's own queries out of this count, so exactly
        // four means each load ran once.
        Assert.Equal(4, Db.Logs.FindAll(l => l.Contains("查询 POST请求成功")).Count);
        Assert.Contains("LieBiao3_2", Run("show line"));
    }

    [Fact]
    public void BandCallsAreLoggedAndItsMessagesShow()
    {
        // Each band command is passed on as a currentActivity call and logged with a [band]
        // prefix. LinkBle arrives there as linkBle.
        Run("call BLE_Interface LinkBle", "call BLE_Interface diconnectService", "call BLE_Interface login",
            "call BLE_Interface loginPersonal", "call BLE_Interface sendHistorySuccess");
        foreach (string call in new[] { "linkBle", "diconnectService", "login", "loginPersonal", "sendHistorySuccess" })
        {
            Assert.Contains("[band] currentActivity." + call + "()", Db.Logs);
        }
        // returnHistoryStart announces 2 records, yet none follow before isConnected 0. The
        // assertions below expect loading hidden and the sync label back at rest. bleName is saved
        // as a pref, and the value of returnCurrentData is written to the log as it is.
        Run("call BLE_Interface returnHistoryStart 2", "call BLE_Interface isConnected 0", "call BLE_Interface bleName LS-405", "call BLE_Interface returnCurrentData 4321");
        Assert.Contains("loading [inactive]", Run("show ZhuYe"));
        Assert.Contains("shuju: Text \"数据同步\"\n  Null: Image - (off)", Run("show ZhuYe"));
        Assert.Equal("bleName = LS-405", Run("pref bleName"));
        Assert.Contains("4321", Db.Logs);
    }

    [Fact]
    public void SyncUploadsOneTotalPerCalendarDay()
    {
        // The service clock is 00:07 tomorrow, so the day boundary falls inside the synced
        // history. The first two records add to today's row and the third starts a new row for
        // tomorrow.
        Init.ServiceTime = DateTime.Today.AddDays(1).AddMinutes(7);
        Run("call BLE_Interface BingData 1", "call BLE_Interface returnHistoryStart 3",
            "call BLE_Interface returnHistoryTime 1|100|5|80|3", "call BLE_Interface returnHistoryTime 2|200|6|90|4");
        // Two of the three announced records have arrived: 2/3 = 66.7%, shown rounded as 67%.
        Assert.Contains("value: Text \"67%\"", Run("show loading"));
        Run("call BLE_Interface returnHistoryTime 3|50|2|30|1", "call BLE_Interface returnHistoryEnd end");

        // today's row held 3000 steps, 2100 distance, 110 energy, 30 time; tomorrow had none
        Assert.Equal("3300|2270|121|37", Db.Execute("SELECT CONCAT_WS('|', daily_step_count, daily_step_distance, daily_energy, daily_step_time) FROM customer_step WHERE created_date = CURDATE()"));
        // The third record alone makes the new row, with id 8 for customer 1: 50 steps, 30
        // distance, 2 energy and 1 time.
        Assert.Equal("8|1|50|30|2|1", Db.Execute("SELECT CONCAT_WS('|', id, customer_id, daily_step_count, daily_step_distance, daily_energy, daily_step_time) FROM customer_step WHERE created_date = CURDATE() + INTERVAL 1 DAY"));
        Assert.Contains("[band] currentActivity.sendHistorySuccess()", Db.Logs);
        Assert.Contains("loading [inactive]", Run("show ZhuYe"));
    }

    [Fact]
    public void SyncWithAFewRecordsMissingIsSavedAndOneWithNoneIsNot()
    {
        Init.ServiceTime = DateTime.Today.AddHours(12);
        Run("call BLE_Interface BingData 1", "call BLE_Interface returnHistoryStart 20");
        for (int i = 1; i <= 19; i++)
        {
            Run("call BLE_Interface returnHistoryTime " + i + "|10|1|8|1");
        }
        // A second sync that announces 0 records and ends at once must leave the row unchanged and
        // log no exception.
        Run("call BLE_Interface returnHistoryEnd end", "call BLE_Interface returnHistoryStart 0", "call BLE_Interface returnHistoryEnd end");
        // Only 19 of the 20 announced records came, each with 10 steps: 3000 + 19 × 10 = 3190.
        Assert.Equal("3190", Db.Execute("SELECT daily_step_count FROM customer_step WHERE created_date = CURDATE()"));
        Assert.DoesNotContain(Db.Logs, l => l.Contains("Exception"));
    }

    [Fact]
    public void HistoryWithNoDataSaysSoThenGoesBack()
    {
        BLE_Interface ble = Host.Find("BLE_Interface").GetComponent<BLE_Interface>();
        // With no history, HistoryTime first shows 暂无数据. Running the frame loop until idle puts
        // the label back to 数据同步.
        ble.HistoryTime();
        Assert.Equal("暂无数据", ble.shuju.text);
        Engine.RunUntilIdle(Host.Frame);
        Assert.Equal("数据同步", ble.shuju.text);
        Assert.Contains("[band] currentActivity.HistoryTime()", Db.Logs);
    }

    [Fact]
    public void PersonalDataOfOwnAndAnotherMember()
    {
        // With arguments 2 1, customer 2's profile fills the home screen and the group_id pref
        // stays empty. With 4 0, the pref becomes 2.
        Run("call Personal BingData 2 1");
        Assert.Contains("Name: Text \"李四\"\n    Height: Text \"168\"\n    Weight: Text \"60\"\n    Age: Text \"28\"\n    ShortDesc: Text \"周末爬山\"", Run("show ZhuYe"));
        Assert.Equal("group_id = ", Run("pref group_id"));
        Run("call Personal BingData 4 0");
        Assert.Equal("group_id = 2", Run("pref group_id"));
    }

    [Fact]
    public void ChartsOfWeekDistanceAndOfAMemberWithNoSteps()
    {
        Run("call BLE_Interface BingData 1", "set LieBiao1 cType 1", "call LieBiao1 Start");
        DateTime today = DateTime.Today;
        // Chart type 1 draws the last seven days as (day of month, value) points, oldest first,
        // ending with 2100, the distance of today's stored row.
        Assert.EndsWith("LieBiao1_1: Line (" + today.AddDays(-6).Day + ",5600) (" + today.AddDays(-5).Day + ",7000) (" + today.AddDays(-4).Day + ",4200) ("
            + today.AddDays(-3).Day + ",8400) (" + today.AddDays(-2).Day + ",6300) (" + today.AddDays(-1).Day + ",4900) (" + today.Day + ",2100)", Run("show line"));
        Run("set LieBiao1 id 6", "call LieBiao1 Start");
        Assert.EndsWith(",0) (" + today.Day + ",0)", Run("show line"));
        // Id 6 has no steps, so every y must be 0. The pattern fails on any y that starts with a
        // nonzero digit, since x values follow "(" and not ",".
        Assert.DoesNotMatch(",[1-9]", Run("show line"));
    }

    [Fact]
    public void PersonalStatisticsScreen()
    {
        // OnPointerClick 2 opens the one-week distance statistic over the main screen and turns
        // the Tools bar off. OnPointerClick 3 switches the same screen to the month's steps, whose
        // chart starts at day 1.
        Run("call BLE_Interface BingData 1", "call GeRenQuXianTu OnPointerClick 2");
        Assert.Contains("GeRen [inactive]", Run("show Main"));
        Assert.Contains("GeRenTongJi: Canvas\n    Title: Text \"最近一周里程\"", Run("show Main"));
        Assert.Contains("Tools: Canvas (off)", Run("show Main"));
        Assert.EndsWith("," + 2100 + ")", Run("show line"));
        Run("call GeRenQuXianTu OnPointerClick 3");
        Assert.Contains("Title: Text \"当月步数\"", Run("show Main"));
        Assert.Contains("TongJiTu_2: Line (1,", Run("show line"));
    }

    [Fact]
    public void ChooseSwitchesScreenAndToggle()
    {
        Run("call tools_BG ChooseObject GeRen", "call tools_BG setCuttentToggle Toggle_GeRen");
        string shown = Run("show Main");
        Assert.Contains("ZhuYe [inactive]: Canvas (off)", shown);
        Assert.Contains("GeRen: Canvas\n", shown);
        Assert.Contains("Toggle_GeRen: Toggle on", shown);
        Assert.Contains("Toggle_ZhuYe: Toggle off", shown);
    }

    [Fact]
    public void MousePointFollowsThePointer()
    {
        Run("mouse 1080 1920");
        // The screen point 1080,1920 places MousePoint at world (2.8125, 5, 0).
        Assert.Equal("MousePoint @(2.8125, 5, 0): MousePoint", Run("show MousePoint"));
    }

    [Fact]
    public void LogOverlayShowsTheLogWhenOn()
    {
        Run("call BLE_Interface bleName LS-405");
        // The overlay lists logged text only after its Log flag is set. The band name that bleName
        // wrote to the log then appears after "GUI:".
        Assert.DoesNotContain("GUI:", Run("show TiaoShi"));
        Run("set TiaoShi Log true");
        Assert.Contains("GUI: LS-405", Run("show TiaoShi"));
    }
}
