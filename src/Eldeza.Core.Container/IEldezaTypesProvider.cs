/*
 * Describes the scanned assemblies and their types, plus queries that each return a chainable
 * TypeEnumeration. EldezaTypesProviderBase implements it by loading all types once; the Type
 * overload of TypesWithBase is the non-generic form of the same filter.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Core.Container
{
    public interface IEldezaTypesProvider
    {
        ConstantList<System.Reflection.Assembly> Assemblies { get; }
        ConstantList<System.Type> Types { get; }

        TypeEnumeration EnumerateTypes();
        TypeEnumeration TypesWithAttribute<TAttribute>() where TAttribute : System.Attribute;

        TypeEnumeration TypesWithBase<TBase>();

        TypeEnumeration TypesWithBase(System.Type baseType);
    }
}
