namespace Launcher
{
    /// <summary>
    /// Point d'entrée du protecteur au démarrage : il n'a plus rien à faire
    /// </summary>
    internal static class Startup
    {
        public static void Initialize()
        {
        }
    }
}
