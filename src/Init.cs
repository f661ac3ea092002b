using System;

/// <summary>
/// 服务时间
/// </summary>
public class Init
{
    public static DateTime ServiceTime = DateTime.Now;
}
