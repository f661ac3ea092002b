/*
 * Exercises the team, match, ranking and honour screens. Open logs in the given customer with
 * BingData, selects a screen through tools_BG, then runs the test's own commands and returns the
 * last shown text. Timing is driven with wait, which advances the frame loop. Dates in the
 * expected text are built from DateTime.Today.
 */
using System;
using Xunit;

public class TeamTests : SceneTest
{
    static string Open(string member, string screen, params string[] lines)
    {
        Run("call BLE_Interface BingData " + member, "call tools_BG ChooseObject " + screen);
        return Run(lines);
    }

    [Fact]
    public void MemberProfileOpensOnTapAndOnHold()
    {
        // Customer 2 taps member 1. The member panel opens, Otherid is saved as 1, and the chart
        // ends with today's 3000 steps.
        Open("2", "TuanDui", "call ChengYuanList BingData", "tap ChengYuan_1");
        Assert.Contains("ChengYuanXinXi: GeRenShuJu\n    Name: Text \"张三\"", Run("show TuanDui"));
        Assert.Equal("Otherid = 1", Run("pref Otherid"));
        Assert.EndsWith("(" + DateTime.Today.Day + ",3000)", Run("show line"));
        Assert.Contains("Tools: Canvas (off)", Run("show Main"));

        // A press held 0.3 s opens nothing yet. After 0.4 s more, 0.7 s in all, the hold opens
        // 王五's panel, so the hold time lies between the two.
        Run("tap fanhui", "press ChengYuan_3", "wait 0.3");
        Assert.Contains("ChengYuanXinXi [inactive]", Run("show TuanDui"));
        Run("wait 0.4");
        Assert.Contains("ChengYuanXinXi: GeRenShuJu\n    Name: Text \"王五\"", Run("show TuanDui"));
        Assert.EndsWith("(" + DateTime.Today.Day + ",0)", Run("show line"));

        // the release after a hold opens nothing more; a drag down the list opens nothing
        Run("release ChengYuan_3", "wait 1", "tap fanhui", "drag ChengYuan_1 0 -100");
        Assert.DoesNotContain(Db.Logs, l => l.Contains("Exception"));
        Assert.Contains("ChengYuanXinXi [inactive]", Run("show TuanDui"));
    }

    [Fact]
    public void TeamMembersAndPhoto()
    {
        // The member list leaves out the logged-in customer, so customer 1 sees 李四 and 王五 but not
        // 张三.
        string shown = Open("1", "TuanDui", "call ChengYuanList BingData", "show TuanDui");
        Assert.Contains("ChengYuan_2: Text \"李四\"", shown);
        Assert.Contains("ChengYuan_3: Text \"王五\"", shown);
        Assert.DoesNotContain("张三", shown);
        Assert.Contains("TeamName: Text \"晨跑队\"\n  photo: Image 8x8", shown);

        // the only member of a team
        shown = Open("6", "TuanDui", "call ChengYuanList BingData", "show TuanDui");
        Assert.DoesNotContain("ChengYuan_", shown);
        Assert.Contains("TeamName: Text \"夜跑队\"\n  photo: Image 8x8", shown);
    }

    [Fact]
    public void MatchesWithMapsAndPaging()
    {
        string shown = Open("1", "SaiShi", "call SaiShiList BingData", "show SaiShi");
        Assert.Contains("DiTu_1: Text \"黄河之路(当前)\"", shown);
        Assert.Contains("DiTu_2: Text \"长江之旅\"", shown);
        // Each match gets its own map page, and the current match is marked (当前).
        Assert.Contains("Map_1: Image Map_1\n        DiTu_1\n      Map_2: Image Map_2", shown);
        Assert.Contains("MapScroll: ScrollRect, MainMove, dfTweenFloat\n", shown);
        // Dragging the first map 300 left pages the scrollbar to its end, 1. Dragging the second
        // map 300 right pages back to 0.
        Assert.Equal("MapScrollbar: Scrollbar 1", Run("drag Map_1 -300 0", "show MapScrollbar"));
        Assert.Equal("MapScrollbar: Scrollbar 0", Run("drag Map_2 300 0", "show MapScrollbar"));
        Assert.Contains("SaiShiXiangQing [inactive]", Run("show Main"));
    }

