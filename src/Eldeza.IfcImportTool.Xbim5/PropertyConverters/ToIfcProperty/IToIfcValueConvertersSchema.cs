using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty;

/// <summary>
/// The converters to the IFC values of one schema: which IFC types a program type can be written
/// as, and which one is used by default.
/// </summary>
internal interface IToIfcValueConvertersSchema
{
    IfcVersion SchemaVersion { get; }

    ConstantDictionary<Type, Type> DefaultIfcTypeByValueType { get; }

    ConstantDictionary<Type, ConstantList<Type>> IfcTypesByValueType { get; }
}
