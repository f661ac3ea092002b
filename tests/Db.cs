using System;
using System.Collections.Generic;
using System.IO;
using MySqlConnector;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The database and web service replacement under the tests: a fresh scene and tables for each test.</summary>
static class Db
{
    public static readonly string Root = FindRoot(AppContext.BaseDirectory);
    static readonly System.Net.HttpListener listener = Service.Start("http://127.0.0.1:8090/");
    public static readonly List<string> Logs = new List<string>();

    static string FindRoot(string folder)
    {
        return File.Exists(Path.Combine(folder, "App.slnx")) ? folder : FindRoot(Path.GetDirectoryName(folder.TrimEnd('/')));
    }

    /// <summary>Clears the scene and loads the schema, then the given SQL files.</summary>
    public static void Reset(params string[] files)
    {
        Engine.Reset();
        Logs.Clear();
        Engine.LogSink = Logs.Add;
        Init.ServiceTime = DateTime.Now;
        Execute(File.ReadAllText(Path.Combine(Root, "db/schema.sql")));
        foreach (string file in files)
        {
            Execute(File.ReadAllText(Path.Combine(Root, file)));
        }
    }

    public static string Execute(string sql)
    {
        using (MySqlConnection connection = new MySqlConnection(Service.ConnectionString))
        {
            connection.Open();
            return Convert.ToString(new MySqlCommand(sql, connection).ExecuteScalar());
        }
    }
}