    [Fact]
    public void ATeamInOneMatchHasItsMapOnTheFirstPage()
    {
        Assert.Equal("MapScrollbar: Scrollbar 0", Open("6", "SaiShi", "call SaiShiList BingData", "show MapScrollbar"));
    }

    [Fact]
    public void RankingShowsEveryTeamAtItsPoint()
    {
        Init.ServiceTime = DateTime.Today.AddHours(12);
        string shown = Open("1", "SaiShi", "call ChengYuanList BingData", "call SaiShiList BingData", "tap DiTu_1", "show SaiShiXiangQing");
        Assert.Contains("SaiShi [inactive]", Run("show Main"));
        Assert.Contains("LeXingTeam_Pic_1\n", shown);
        Assert.Contains("Num: Text \"1\"\n          Text: Text \"晨跑队\"", shown);
        Assert.Contains("Num: Text \"2\"\n          Text: Text \"快走队\"", shown);
        Assert.Contains("Num: Text \"3\"\n          Text: Text \"夜跑队\"", shown);
        // Teams are placed at the points they reached: the own team as My:, the next as Other: and
        // the next as OtherClone:, each step 100 across and 50 down on the map.
        Assert.Contains("My:YinChuan @(300, 170, 0): Image -\n    Other:LanZhou @(200, 120, 0): Image -\n    OtherClone:QiDian @(100, 70, 0): Image -", shown);
        DateTime start = DateTime.Today.AddDays(-10), end = DateTime.Today.AddDays(20);
        // The match runs from ten days ago to twenty days ahead, printed without leading zeros as
        // yyyy.M.d.
        Assert.Contains("LXT_HD_DateTime: Text \"" + start.ToString("yyyy.M.d") + "-" + end.ToString("yyyy.M.d") + "\"", shown);
        // Of the four day boxes, only the third shows image 2 and the others show 0.
        Assert.Contains("LXT_HD_Day1: Image 0\n    LXT_HD_Day2: Image 0\n    LXT_HD_Day3: Image 2\n    LXT_HD_Day4: Image 0", shown);
    }

    [Fact]
    public void MapExplanationOfAPointAndOfAFigure()
    {
        Open("1", "SaiShi", "call ChengYuanList BingData", "call SaiShiList BingData", "tap DiTu_1", "tap name_YinChuan");
        Assert.Contains("DaTu: Image tu_YinChuan\n  MapZheZhao: Image -\n", Run("show SaiShiXiangQing"));
        // Tapping another team and then the own team leaves a single TermList clone, so each tap
        // replaces the list. 晨跑队 has covered 8.00 km.
        Assert.Equal("TermListPlane\n  TermListFather\n    TermList(Clone)\n      LeXingTeam_ChengYuan_Name: Text \"晨跑队\"\n      LeXingTeam_ChengYuan_Mi: Text \"8.00公里\"",
            Run("tap Other:LanZhou", "tap My:YinChuan", "show TermListPlane"));
    }

    [Fact]
    public void TeamHonours()
    {
        // The one honour of 晨跑队 is first place in 长江之旅.
        Assert.Equal("HonorList: LeXingTeamHonor\n  HonorItem(Clone)\n    liuyi: Text \"长江之旅\"\n    mingci: Text \"第1名\"",
            Open("1", "RongYu", "call HonorList BingData", "show HonorList"));
    }

    [Fact]
    public void ATeamInNoMatchAndAMatchWithNoRanking()
    {
        // Customer 7's team is in no match, so the list shows one item carrying the empty-state
        // text.
        Assert.Contains("SaiShiItem(Clone)\n    : Text \"暂无参加任何赛事\"", Open("7", "SaiShi", "call SaiShiList BingData", "show SaiShiList"));
        // Match 3 has no ranking entries, and its dates start 90 days ago.
        string shown = Run("call PaiMing BingData 3", "show PaiMing");
        Assert.Contains("Num: Text \"暂无排名\"", shown);
        Assert.Contains("LXT_HD_DateTime: Text \"" + DateTime.Today.AddDays(-90).ToString("yyyy.M.d"), Run("show LeXingTeam_HuoDong"));
    }
}
