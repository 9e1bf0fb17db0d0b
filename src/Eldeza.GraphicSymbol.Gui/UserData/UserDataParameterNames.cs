/*
 * Holds the constant key strings for recent symbols and the select window settings.
 */
namespace Eldeza.GraphicSymbol.Gui.UserData
{
    internal static class UserDataParameterNames
    {
        public const string RecentGraphicSymbolsKey = "RecentGraphicSymbolsInProjects";

        public const string GraphicSymbolSelectWindowSettingsKey = "GraphicSymbolSelectWindowSettings";
    }
}
