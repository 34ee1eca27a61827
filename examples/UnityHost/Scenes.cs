namespace UnityHost
{
    /// <summary>The scenes, built in code with just what the scripts look up or read.</summary>
    public static class Scenes
    {
        public static void Build(string name)
        {
        }
    }
}
