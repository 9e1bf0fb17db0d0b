/*
 * Holds the formatting of one table cell as an immutable record. Text style name, text height and
 * both alignments are fixed through the constructor, and every other setting is supplied with an
 * object initializer or a with expression. Each public property reads its private readonly field,
 * so the equality generated for the record compares these fields one by one. Nullable settings
 * stay null when the initializer leaves them out, which lets callers tell an omitted setting apart
 * from an explicit value.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider;

public sealed record TableCellStyle
{
    private readonly string _textStyleName;
    private readonly Distance _textHeight;
    private readonly TableHorizontalAlignment _horizontalAlignment;
    private readonly TableVerticalAlignment _verticalAlignment;
    private readonly TableHorizontalFit _horizontalFit;
    private readonly TableVerticalFit _verticalFit;
    private readonly Color _textColor;
    private readonly Color _fillColor;
    private readonly TableCellBorder _leftBorder;
    private readonly TableCellBorder _topBorder;
    private readonly TableCellBorder _rightBorder;
    private readonly TableCellBorder _bottomBorder;
    /// <summary>
    /// Fields from here down are nullable, so an omitted setting is null rather than a value. The
    /// non-nullable fields above hold their type's default when no initializer sets them.
    /// </summary>
    private readonly PositiveScalar? _textWidthFactor;
    private readonly Distance? _textIndent;
    private readonly Distance? _textVerticalIndent;
    private readonly PositiveScalar? _lineSpacingFactor;
    private readonly TableLineWeight? _textWeight;
    private readonly Angle? _textAngle;
    private readonly Angle? _textOblique;
    private readonly TableTextEffects? _textEffects;
    private readonly bool? _wipeout;
    private readonly bool? _placeBelow;
    private readonly bool? _enabled;

    /// <summary>
    /// Only textStyleName is checked here: a null name throws before any field is set, so a
    /// constructed style always has a name. The other three arguments are stored as given.
    /// </summary>
    public TableCellStyle(string textStyleName, Distance textHeight, TableHorizontalAlignment horizontalAlignment, TableVerticalAlignment verticalAlignment)
    {
        Guard.ThrowIf.Argument.IsNull(textStyleName);
        _textStyleName = textStyleName;
        _textHeight = textHeight;
        _horizontalAlignment = horizontalAlignment;
        _verticalAlignment = verticalAlignment;
    }

    public string TextStyleName => _textStyleName;
    public Distance TextHeight => _textHeight;
    public TableHorizontalAlignment HorizontalAlignment => _horizontalAlignment;
    public TableVerticalAlignment VerticalAlignment => _verticalAlignment;
    /// <summary>
    /// Init accessors can write the readonly fields only during construction, in an object
    /// initializer or in a with expression, so the style cannot change afterwards.
    /// </summary>
    public TableHorizontalFit HorizontalFit { get => _horizontalFit; init => _horizontalFit = value; }
    public TableVerticalFit VerticalFit { get => _verticalFit; init => _verticalFit = value; }
    public Color TextColor { get => _textColor; init => _textColor = value; }
    public Color FillColor { get => _fillColor; init => _fillColor = value; }
    public TableCellBorder LeftBorder { get => _leftBorder; init => _leftBorder = value; }
    public TableCellBorder TopBorder { get => _topBorder; init => _topBorder = value; }
    public TableCellBorder RightBorder { get => _rightBorder; init => _rightBorder = value; }
    public TableCellBorder BottomBorder { get => _bottomBorder; init => _bottomBorder = value; }
    public PositiveScalar? TextWidthFactor { get => _textWidthFactor; init => _textWidthFactor = value; }
    public Distance? TextIndent { get => _textIndent; init => _textIndent = value; }
    public Distance? TextVerticalIndent { get => _textVerticalIndent; init => _textVerticalIndent = value; }
    public PositiveScalar? LineSpacingFactor { get => _lineSpacingFactor; init => _lineSpacingFactor = value; }
    public TableLineWeight? TextWeight { get => _textWeight; init => _textWeight = value; }
    public Angle? TextAngle { get => _textAngle; init => _textAngle = value; }
    public Angle? TextOblique { get => _textOblique; init => _textOblique = value; }
    public TableTextEffects? TextEffects { get => _textEffects; init => _textEffects = value; }
    public bool? Wipeout { get => _wipeout; init => _wipeout = value; }
    public bool? PlaceBelow { get => _placeBelow; init => _placeBelow = value; }
    public bool? Enabled { get => _enabled; init => _enabled = value; }
    /// <summary>
    /// Unlike the other properties, this one uses a compiler-generated backing field, which still
    /// takes part in record equality and in with copies.
    /// </summary>
    public TableCellValueFormat? ValueFormat { get; init; }
}
