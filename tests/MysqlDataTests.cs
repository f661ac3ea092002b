/*
 * Runs MysqlData's coroutines against the web service and reads their results from the static
 * MysqlData.SelectTable, where each row is one string with every value followed by '|'. Db.Reset
 * in the constructor gives each test the same starting rows.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class MysqlDataTests
{
    class Caller : MonoBehaviour { }

    public MysqlDataTests()
    {
        Db.Reset();
    }

    /// <summary>Runs a MysqlData call from a script on the frame loop and answers what it selected.</summary>
    static ArrayList Run(IEnumerator call)
    {
        // This is cleared first so that a call which selects nothing cannot pass with the rows of
        // an earlier call.
        MysqlData.SelectTable = null;
        new GameObject("caller").AddComponent<Caller>().StartCoroutine(call);
        // Frames of 0.05 s are run until the engine is idle, which lets the request and its answer
        // complete.
        Engine.RunUntilIdle(0.05f);
        return MysqlData.SelectTable;
    }

    static ArrayList Customer(string id)
    {
        return Run(MysqlData.MySqlSelect(GbValue.WSIP, "customer", "name,group_id", "name~group_id", "id", "=", id));
    }

    [Fact]
    public void CallsReadBackWhatOtherCallsInsertedUpdatedAndDeleted()
    {
        // Insert values are joined with '_', so this row holds id 100, customer 9 and 500 steps.
        // The date comes back with a time part added.
        Run(MysqlData.MySqlInsert(GbValue.WSIP, "customer_step", "100_9_500_300_20_10_2026-12-01"));
        Assert.Equal(new[] { "9|500|2026-12-01 00:00:00|" }, Run(MysqlData.MySqlSelect(GbValue.WSIP, "customer_step", "*", "customer_id~daily_step_count~created_date", "id", "=", "100")).ToArray());

        // The name holds a space and a quote and must come back unchanged.
        Run(MysqlData.MySqlInsert(GbValue.WSIP, "customer", "id~name~group_id", "50_李四 ' x_1"));
        Assert.Equal(new[] { "李四 ' x|1|" }, Customer("50").ToArray());

        Run(MysqlData.MySqlUpdate(GbValue.WSIP, "customer", "name~group_id", "王五_2", "id", "50"));
        Assert.Equal(new[] { "王五|2|" }, Customer("50").ToArray());

        // Delete matches on every listed column, here id 50 and name 王五.
        Run(MysqlData.MySqlDelete(GbValue.WSIP, "customer", "id~name", "50_王五"));
        Assert.Empty(Customer("50"));
    }

    [Fact]
    public void ExecuteQueryNumbersARepeatedColumnName()
    {
        Db.Execute("INSERT INTO customer (id, name, group_id) VALUES (1, 'a', 7); INSERT INTO `group` (id, name) VALUES (7, 'g')");
        // The third column repeats "name", so it comes back as name1, which is what the column
        // list asks for.
        ArrayList rows = Run(MysqlData.MySqlExecuteQuery(GbValue.WSIP, "id~name~name1", "SELECT c.id, c.name, g.name FROM customer c JOIN `group` g ON g.id = c.group_id"));
        Assert.Equal(new[] { "1|a|g|" }, rows.ToArray());
    }

    [Fact]
    public void AFailingStatementIsLoggedAndSelectsNoRows()
    {
        Assert.Empty(Run(MysqlData.MySqlExecuteQuery(GbValue.WSIP, "id", "SELECT id FROM no_such_table")));
        // A failing statement gets status 500, logged as "error :500" with the database message.
        Assert.Contains(Db.Logs, l => l.StartsWith("error :500") && l.Contains("no_such_table"));
    }
}
