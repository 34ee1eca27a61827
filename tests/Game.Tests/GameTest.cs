using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityHost;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh player with an empty data folder of its own, and plays
/// through the start's own commands.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Data = Directory.CreateTempSubdirectory("game-test").FullName;

    protected GameTest()
    {
        Fresh();
    }

    public void Dispose()
    {
        Directory.Delete(Data, true);
    }

    /// <summary>A new run of the player, as a new process of the start would be: the game's
    /// statics as at process start (several games run in this one process).</summary>
    protected void Fresh()
    {
        ResetStatics();
        Host.Fresh(Data);
    }

    private static void ResetStatics()
    {
        string[] outside = { "UnityEngine", "BestHTTP", "anysdk" };
        foreach (Type type in typeof(GameGlobal).Assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition || type.Name.Contains('<') || outside.Any(n => type.Namespace != null && type.Namespace.StartsWith(n))) continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            if (type.TypeInitializer == null) continue;
            // Reflection no longer runs a type initializer twice; a call from IL does.
            DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
            ILGenerator il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
    }

    /// <summary>Runs the start's commands and returns what was printed meanwhile.</summary>
    protected static string Run(params string[] commands)
    {
        return Capture(delegate { foreach (string command in commands) Program.Run(command); });
    }

    protected static string Capture(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return output.ToString();
    }

    /// <summary>Loads the game as the start does and clicks through the opening comic.</summary>
    protected static string StartGame()
    {
        Engine.LoadScene("Loading");
        return Run("wait 4", "click ChangeCartoonBtn_Next", "wait 3", "click ChangeCartoonBtn_Next", "wait 1.5");
    }

    /// <summary>Marks the guide sequences done (1) or not (0) and ends the step on show.</summary>
    protected static void Guides(params int[] done)
    {
        GameGlobal.curPlayer.Guides = done;
        GuideCtrl.Instance.CompleteGuide(GuideType.Null);
        GameCtrl.Instance.UnLockMenu();
    }

    protected static void NoGuides()
    {
        Guides(1, 1, 1, 1, 1);
    }

    protected static T Find<T>(string path)
    {
        return GameObject.Find(path).GetComponent<T>();
    }

    protected static string Text(string path)
    {
        return Find<UILabel>(path).text;
    }

    /// <summary>The text without NGUI's colour codes.</summary>
    protected static string Plain(string text)
    {
        return System.Text.RegularExpressions.Regex.Replace(text, @"\[([0-9a-fA-F]{6}|-)\]", "");
    }
}
