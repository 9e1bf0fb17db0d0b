// Stand-in for the CAD host's interop library (Prisarix.CadInterop): what a multi-line text is made from.
namespace Prisarix.CadInterop.Objects.Primitives.MText
{
    /// <summary>
    /// A multi-line text's contents, style and placement, in drawing units.
    /// </summary>
    public sealed class MTextData
    {
        public MTextData(string text, ObjectId textStyleId)
        {
            Text = text;
            TextStyleId = textStyleId;
        }

        public string Text { get; }

        public ObjectId TextStyleId { get; }

        public double? Width { get; set; }

        public double? Height { get; set; }

        public double TextHeight { get; set; }

        public double? BackgroundScaleFactor { get; set; }

        public CadPoint3D Location { get; set; }

        public CadVector3D Normal { get; set; }

        public CadVector3D Direction { get; set; }

        public AttachmentPoint AttachmentPoint { get; set; }

        public bool BackgroundFill { get; set; }
    }
}
