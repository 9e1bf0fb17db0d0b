// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a multi-line text made for drawing.
namespace Prisarix.CadInterop.Objects.Primitives.MText
{
    /// <summary>
    /// A laid-out multi-line text; its size is the data's width and height, or one text height per line.
    /// </summary>
    public sealed class MTextCookie
    {
        public MTextCookie(MTextData data)
        {
            Data = data;
        }

        public MTextData Data { get; }

        public double ActualWidth() => Data.Width ?? 0;

        public double ActualHeight() => Data.Height ?? Data.TextHeight * Data.Text.Split('\n').Length;
    }
}
