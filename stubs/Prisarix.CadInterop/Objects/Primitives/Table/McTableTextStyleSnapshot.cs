// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a text style of a table entity.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// A text style the table's cells name; the text size in millimetres, the obliquing angle in radians.
    /// </summary>
    public sealed record McTableTextStyleSnapshot(
        string Name,
        string FontFileName,
        string BigFontFileName,
        double TextSize,
        double XScale,
        double ObliquingAngle,
        string TrueTypeFontName,
        bool Bold,
        bool Italic,
        int Charset,
        int PitchAndFamily);
}
