using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and reads what the scripts print.</summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();

    protected SceneTest()
    {
        Engine.Reset();
        Console.SetOut(Output);
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>What the inspector does when one of a component's context menu items is chosen.</summary>
    protected static void ContextMenu(object target, string item) =>
        target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Single(m => m.GetCustomAttribute<ContextMenuAttribute>()?.menuItem == item).Invoke(target, null);

    /// <summary>The save as a new SaveManager reads it back.</summary>
    protected static SaveState Reloaded()
    {
        UnityEngine.Object.Destroy(SaveManager.Instance.gameObject);
        return SaveManager.Instance.state;
    }
}
