/*
 * Holds the web service and image base addresses, plus one helper that saves a value to
 * PlayerPrefs as a string: byte arrays in Base64, everything else through ToString.
 */
using UnityEngine;

/// <summary>
/// 全局变量：Web服务地址，图片地址，本地保存
/// </summary>
public class GbValue
{
    public static string WSIP = "http://127.0.0.1:8090/Service.asmx/";//Web服务地址
    public static string DownLoadingImage = "http://127.0.0.1:8090/images/";//图片地址

    /// <summary>
    /// 保存到 PlayerPrefs
    /// </summary>
    public static void SaveData<T>(string key, T value)
    {
        object data = value;
        PlayerPrefs.SetString(key, data is byte[] ? System.Convert.ToBase64String((byte[])data) : data.ToString());
    }
}
