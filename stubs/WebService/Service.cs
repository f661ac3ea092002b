// Stand-in for the app's web service: a small replacement, over MariaDB, of the calls MysqlData
// makes (SelectWhere, InsertInto, ExInsertInto, UpdateInto, Delete, ExecuteQuery), each answering
// <string xmlns="http://tempuri.org/">JSON</string>, and of the image folder the app downloads from.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.Json;
using System.Web;
using MySqlConnector;

public static class Service
{
    public static string ConnectionString = Environment.GetEnvironmentVariable("WALK_DB")
        ?? "Server=127.0.0.1;Port=3306;Database=walk;User ID=walk;Password=walk;TreatTinyAsBoolean=false";
    public static string ImageFolder = Path.Combine(AppContext.BaseDirectory, "images");

    public static void Main(string[] args)
    {
        HttpListener listener = Start(args.Length > 0 ? args[0] : "http://127.0.0.1:8090/");
        Console.WriteLine("web service listening on " + listener.Prefixes.First());
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }

    /// <summary>Listens on the prefix: a POST to ".../Name" runs that call, a GET under ".../images/" serves a file.</summary>
    public static HttpListener Start(string prefix)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        new System.Threading.Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                System.Threading.ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context)
    {
        string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
        int status = 200;
        string body;
        byte[] file = null;
        try
        {
            if (context.Request.HttpMethod == "GET")
            {
                string name = Path.Combine(ImageFolder, Path.GetFileName(path.Last()));
                status = path.Length > 1 && path[path.Length - 2] == "images" && File.Exists(name) ? 200 : 404;
                file = status == 200 ? File.ReadAllBytes(name) : new byte[0];
                body = null;
            }
            else
            {
                string form = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string json = Call(path.Last(), HttpUtility.ParseQueryString(form));
                body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<string xmlns=\"http://tempuri.org/\">" + SecurityElement.Escape(json) + "</string>";
            }
        }
        catch (Exception e) when (e is MySqlException || e is ArgumentException)
        {
            status = e is MySqlException ? 500 : 404;
            body = e.Message;
        }
        context.Response.StatusCode = status;
        byte[] bytes = file ?? Encoding.UTF8.GetBytes(body);
        context.Response.ContentType = file != null ? "image/" + Path.GetExtension(path.Last()).TrimStart('.') : status == 200 ? "text/xml; charset=utf-8" : "text/plain; charset=utf-8";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    static string Name(string identifier)
    {
        return "`" + identifier.Replace("`", "``") + "`";
    }

    static string Call(string method, NameValueCollection form)
    {
        string table = form["tableName"];
        switch (method)
        {
            case "ExecuteQuery":
                return Rows("Table", form["sqlString"]);
            case "SelectWhere":
                return Rows(table, "SELECT " + form["items"] + " FROM " + Name(table) + " WHERE " + Name(form["col"]) + " " + form["op"] + " @p0", form["values"]);
            case "InsertInto":
                string[] values = form["values"].Split('_');
                return Affected(table, "INSERT INTO " + Name(table) + " VALUES (" + Parameters(values.Length) + ")", values);
            case "ExInsertInto":
                string[] inserted = form["values"].Split('_');
                return Affected(table, "INSERT INTO " + Name(table) + " (" + string.Join(", ", form["col"].Split('~').Select(Name)) + ") VALUES (" + Parameters(inserted.Length) + ")", inserted);
            case "UpdateInto":
                string[] set = form["cols"].Split('~');
                return Affected(table, "UPDATE " + Name(table) + " SET " + string.Join(", ", set.Select((c, i) => Name(c) + " = @p" + i)) + " WHERE " + Name(form["selectkey"]) + " = @p" + set.Length,
                    form["colsvalues"].Split('_').Take(set.Length).Append(form["selectvalue"]).ToArray());
            case "Delete":
                string[] where = form["cols"].Split('~');
                return Affected(table, "DELETE FROM " + Name(table) + " WHERE " + string.Join(" AND ", where.Select((c, i) => Name(c) + " = @p" + i)), form["colsvalues"].Split('_'));
            default:
                throw new ArgumentException("no call " + method);
        }
    }

    static string Parameters(int count)
    {
        return string.Join(", ", Enumerable.Range(0, count).Select(i => "@p" + i));
    }

    static MySqlCommand Command(MySqlConnection connection, string sql, string[] values)
    {
        MySqlCommand command = new MySqlCommand(sql, connection);
        for (int i = 0; i < values.Length; i++)
        {
            command.Parameters.AddWithValue("@p" + i, values[i]);
        }
        return command;
    }

    static string Affected(string table, string sql, params string[] values)
    {
        using (MySqlConnection connection = new MySqlConnection(ConnectionString))
        {
            connection.Open();
            int count = Command(connection, sql, values).ExecuteNonQuery();
            return JsonSerializer.Serialize(new System.Collections.Generic.Dictionary<string, int> { { table, count } });
        }
    }

    /// <summary>{name: [rows]}, a row named as a DataTable names its columns (a repeated name gets a number: name, name1).</summary>
    static string Rows(string name, string sql, params string[] values)
    {
        MemoryStream stream = new MemoryStream();
        using (MySqlConnection connection = new MySqlConnection(ConnectionString))
        using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
        {
            connection.Open();
            MySqlDataReader reader = Command(connection, sql, values).ExecuteReader();
            System.Collections.Generic.List<string> columns = new System.Collections.Generic.List<string>();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string column = reader.GetName(i);
                for (int n = 1; columns.Contains(column); n++)
                {
                    column = reader.GetName(i) + n;
                }
                columns.Add(column);
            }
            writer.WriteStartObject();
            writer.WriteStartArray(name);
            while (reader.Read())
            {
                writer.WriteStartObject();
                for (int i = 0; i < columns.Count; i++)
                {
                    writer.WritePropertyName(columns[i]);
                    object value = reader.GetValue(i);
                    if (value is DBNull)
                    {
                        writer.WriteNullValue();
                    }
                    else if (value is DateTime date)
                    {
                        writer.WriteStringValue(date.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else if (value is string text)
                    {
                        writer.WriteStringValue(text);
                    }
                    else
                    {
                        writer.WriteRawValue(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                writer.WriteEndObject();
            }
            reader.Close();
            writer.WriteEndArray();
            writer.WriteEndObject();
        }
        return Encoding.UTF8.GetString(stream.ToArray());
    }
}
