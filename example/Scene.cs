/*
 * Creates the whole object tree in code before the first frame. Screens are canvases under Main
 * and start hidden except the tool bar, and each script is added to an object and given the
 * objects and labels it reads. Small helpers make a child object, add a component, a labelled
 * Text, a screen canvas or a chart script with its drawing component. Prefabs are kept under one
 * inactive Prefabs root so their scripts never run while they wait to be cloned. Build fills the
 * home screen, tool bar and personal statistics itself, then hands the team, news and form screens
 * to their own methods.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scene the engine would load: each script on the objects its code expects, with its fields
/// set, and only the objects the code looks up or needs.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The GameObject constructor registers every new object as a root, and it is moved under the
    /// parent here without keeping its world position, so its local position stays zero. SetActive
    /// comes after parenting, so an object made inactive never sends OnEnable.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
        {
            g.transform.SetParent(parent.transform, false);
        }
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// A hidden screen has both its object deactivated and its canvas disabled, so activeSelf and
    /// the canvas's enabled flag agree; a shown screen starts with both on.
    /// </summary>
    static Canvas Screen(string name, GameObject parent, bool shown)
    {
        Canvas c = Add<Canvas>(name, parent);
        c.gameObject.SetActive(shown);
        c.enabled = shown;
        return c;
    }

    /// <summary>
    /// The chart script starts disabled, so its Start, which downloads and draws, does not run
    /// until something enables it. GLmain is put on the same object, which is where Test sends its
    /// Glline message.
    /// </summary>
    static T Chart<T>(string name, GameObject parent) where T : MonoBehaviour, new()
    {
        T chart = Add<T>(name, parent);
        chart.enabled = false;
        chart.gameObject.AddComponent<GLmain>();
        return chart;
    }

    public static void Build()
    {
        BLE_Interface.HistoryNull = "0";
        GameObject main = Obj("Main", null);
        Canvas zhuYe = Screen("ZhuYe", main, false);
        Canvas geRen = Screen("GeRen", main, false);
        Canvas tongJi = Screen("GeRenTongJi", main, false);
        // Tools stays active but its canvas is disabled, so the tool bar's scripts exist and run
        // every frame while the bar itself is listed as off.
        Canvas tools = Screen("Tools", main, true);
        tools.enabled = false;
        // Empty roots, made only so that lookups by these names find an object.
        Obj("line", null);
        Obj("PaoBuShuJu", null);

        // 主页
        BLE_Interface ble = Add<BLE_Interface>("BLE_Interface", null);
        GameObject mask = Add<Image>("ZheZhao", zhuYe.gameObject).gameObject;
        // Login is a root of its own and starts shown, while every screen under Main except Tools
        // starts hidden.
        GameObject login = Screen("Login", null, true).gameObject;
        ble.main = zhuYe;
        ble.LeXing_DengRu = login;
        ble.thisbutton = Add<Button>("CeLiang", zhuYe.gameObject);
        // With call state Off these three listeners stay on the button but are not called by its
        // click. A tap on CeLiang alone therefore does not hide the mask or login or enable the
        // tool bar, unlike the RuntimeOnly listener on fanhui in Team.
        ble.thisbutton.onClick.AddPersistentListener(() => mask.SetActive(false), UnityEventCallState.Off);
        ble.thisbutton.onClick.AddPersistentListener(() => login.SetActive(false), UnityEventCallState.Off);
        ble.thisbutton.onClick.AddPersistentListener(() => tools.enabled = true, UnityEventCallState.Off);
        ble.Personal = Profile("Personal", zhuYe.gameObject);
        ble.LieBiao1 = Chart<Test>("LieBiao1", zhuYe.gameObject).gameObject;
        ble.LieBiao2 = Chart<Test>("LieBiao2", zhuYe.gameObject).gameObject;
        ble.LieBiao3 = Chart<Test>("LieBiao3", zhuYe.gameObject).gameObject;
        ble.shuju = Label("shuju", zhuYe.gameObject, "数据同步");
        ble.Null = Add<Image>("Null", zhuYe.gameObject);
        ble.Null.enabled = false;
        ble.loading = Add<Slider>("loading", zhuYe.gameObject);
        // The slider's child Text named value starts at 0%, and the slider's object starts
        // inactive.
        Label("value", ble.loading.gameObject, "0%");
        ble.loading.gameObject.SetActive(false);

        // 工具栏
        GameObject toolsBG = Obj("tools_BG", tools.gameObject);
        // The four tab toggles are children of the object that holds the ToggleGroup and Choose.
        // Choose's current toggle and BLE_Interface's start toggle are the same first tab.
        toolsBG.AddComponent<ToggleGroup>();
        Choose choose = toolsBG.AddComponent<Choose>();
        ble.tools_BG = toolsBG;
        ble.startToggle = Add<Toggle>("Toggle_ZhuYe", toolsBG);
        Add<Toggle>("Toggle_GeRen", toolsBG);
        Add<Toggle>("Toggle_TuanDui", toolsBG);
        Add<Toggle>("Toggle_JianKang", toolsBG);
        choose.cuttentToggle = ble.startToggle;

        // 个人统计
        GeRenQuXianTu quXianTu = Add<GeRenQuXianTu>("GeRenQuXianTu", geRen.gameObject);
        // GeRenQuXianTu lives on the GeRen screen but is given both statistics canvases and the
        // tool bar; its title label and chart sit on the GeRenTongJi screen.
        quXianTu.personal = geRen;
        quXianTu.personalTongJi = tongJi;
        quXianTu.Tools = tools;
        quXianTu.UserName = Label("Title", tongJi.gameObject);
        quXianTu.TagetItem = Chart<Test>("TongJiTu", tongJi.gameObject).gameObject;

        Team(main, tools);
        News(main, tools);
        Forms(main, login);

        Add<MysqlData>("MysqlData", null);
        Add<TiaoShi>("TiaoShi", null);
        Camera camera = Add<Camera>("Camera", null);
        Add<MousePoint>("MousePoint", null).thisCamera = camera;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefabs = Engine.Roots.FirstOrDefault(g => g.name == "Prefabs") ?? Obj("Prefabs", null, false);
        return Obj(name, prefabs);
    }

    /// <summary>A prefab holding Texts by the given names.</summary>
    static GameObject TextItem(string name, params string[] texts)
    {
        GameObject item = Prefab(name);
        foreach (string text in texts)
        {
            Label(text, item);
        }
        return item;
    }

    static Image Figure(string name, GameObject parent)
    {
        Image image = Add<Image>(name, parent);
        image.enabled = false;
        return image;
    }

    /// <summary>The team screens: members and a member's profile, matches and their maps, ranking, honours.</summary>
    static void Team(GameObject main, Canvas tools)
    {
        // 团队成员
        Canvas tuanDui = Screen("TuanDui", main, false);
        TuanDuiChengYuanShuJi list = Add<TuanDuiChengYuanShuJi>("ChengYuanList", tuanDui.gameObject);
        list.Item = TextItem("ChengYuanItem", "LeXingTeam_ChengYuan_Name");
        list.TeamName = Label("TeamName", tuanDui.gameObject);
        list.photo = Add<Image>("photo", tuanDui.gameObject);
        // BeiRenXinXi shares the member list's object. It holds a second, hidden Profile panel
        // with three disabled charts of its own, and each chart's Test component fills one field
        // while its object fills the matching GameObject field.
        BeiRenXinXi open = list.gameObject.AddComponent<BeiRenXinXi>();
        open.Item = Profile("ChengYuanXinXi", tuanDui.gameObject);
        open.Item.SetActive(false);
        open.thisBG = tuanDui.gameObject;
        open.tools = tools;
        open.LieBiao1Test = Chart<Test>("TaLieBiao1", open.Item);
        open.LieBiao2Test = Chart<Test>("TaLieBiao2", open.Item);
        open.LieBiao3Test = Chart<Test>("TaLieBiao3", open.Item);
        open.LieBiao1 = open.LieBiao1Test.gameObject;
        open.LieBiao2 = open.LieBiao2Test.gameObject;
        open.LieBiao3 = open.LieBiao3Test.gameObject;
        open.fanhui = Add<Button>("fanhui", open.Item);
        // This listener does run when the button is clicked: it hides the profile panel and
        // enables the tool bar again.
        open.fanhui.onClick.AddPersistentListener(() => { open.Item.SetActive(false); tools.enabled = true; }, UnityEventCallState.RuntimeOnly);

        // 团队赛事
        Canvas saiShi = Screen("SaiShi", main, false);
        TuanDuiSaiShiShuJi matches = Add<TuanDuiSaiShiShuJi>("SaiShiList", saiShi.gameObject);
        matches.Item = TextItem("SaiShiItem", "LeXingTeam_TuanDuiSaiShi_Name");
        // MapItem is a prefab made of an Image and a BDiTu child.
        matches.Map = Prefab("MapItem");
        matches.Map.AddComponent<Image>();
        Obj("BDiTu", matches.Map);
        ScrollRect scroll = Add<ScrollRect>("MapScroll", saiShi.gameObject);
        matches.MapFather = Obj("MapFather", scroll.gameObject);
        // The cast succeeds because every object in this scene gets a RectTransform.
        scroll.content = matches.MapFather.transform as RectTransform;
        scroll.horizontalScrollbar = Add<Scrollbar>("MapScrollbar", scroll.gameObject);
        scroll.gameObject.AddComponent<MainMove>().enabled = false;

        // 赛事排名 与 地图
        GameObject xiangQing = Screen("SaiShiXiangQing", main, false).gameObject;
        // TuanDuiDiTu sits on the SaiShi canvas and is given the details screen, that canvas and
        // the tool bar.
        TuanDuiDiTu diTu = saiShi.gameObject.AddComponent<TuanDuiDiTu>();
        diTu.Item = xiangQing;
        diTu.thisCanvas = saiShi.gameObject;
        diTu.tools = tools;
        // Makes one inactive picture per match, LeXingTeam_Pic_1 to _3, each holding named points
        // spaced 100 right and 50 up per step, with an Image child 20 above each point; the third
        // picture is empty. Example: LanZhou, the second point of picture 1, sits at (200, 100).
        string[][] points = { new[] { "QiDian", "LanZhou", "YinChuan", "ZhongDian" }, new[] { "WuHan", "NanJing" }, new string[0] };
        for (int m = 0; m < points.Length; m++)
        {
            GameObject pic = Obj("LeXingTeam_Pic_" + (m + 1), xiangQing, false);
            for (int i = 0; i < points[m].Length; i++)
            {
                GameObject point = Obj("name_" + points[m][i], pic);
                point.transform.localPosition = new Vector3(100 * (i + 1), 50 * (i + 1), 0);
                Obj("Image", point).transform.localPosition = new Vector3(0, 20, 0);
            }
        }
        TuanDuiPaiMing paiMing = Add<TuanDuiPaiMing>("PaiMing", xiangQing);
        // The ranking object is its own paimingfather.
        paiMing.paimingfather = paiMing.gameObject;
        paiMing.xiaorens = Obj("xiaorens", xiangQing);
        // Both figures are Images that start disabled.
        paiMing.xiaoren = Figure("xiaoren", paiMing.xiaorens);
        paiMing.xiaoren1 = Figure("xiaoren1", paiMing.xiaorens);
        paiMing.LeXingTeam_HuoDong = Obj("LeXingTeam_HuoDong", xiangQing);
        Label("LXT_HD_DateTime", paiMing.LeXingTeam_HuoDong);
        // The activity block holds a date label and four day images, LXT_HD_Day1 to LXT_HD_Day4.
        for (int i = 1; i <= 4; i++)
        {
            Add<Image>("LXT_HD_Day" + i, paiMing.LeXingTeam_HuoDong);
        }
        paiMing.paiming = Prefab("paiming");
        // The paiming prefab has two rows, each with a Num label, a Text label under Num, and an
        // Image.
        foreach (string row in new[] { "PaiMing_1", "PaiMing_2" })
        {
            GameObject place = Obj(row, paiMing.paiming);
            Label("Text", Label("Num", place).gameObject);
            Add<Image>("Image", place);
        }
        // MapShuoMing sits on the details screen with two disabled images, a hidden term list
        // panel holding its list parent, and a row prefab with a name and a second label.
        MapShuoMing shuoMing = xiangQing.AddComponent<MapShuoMing>();
        shuoMing.active = Figure("DaTu", xiangQing);
        shuoMing.Null = Figure("MapZheZhao", xiangQing);
        shuoMing.TermListPlane = Obj("TermListPlane", xiangQing, false);
        shuoMing.TermListFather = Obj("TermListFather", shuoMing.TermListPlane);
        shuoMing.TermList = TextItem("TermList", "LeXingTeam_ChengYuan_Name", "LeXingTeam_ChengYuan_Mi");

        // 团队荣誉
        Canvas rongYu = Screen("RongYu", main, false);
        Add<LeXingTeamHonor>("HonorList", rongYu.gameObject).Item = TextItem("HonorItem", "liuyi", "mingci");
    }

    /// <summary>The health news: category tabs and pages, the list, the detail.</summary>
    static void News(GameObject main, Canvas tools)
    {
        Canvas jianKang = Screen("JianKang", main, false);
        GameObject bg = Obj("HealthBG", jianKang.gameObject);
        GameObject tabs = Obj("HealthChose", bg);
        tabs.AddComponent<ToggleGroup>();
        HealthChose chose = tabs.AddComponent<HealthChose>();
        // The first tab starts as the current toggle.
        chose.cuttentToggle = Add<Toggle>("Toggle_1", tabs);
        Add<Toggle>("Toggle_2", tabs);
        GameObject allText = Add<ScrollRect>("AllText", jianKang.gameObject).gameObject;
        GameObject discript = Obj("discript", jianKang.gameObject, false);
        GameObject item = TextItem("NewsItem", "wenzhang_Introduce", "wenzhang_Time");
        item.AddComponent<testfind>();
        item.AddComponent<toXiangXiYe>()._tools = tools;
        GameObject wenzi = Prefab("wenzi");
        wenzi.AddComponent<Text>();
        GameObject tupian = Prefab("tupian");
        tupian.AddComponent<Image>();
        Text title = Label("title", discript), time = Label("time", discript), author = Label("author", discript);
        GameObject neirong = Obj("neirong", discript);
        Scrollbar bar = Add<Scrollbar>("Scrollbar", discript);
        // Both pages share the same item prefab, background, list, detail panel, labels, content
        // area, scrollbar and text and image prefabs. Each page also gets an Image.
        for (int i = 1; i <= 2; i++)
        {
            JianKang page = Add<JianKang>("Page_" + i, allText);
            page.gameObject.AddComponent<Image>();
            page.Item = item;
            page.BG = bg;
            page.Alltest = allText;
            page.discript = discript;
            page.title = title;
            page.time = time;
            page.author = author;
            page.neirong = neirong;
            page._Scrollbar = bar;
            page.discription_wenzi = wenzi;
            page.discription_Image = tupian;
        }
        // The first page becomes the scroll view's content and the second starts hidden; GetChild
        // works because the pages are AllText's only children, added in order.
        allText.GetComponent<ScrollRect>().content = allText.transform.GetChild(0) as RectTransform;
        allText.transform.GetChild(1).gameObject.SetActive(false);
        // The detail panel's back button is given the background, the list, the panel itself and
        // the tool bar.
        descriptback back = Add<descriptback>("fanhui_XiangQing", discript);
        back.BG = bg;
        back.Alltest = allText;
        back.discript = discript;
        back.main = tools;
    }

    /// <summary>The profile edit screen, and the login panel's inputs.</summary>
    static void Forms(GameObject main, GameObject login)
    {
        Canvas bianJi = Screen("BianJi", main, false);
        PersonaBianJi edit = Add<PersonaBianJi>("PersonaBianJi", bianJi.gameObject);
        edit.name = Label("name", edit.gameObject);
        edit.height = Label("height", edit.gameObject);
        edit.weight = Label("weight", edit.gameObject);
        edit.age = Label("age", edit.gameObject);
        edit.short_desc = Label("short_desc", edit.gameObject);
        XiuGai xiuGai = Add<XiuGai>("XiuGai", edit.gameObject);
        // The description input is a sibling of the labels and starts hidden.
        xiuGai.input = Add<InputField>("short_desc_input", edit.gameObject).gameObject;
        xiuGai.input.SetActive(false);

        GameObject panel = Obj("LoginBg", login);
        InputField name = Add<InputField>("test_LoginBg_InputName", panel);
        // Both inputs start with text already in them, sit at -300 and -400 under LoginBg, and
        // carry a ClearIt component.
        name.text = "请输入用户名";
        name.transform.localPosition = new Vector3(0, -300, 0);
        name.gameObject.AddComponent<ClearIt>();
        InputField password = Add<InputField>("PassWord", panel);
        password.text = "请输入密码";
        password.transform.localPosition = new Vector3(0, -400, 0);
        password.gameObject.AddComponent<ClearIt>();
        // TouchMove lives on LoginBg and gets the name field's label, LoginBg as MoveFather, and
        // MoveTaget, a sibling of LoginBg under Login placed 200 up.
        TouchMove move = panel.AddComponent<TouchMove>();
        move.testText = Label("Form_LoginBg_Name", name.gameObject, "用户名");
        move.MoveFather = panel;
        move.MoveTaget = Obj("MoveTaget", login);
        move.MoveTaget.transform.localPosition = new Vector3(0, 200, 0);
    }

    /// <summary>A member's basic data: name, height, weight, age, short description.</summary>
    static GameObject Profile(string name, GameObject parent)
    {
        // All five labels are children of the GeRenShuJu object. The object is returned so callers
        // can store it in GameObject fields.
        GeRenShuJu data = Add<GeRenShuJu>(name, parent);
        data.UserName = Label("Name", data.gameObject);
        data.height = Label("Height", data.gameObject);
        data.weight = Label("Weight", data.gameObject);
        data.age = Label("Age", data.gameObject);
        data.short_desc = Label("ShortDesc", data.gameObject);
        return data.gameObject;
    }
}
