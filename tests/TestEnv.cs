using System;
using System.IO;
using Xunit;

// The stand-in engine is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Gives each test its own persistentDataPath, so each starts from a fresh database.</summary>
public static class TestEnv
{
    public static string FreshData()
    {
        string dir = Path.Combine(Path.GetTempPath(), "kkt-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
        return dir;
    }
}
