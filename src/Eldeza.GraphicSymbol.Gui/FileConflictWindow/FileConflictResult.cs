/*
 * Lists the three choices a user can make about a file conflict.
 */
namespace Eldeza.GraphicSymbol.Gui.FileConflictWindow
{
    public enum FileConflictResult
    {
        Replace,
        DoNotReplace,
        LeaveBoth,
    }
}
