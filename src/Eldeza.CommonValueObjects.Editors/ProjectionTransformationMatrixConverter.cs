/*
 * Maps a ProjectionTransformationMatrix to localized camera-direction text and back for a combo
 * box. Convert looks the matrix up among the known projections and falls back to the custom
 * direction when none is equal. It then reports the chosen direction through OnConvert and lets
 * LocalizedEnumConverter produce the text. ConvertBack parses the text into a CameraDirection with
 * the same converter and returns the matrix paired with that direction.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CommonValueObjects.Editors;

public sealed class ProjectionTransformationMatrixConverter : global::System.Windows.Data.IValueConverter
{
    /// <summary>
    /// Ordered direction and matrix pairs; lookups in both directions stop at the first matching
    /// entry.
    /// </summary>
    private readonly ConstantList<global::System.Collections.Generic.KeyValuePair<CameraDirection, ProjectionTransformationMatrix>> _projections;
    private readonly CameraDirection _customCameraDirection;
    private readonly LocalizedEnumConverter _converter;

    /// <summary>
    /// Raised on every Convert of a matrix with the resolved direction, including the custom
    /// fallback. The handler runs before the text is returned, so its effects are in place when the
    /// binding receives that text.
    /// </summary>
    public event global::System.EventHandler<CameraDirection>? OnConvert;

    public ProjectionTransformationMatrixConverter(
        ConstantList<global::System.Collections.Generic.KeyValuePair<CameraDirection, ProjectionTransformationMatrix>> projections,
        CameraDirection customCameraDirection,
        LocalizedEnumConverter converter)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(projections.IsValid);
        Guard.ThrowIf.Argument.IsNull(converter);

        _projections = projections;
        _converter = converter;

        _customCameraDirection = customCameraDirection;
    }

    public object? Convert(object? value, global::System.Type targetType, object? parameter, global::System.Globalization.CultureInfo culture)
    {
        Guard.ThrowIf.Argument.IsNull(culture);
        Guard.ThrowIf.Argument.IsNull(targetType);
        if (value is ProjectionTransformationMatrix matrix)
        {
            // Used when no listed matrix is equal, so an unlisted matrix still displays as the
            // custom direction.
            var direction = _customCameraDirection;
            foreach (var (dir, transfMatrix) in _projections)
            {
                if (matrix.Equals(transfMatrix))
                {
                    direction = dir;
                    break;
                }
            }

            OnConvert?.Invoke(this, direction);
            return _converter.Convert(direction, targetType, parameter, culture);
        }

        return null;
    }

    public object? ConvertBack(object? value, global::System.Type targetType, object? parameter, global::System.Globalization.CultureInfo culture)
    {
        Guard.ThrowIf.Argument.IsNull(culture);
        Guard.ThrowIf.Argument.IsNull(targetType);
        CameraDirection direction;
        if (value is string localizedDirection)
        {
            if (_converter.ConvertBack(localizedDirection, targetType, parameter, culture) is CameraDirection result)
            {
                direction = result;
            }
            else
            {
                // Text that the enum converter does not turn into a CameraDirection maps to no
                // matrix.
                return null;
            }

            foreach (var (dir, trMatrix) in _projections)
            {
                if (dir.Equals(direction))
                {
                    return trMatrix;
                }
            }

            // Reached when the parsed direction has no entry in the list, for example the custom
            // direction when it is not among the projections.
            throw new global::System.ArgumentOutOfRangeException(nameof(direction), direction, "Couldn't find corresponding projection transformation matrix");
        }

        // Non-string input, including null, maps to no matrix.
        return null;
    }
}
