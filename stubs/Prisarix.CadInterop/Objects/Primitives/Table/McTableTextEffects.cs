// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the effects of a table cell's text.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// Lines drawn with a cell's text.
    /// </summary>
    [System.Flags]
    public enum McTableTextEffects
    {
        None = 0,
        Underline = 1 << 0,
        Overline = 1 << 1,
        Strikethrough = 1 << 2,
    }
}
