using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scene the engine would load: each script on the objects its code expects, with its fields
/// set, and only the objects the code looks up or needs.
/// </summary>
public static class Scene
{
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

    static Canvas Screen(string name, GameObject parent, bool shown)
    {
        Canvas c = Add<Canvas>(name, parent);
        c.gameObject.SetActive(shown);
        c.enabled = shown;
        return c;
    }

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
        Canvas tools = Screen("Tools", main, true);
        tools.enabled = false;
        Obj("line", null);
        Obj("PaoBuShuJu", null);

        // 主页
        BLE_Interface ble = Add<BLE_Interface>("BLE_Interface", null);
        GameObject mask = Add<Image>("ZheZhao", zhuYe.gameObject).gameObject;
        GameObject login = Screen("Login", null, true).gameObject;
        ble.main = zhuYe;
        ble.LeXing_DengRu = login;
        ble.thisbutton = Add<Button>("CeLiang", zhuYe.gameObject);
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
        Label("value", ble.loading.gameObject, "0%");
        ble.loading.gameObject.SetActive(false);

        // 工具栏
        GameObject toolsBG = Obj("tools_BG", tools.gameObject);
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
        quXianTu.personal = geRen;
        quXianTu.personalTongJi = tongJi;
        quXianTu.Tools = tools;
        quXianTu.UserName = Label("Title", tongJi.gameObject);
        quXianTu.TagetItem = Chart<Test>("TongJiTu", tongJi.gameObject).gameObject;

        Add<TiaoShi>("TiaoShi", null);
        Camera camera = Add<Camera>("Camera", null);
        Add<MousePoint>("MousePoint", null).thisCamera = camera;
    }

    /// <summary>A member's basic data: name, height, weight, age, short description.</summary>
    static GameObject Profile(string name, GameObject parent)
    {
        GeRenShuJu data = Add<GeRenShuJu>(name, parent);
        data.UserName = Label("Name", data.gameObject);
        data.height = Label("Height", data.gameObject);
        data.weight = Label("Weight", data.gameObject);
        data.age = Label("Age", data.gameObject);
        data.short_desc = Label("ShortDesc", data.gameObject);
        return data.gameObject;
    }
}
