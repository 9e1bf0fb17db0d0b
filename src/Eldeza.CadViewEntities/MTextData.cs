using Eldeza.CadPlatform.Drawing;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.Common.Guard;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Mutable settings for a single MText. Defaults are origin location, Z normal, X direction,
/// top-left attachment and 10 mm text height. Text is fixed at construction and must not be null.
/// </summary>
public sealed class MTextData
{
    public Position3D Location { get; set; } = Position3D.Zero;
    public Vector3 Normal { get; set; } = Vector3.ZAxis;
    public Vector3 Direction { get; set; } = Vector3.XAxis;
    public AttachmentPoint AttachmentPoint { get; set; } = AttachmentPoint.TopLeft;
    private Length _textHeight = Length.CreateOrThrow(Meter.FromMillimeter(10d));
    public TextStyle? TextStyle { get; set; }
    public string Text { get; }
    public MTextData(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Text = text;
    }

    /// <summary>
    /// Maximum drawn line length before wrapping around. Has no effect if
    /// <see cref="Height"/> is set.<br/>
    /// Leave null if not needed
    /// </summary>
    public Distance? Width { get; set; }

    /// <summary>
    /// Maximum height before scrolling. Has no effect if <see cref="Width"/> is not set.<br/>
    /// Leave null if not needed
    /// </summary>
    public Distance? Height { get; set; }

    /// <summary>
    /// Notionally, the height of uppercase characters
    /// </summary>
    public Length TextHeight
    {
        get => _textHeight;
        // Rejects null so TextHeight always holds a value, which the creator scales without
        // checking.
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _textHeight = value;
        }
    }

    /// <summary>
    /// Specifies scale of background relative to text size.<br/>
    /// Leave null if background isn't needed
    /// </summary>
    public double? BackgroundScaleFactor { get; set; }

    /// <summary>
    /// If true, accepts and records <see cref="BackgroundScaleFactor"/>. Otherwise, ignores and sets it to 0
    /// </summary>
    public bool BackgroundFill { get; set; }
}
