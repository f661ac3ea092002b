/*
 * Checks the health-news screens, the profile editor and the login form through SceneTest
 * commands. Each show prints an indented tree, one line per object, giving its name, an optional
 * [inactive], its position and its components with their state. Page_n BingData loads the news of
 * category n as Name_<category>_<article id> entries. Tapping an entry opens its detail, whose
 * body is built from the article's HTML as text and picture clones under neirong.
 */
using Xunit;

public class NewsAndFormTests : SceneTest
{
    [Fact]
    public void NewsListByCategoryAndItsTabs()
    {
        // Category 1 holds articles 1 and 2, each titled by its wenzhang_Introduce text.
        string shown = Run("call tools_BG ChooseObject JianKang", "call Page_1 BingData 1", "show Page_1");
        Assert.Contains("Name_1_1: testfind, toXiangXiYe\n    wenzhang_Introduce: Text \"走路的好处\"", shown);
        Assert.Contains("Name_1_2: testfind, toXiangXiYe\n    wenzhang_Introduce: Text \"跑步前热身\"", shown);

        shown = Run("call HealthChose ChooseObject Page_2", "call HealthChose setCuttentToggle Toggle_2", "call Page_2 BingData 2", "show JianKang");
        Assert.Contains("Toggle_1: Toggle off\n      Toggle_2: Toggle on", shown);
        Assert.Contains("Page_1 [inactive]", shown);
        Assert.Contains("Page_2: JianKang, Image -\n      Name_2_3: testfind, toXiangXiYe\n        wenzhang_Introduce: Text \"饮食均衡\"", shown);

        // a category that is not a number leaves the list as it was
        Assert.Equal(Run("show Page_2"), Run("call Page_2 BingData 2+1", "show Page_2"));
    }

    [Fact]
    public void NewsDetailWithItsPictureAndBack()
    {
        // Tapping the first wenzhang_Introduce opens article 1. The list background and AllText go
        // inactive, the detail shows, and the Tools bar is off until back.
        Run("call tools_BG ChooseObject JianKang", "call Page_1 BingData 1", "tap wenzhang_Introduce");
        string shown = Run("show JianKang");
        Assert.Contains("HealthBG [inactive]", shown);
        Assert.Contains("AllText [inactive]", shown);
        Assert.Contains("discript\n    title: Text \"走路的好处\"", shown);
        Assert.Contains("author: Text \"健康编辑\"\n    neirong\n      wenzi(Clone): Text \"每天走一万步，心情好。\"\n      tupian(Clone): Image 40x30\n", shown);
        Assert.Contains("Tools: Canvas (off)", Run("show Main"));

        // After going back and opening article 2, neirong holds a single text clone, so the clones
        // of the earlier article were removed.
        shown = Run("call fanhui_XiangQing back", "call Name_1_2 ShowDetial", "show neirong");
        Assert.Equal("neirong\n  wenzi(Clone): Text \"跑步前热身十分钟。\"", shown);
        Run("call fanhui_XiangQing back");
        Assert.Contains("Tools: Canvas\n", Run("show Main"));
        Assert.Contains("discript [inactive]", Run("show JianKang"));

        // a paragraph with text and two pictures
        Db.Execute("UPDATE news SET description = '<p>热身<img src=\"http://127.0.0.1:8090/images/news1.png\"/><img src=\"http://127.0.0.1:8090/images/news2.png\"/></p>' WHERE id = 2");
        // The paragraph yields its text first and then one picture clone per img, in document
        // order, at 40x30 and 24x16.
        Assert.Equal("neirong\n  wenzi(Clone): Text \"热身\"\n  tupian(Clone): Image 40x30\n  tupian(Clone): Image 24x16", Run("call Name_1_2 ShowDetial", "show neirong"));
    }

    [Fact]
    public void ProfileEditStoresWhatWasTyped()
    {
        // The description holds quotes and a backslash, and the stored text must match it exactly.
        // 176 and 71 become the height and weight.
        Run("call BLE_Interface BingData 1", "call PersonaBianJi UpdateData 176 71 \"I'm \\ 'ok'\"", "call PersonaBianJi BingData");
        Assert.Equal("I'm \\ 'ok'", Db.Execute("SELECT short_desc FROM customer WHERE id = 1"));
        // ClickXiuGai with a field name hides that field's label and shows its input field beside
        // it.
        string shown = Run("call XiuGai ClickXiuGai short_desc", "show PersonaBianJi");
        Assert.Contains("name: Text \"张三\"\n  height: Text \"176\"\n  weight: Text \"71\"", shown);
        Assert.Contains("short_desc [inactive]: Text \"I'm \\ 'ok'\"\n  XiuGai: XiuGai\n  short_desc_input: InputField", shown);
    }

    [Fact]
    public void InputHintsClearAndComeBack()
    {
        // Focusing the password field clears it. Leaving it with six characters keeps the Password
        // type and shows six asterisks. Leaving it empty puts the hint back and switches to
        // AutoCorrect.
        Assert.Equal("PassWord @(0, -400, 0): InputField \"\" Password, ClearIt", Run("call PassWord FocusIn", "show PassWord"));
        Assert.Equal("PassWord @(0, -400, 0): InputField \"******\" Password, ClearIt", Run("set PassWord text 123456", "call PassWord FocusLevel", "show PassWord"));
        Assert.Equal("PassWord @(0, -400, 0): InputField \"请输入密码\" AutoCorrect, ClearIt", Run("set PassWord text \"\"", "call PassWord FocusLevel", "show PassWord"));
        Assert.Equal("test_LoginBg_InputName @(0, -300, 0): InputField \"\" Standard, ClearIt", Run("call test_LoginBg_InputName FocusIn", "show test_LoginBg_InputName").Split('\n')[0]);
    }

    [Fact]
    public void LoginPanelLiftsWhileTyping()
    {
        // Tapping the name field lifts LoginBg to y 500 and marks the keyboard open. Tapping the
        // password field afterwards leaves LoginBg with no position in its line.
        Assert.Contains("LoginBg @(0, 500, 0): TouchMove, dfTweenVector3\n    test_LoginBg_InputName @(0, 200, 0)", Run("tap Form_LoginBg_Name", "show Login"));
        Assert.EndsWith("keyboard open", Run("show LoginBg"));
        Assert.StartsWith("LoginBg: TouchMove", Run("tap PassWord", "show LoginBg"));
    }
}
