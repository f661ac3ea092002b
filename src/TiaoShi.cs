/*
 * Shows every Unity log message in an on-screen scroll view while the component is enabled and Log
 * is set. OnEnable registers HandleLog, which appends each message to one growing string.
 * OnDisable unregisters it, and OnGUI draws the string.
 */
using UnityEngine;

public class TiaoShi : MonoBehaviour
{

    private string m_logs;  //用于保存Debug信息，记住这里是string
    public bool Log;
    private Vector2 m_scroll;  //界面中滚动条变量
    //内置函数：当有脚本使能时
    void OnEnable()
    {
        //订阅log事件
        Application.RegisterLogCallback(HandleLog);
    }
    // 内置函数：禁用脚本时
    void OnDisable()
    {
        //退订log事件
        Application.RegisterLogCallback(null);
    }
    // 信息log订阅函数
    void HandleLog(string logString, string stackTrace, LogType type)
    {
        m_logs += logString + "\n"; //..加入界面中的logs全局变量中，加入新的行，继续添加//..换行
    }
    //内置函数：GUI绘制，当OnGUI()被调用时执行
    void OnGUI()
    {
        if (Log == false)
            return;
        m_scroll = GUILayout.BeginScrollView(m_scroll);
        GUILayout.Label(m_logs);
        GUILayout.EndScrollView();
    }

}
