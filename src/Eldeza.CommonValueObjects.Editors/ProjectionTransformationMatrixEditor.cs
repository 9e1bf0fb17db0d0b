/*
 * Offers a fixed set of projection matrices as a combo box of localized camera-direction names.
 * The names are built once at construction with the current culture. Each converter it hands out
 * wraps the same projection list and LocalizedEnumConverter. The value converter reports every
 * conversion back, so the custom direction's name is added to the shared item list when the bound
 * matrix matches no projection, and removed once it matches one again.
 */
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Guard = Prisarix.Common.Guard.Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CommonValueObjects.Editors;

public sealed class ProjectionTransformationMatrixEditor : ComboBoxEditor
{
    private readonly ConstantList<global::System.Collections.Generic.KeyValuePair<CameraDirection, ProjectionTransformationMatrix>> _projections;
    private readonly CameraDirection _customCameraDirection;
    /// <summary>
    /// Item list shared with the combo box. It starts with one name per projection, in list order,
    /// and afterwards only ResolvePresenceOfCustomDirection changes it.
    /// </summary>
    private readonly global::System.Collections.ObjectModel.ObservableCollection<string> _availableItems;
    private readonly LocalizedEnumConverter _converter;
    /// <summary>
    /// Computed once, so the Contains, Add and Remove calls in ResolvePresenceOfCustomDirection all
    /// compare against the same string.
    /// </summary>
    private readonly string _localizedCustomCameraDirection;

    public ProjectionTransformationMatrixEditor(
        ConstantList<global::System.Collections.Generic.KeyValuePair<CameraDirection, ProjectionTransformationMatrix>> projections,
        CameraDirection customCameraDirection,
        LocalizedEnumConverter converter)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(projections.IsValid);
        Guard.ThrowIf.Argument.IsNull(converter);

        _projections = projections;
        _customCameraDirection = customCameraDirection;
        _converter = converter;
        _localizedCustomCameraDirection = GetLocalizedDirection(customCameraDirection);

        // The lazy Select in GetLocalizedDirections is enumerated here, so every name is localized
        // during construction.
        _availableItems = new(GetLocalizedDirections(_projections));
    }

    protected override global::System.Collections.IEnumerable CreateItemsSource(global::System.Type propertyType)
    {
        return _availableItems;
    }

    protected override global::System.Windows.Data.IValueConverter CreateTooltipConverter()
    {
        // A separate converter with no OnConvert handler, so tooltip conversions leave the item
        // list untouched.
        return CreateConverter();
    }

    protected override global::System.Windows.Data.IValueConverter CreateValueConverter()
    {
        var converter = CreateConverter();
        // Each value conversion brings the item list in line with the direction just resolved.
        converter.OnConvert += (_, direction) =>
        {
            ResolvePresenceOfCustomDirection(direction);
        };
        return converter;
    }

    private ProjectionTransformationMatrixConverter CreateConverter()
    {
        return new(_projections, _customCameraDirection, _converter);
    }

    private global::System.Collections.Generic.IEnumerable<string> GetLocalizedDirections(
        ConstantList<global::System.Collections.Generic.KeyValuePair<CameraDirection, ProjectionTransformationMatrix>> projections)
    {
        return projections.AsEnumerable().Select(e => GetLocalizedDirection(e.Key));
    }

    private string GetLocalizedDirection(CameraDirection direction)
    {
        // Uses the culture current at the time of the call. A null result fails the guard, which
        // stops construction.
        var converted = (string?)_converter.Convert(direction, typeof(string), null, global::System.Globalization.CultureInfo.CurrentCulture);
        Guard.ThrowIf.Variable.IsNull(converted);
        return converted;
    }

    private void ResolvePresenceOfCustomDirection(CameraDirection direction)
    {
        if (direction == _customCameraDirection)
        {
            // The Contains check stops repeated conversions of unlisted matrices from adding the
            // name twice.
            if (!_availableItems.Contains(_localizedCustomCameraDirection))
            {
                _availableItems.Add(_localizedCustomCameraDirection);
            }
        }
        else
        {
            // Remove on an absent name just returns false, so this can run for every listed
            // direction.
            _availableItems.Remove(_localizedCustomCameraDirection);
        }
    }
}
