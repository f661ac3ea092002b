/*
 * Static coroutines that POST form fields to a web service and parse its reply. Each call targets
 * the base URL plus an action name: SelectWhere, InsertInto, ExInsertInto, UpdateInto, Delete or
 * ExecuteQuery. The reply is XML whose text content is JSON. Read calls flatten each result row
 * into a string and store the rows in the static SelectTable, which the caller reads after
 * yielding on the coroutine. Write calls only log their outcome. Each method has a twin taking
 * DebugLog, which only labels the log lines.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using LitJson;
using System.Xml.Serialization;
public class MysqlData : MonoBehaviour
{
    /// <summary>
    /// Result of the most recent read: one string per row, holding the requested fields in order,
    /// each followed by '|'. It is null until the first read finishes. A network error replaces it
    /// with an empty list. Callers must copy or read it before starting another read, because the
    /// next read replaces it.
    /// </summary>
    public static ArrayList SelectTable;

    /// <summary>
    /// Posts the table name, the items to select, and a filter given as col, op and values.
    /// itemsName is a '~'-separated list of JSON keys copied from each row, in the order they
    /// appear in the row string.
    /// </summary>
    public static IEnumerator MySqlSelect(string Url, string table, string items, string itemsName, string col, string op, string values)
    {
        string address = Url + "SelectWhere";
        WWWForm form = new WWWForm();
        form.AddField("tableName", table);
        form.AddField("items", items);
        form.AddField("col", col);
        form.AddField("op", op);
        form.AddField("values", values);
        WWW www_data = new WWW(address, form);
        yield return www_data;
        // A transport error leaves an empty SelectTable, so callers see zero rows rather than an
        // earlier result.
        if (www_data.error != null)
        {
            SelectTable = new ArrayList();
            Debug.Log(www_data.error);
        }
        else
        {
            // Parsing happens only when the request reports done. If it does not, SelectTable
            // keeps its previous value.
            if (www_data.isDone)
            {
                try
                {
                    // The list is replaced before parsing starts. If parsing throws, it holds only
                    // the rows added before the exception.
                    SelectTable = new ArrayList();
                    XmlDocument xmlDoc = new XmlDocument();
                    // InnerText strips the XML wrapper, leaving the JSON text. That object is then
                    // indexed by the table name to reach the array of rows.
                    xmlDoc.LoadXml(www_data.text);
                    JsonData jd = JsonMapper.ToObject(xmlDoc.InnerText);
                    jd = jd[table];
                    for (int i = 0; i < jd.Count; i++)
                    {
                        string row = string.Empty;
                        foreach (string item in itemsName.Split('~'))
                        {
                            // A row {name: Ann, id: 7} read with itemsName "name~id" becomes
                            // "Ann|7|". The trailing '|' makes Split('|') return one extra empty
                            // element after the last field.
                            row = row + jd[i][item] + '|';
                        }
                        SelectTable.Add(row);
                    }
                    Debug.Log("查询 POST请求成功 ");
                }
                catch (System.Exception ex)
                {


                    // Any parse failure is only logged, and the coroutine still ends normally, so
                    // callers cannot tell a failure from an empty result except by the log.
                    Debug.Log(ex.Message);
                }
            }
        }
    }

    /// <summary>
    /// Same request and parsing as the overload above. DebugLog is placed before the success and
    /// error messages so callers can be told apart in the log.
    /// </summary>
    public static IEnumerator MySqlSelect(string Url, string table, string items, string itemsName, string col, string op, string values, string DebugLog)
    {
        string address = Url + "SelectWhere";
        WWWForm form = new WWWForm();
        form.AddField("tableName", table);
        form.AddField("items", items);
        form.AddField("col", col);
        form.AddField("op", op);
        form.AddField("values", values);
        WWW www_data = new WWW(address, form);
        yield return www_data;
        if (www_data.error != null)
        {
            SelectTable = new ArrayList();
            Debug.Log(www_data.error);
        }
        else
        {
            if (www_data.isDone)
            {
                try
                {
                    SelectTable = new ArrayList();
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(www_data.text);
                    JsonData jd = JsonMapper.ToObject(xmlDoc.InnerText);
                    jd = jd[table];
                    for (int i = 0; i < jd.Count; i++)
                    {
                        string row = string.Empty;
                        foreach (string item in itemsName.Split('~'))
                        {
                            row = row + jd[i][item] + '|';
                        }
                        SelectTable.Add(row);
                    }
                    Debug.Log(DebugLog + ":查询 POST请求成功 ");
                }
                catch (System.Exception ex)
                {


                    Debug.Log(DebugLog + ":" + ex.Message);
                }
            }
        }
    }


    /// <summary>
    /// Posts a full row of values to InsertInto. The reply is parsed and indexed by the table name
    /// only to choose between the success log and the exception log. Nothing is stored or returned.
    /// </summary>
    public static IEnumerator MySqlInsert(string Url, string table, string values)
    {

        string address = Url + "InsertInto"; //定义地址  
        WWWForm form = new WWWForm();
        form.AddField("tableName", table);
        form.AddField("values", values);
        WWW www = new WWW(address, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error :" + www.error);
        }
        else
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(www.text);
                JsonData jd = JsonMapper.ToObject(xmlDoc.InnerText);
                jd = jd[table];
                Debug.Log("插入 POST请求成功 ");
            }
            catch (System.Exception ex)
            {

                Debug.Log(ex.Message);
            }
        }
    }

    /// <summary>
    /// Column-list insert: col names the columns that values fill, and the request goes to
    /// ExInsertInto instead of InsertInto.
    /// </summary>
    public static IEnumerator MySqlInsert(string Url, string table, string col, string values)
    {

        string address = Url + "ExInsertInto"; //定义地址  
        WWWForm form = new WWWForm();
        form.AddField("tableName", table);
        form.AddField("col", col);
        form.AddField("values", values);
        WWW www = new WWW(address, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error :" + www.error);
        }
        else
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(www.text);
                JsonData jd = JsonMapper.ToObject(xmlDoc.InnerText);
                jd = jd[table];
                Debug.Log("插入 POST请求成功 ");
            }
            catch (System.Exception ex)
            {

                Debug.Log(ex.Message);
            }
        }
    }

    /// <summary>
    /// Same as the column-list insert above, with DebugLog placed before both log messages.
    /// </summary>
    public static IEnumerator MySqlInsert(string Url, string table, string col, string values, string DebugLog)
    {

        string address = Url + "ExInsertInto"; //定义地址  
        WWWForm form = new WWWForm();
        form.AddField("tableName", table);
        form.AddField("col", col);
        form.AddField("values", values);
        WWW www = new WWW(address, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error :" + www.error);
        }
        else
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(www.text);
                JsonData jd = JsonMapper.ToObject(xmlDoc.InnerText);
                jd = jd[table];
                Debug.Log(DebugLog + ":插入 POST请求成功 ");
            }
            catch (System.Exception ex)
            {

                Debug.Log(DebugLog + ":" + ex.Message);
            }
        }
    }

    /// <summary>
    /// Posts the column names and new values as cols and colsvalues, plus selectkey and selectvalue
    /// for choosing rows. As with the inserts, the reply is checked only for the log message.
    /// </summary>
    public static IEnumerator MySqlUpdate(string Url, string table, string col, string values, string selectkey, string selectvalue)
    {

        string address = Url + "UpdateInto"; //定义地址  
        WWWForm form = new WWWForm();
        form.AddField("tableName", table);
        form.AddField("cols", col);
        form.AddField("colsvalues", values);
        form.AddField("selectkey", selectkey);
        form.AddField("selectvalue", selectvalue);
        WWW www = new WWW(address, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error :" + www.error);
        }
        else
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(www.text);
                JsonData jd = JsonMapper.ToObject(xmlDoc.InnerText);
                jd = jd[table];
                Debug.Log("更新 POST请求成功 ");
            }
            catch (System.Exception ex)
            {

                Debug.Log(ex.Message);
            }
        }
    }
    /// <summary>
    /// DebugLog twin of the update. The success message is joined to DebugLog without a ':'
    /// separator, while the error message has one.
    /// </summary>
    public static IEnumerator MySqlUpdate(string Url, string table, string col, string values, string selectkey, string selectvalue, string DebugLog)
    {

        string address = Url + "UpdateInto"; //定义地址  
        WWWForm form = new WWWForm();
        form.AddField("tableName", table);
        form.AddField("cols", col);
        form.AddField("colsvalues", values);
        form.AddField("selectkey", selectkey);
        form.AddField("selectvalue", selectvalue);
        WWW www = new WWW(address, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error :" + www.error);
        }
        else
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(www.text);
                JsonData jd = JsonMapper.ToObject(xmlDoc.InnerText);
                jd = jd[table];
                Debug.Log(DebugLog + "更新 POST请求成功 ");
            }
            catch (System.Exception ex)
            {

                Debug.Log(DebugLog + ":" + ex.Message);
            }
        }
    }

    /// <summary>
    /// Posts cols and colsvalues to the Delete action. The outcome is only logged and no result is
    /// kept.
    /// </summary>
    public static IEnumerator MySqlDelete(string Url, string table, string col, string values)
    {

        string address = Url + "Delete"; //定义地址  
        WWWForm form = new WWWForm();
        form.AddField("tableName", table);
        form.AddField("cols", col);
        form.AddField("colsvalues", values);
        WWW www = new WWW(address, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error :" + www.error);
        }
        else
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(www.text);
                JsonData jd = JsonMapper.ToObject(xmlDoc.InnerText);
                jd = jd[table];
                Debug.Log("删除 POST请求成功 ");
            }
            catch (System.Exception ex)
            {

                Debug.Log(ex.Message);
            }
        }
    }

    /// <summary>
    /// Same as the delete above, with DebugLog placed before both log messages.
    /// </summary>
    public static IEnumerator MySqlDelete(string Url, string table, string col, string values, string DebugLog)
    {

        string address = Url + "Delete"; //定义地址  
        WWWForm form = new WWWForm();
        form.AddField("tableName", table);
        form.AddField("cols", col);
        form.AddField("colsvalues", values);
        WWW www = new WWW(address, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("error :" + www.error);
        }
        else
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(www.text);
                JsonData jd = JsonMapper.ToObject(xmlDoc.InnerText);
                jd = jd[table];
                Debug.Log(DebugLog + "删除 POST请求成功 ");
            }
            catch (System.Exception ex)
            {

                Debug.Log(DebugLog + ":" + ex.Message);
            }
        }
    }


    /// <summary>
    /// Sends the whole SQL string to ExecuteQuery. cols is the '~'-separated list of keys copied
    /// from each result row, so it must match the column names the service returns for that query.
    /// </summary>
    public static IEnumerator MySqlExecuteQuery(string Url, string cols, string SqlExecute)
    {
        string address = Url + "ExecuteQuery";
        WWWForm form = new WWWForm();
        form.AddField("sqlString", SqlExecute);
        WWW www = new WWW(address, form);
        yield return www;
        if (www.error != null)
        {
            SelectTable = new ArrayList();
            Debug.Log("error :" + www.error);
        }
        else
        {
            try
            {
                SelectTable = new ArrayList();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(www.text);
                JsonData jd = JsonMapper.ToObject(xmlDoc.InnerText);
                // This overload also logs the raw reply text before reading the rows.
                Debug.Log(xmlDoc.InnerText);
                // Unlike MySqlSelect, the rows always sit under the key Table, whatever tables the
                // SQL uses.
                jd = jd["Table"];
                for (int i = 0; i < jd.Count; i++)
                {
                    string row = string.Empty;
                    foreach (string item in cols.Split('~'))
                    {

                        row = row + jd[i][item] + '|';
                    }

                    SelectTable.Add(row);
                }
                Debug.Log("Execute POST请求成功 ");
            }
            catch (System.Exception ex)
            {

                Debug.Log(ex.Message);
            }
        }
    }
    /// <summary>
    /// Same as the ExecuteQuery call above, with DebugLog labelling the messages. The raw reply is
    /// not logged on success.
    /// </summary>
    public static IEnumerator MySqlExecuteQuery(string Url, string cols, string SqlExecute, string DebugLog)
    {
        string address = Url + "ExecuteQuery";
        WWWForm form = new WWWForm();
        form.AddField("sqlString", SqlExecute);
        WWW www = new WWW(address, form);
        yield return www;
        if (www.error != null)
        {
            SelectTable = new ArrayList();
            Debug.Log("error :" + www.error);
        }
        else
        {
            try
            {
                SelectTable = new ArrayList();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(www.text);
                JsonData jd = JsonMapper.ToObject(xmlDoc.InnerText);
                jd = jd["Table"];
                for (int i = 0; i < jd.Count; i++)
                {
                    string row = string.Empty;
                    foreach (string item in cols.Split('~'))
                    {

                        row = row + jd[i][item] + '|';
                    }

                    SelectTable.Add(row);
                }
                Debug.Log(DebugLog + "Execute POST请求成功 ");
            }
            catch (System.Exception ex)
            {
                // On a parse failure, this overload also logs the SQL that was sent.
                Debug.Log(SqlExecute);
                Debug.Log(DebugLog +":"+ ex.Message);
            }
        }
    }
}
