using UnityHost;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests;

/// <summary>Each test starts a fresh player with an empty data folder of its own.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Data = Directory.CreateTempSubdirectory("game-test").FullName;

    protected GameTest() { Host.Fresh(Data); }

    public void Dispose() { Directory.Delete(Data, true); }
}
