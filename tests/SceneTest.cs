using System.Linq;
using UnityEngine;

/// <summary>A test through the start's scene, with the sample data, by the commands a user types.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Db.Reset("stubs/WebService/sample.sql");
        Scene.Build();
        Engine.RunUntilIdle(Host.Frame);
    }

    protected static string Run(params string[] lines)
    {
        return string.Join("\n", lines.Select(Host.Execute).Where(o => o.Length > 0));
    }
}
