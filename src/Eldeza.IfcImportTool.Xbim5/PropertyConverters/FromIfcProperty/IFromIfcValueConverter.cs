using Xbim.Ifc4.Interfaces;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty;

/// <summary>
/// Turns an IFC value of <see cref="IValueConverter.FromType" /> into a program value of
/// <see cref="ToType" />.
/// </summary>
internal interface IFromIfcValueConverter : IValueConverter
{
    Type ToType { get; }

    /// <summary>
    /// A null value gives the converter's default; the unit, or else the project unit, scales
    /// measures.
    /// </summary>
    object? Convert(IIfcValue? value, IIfcUnit? unit, UnitFactorProvider unitFactorProvider);
}
