/*
 * Exposes the object inheritor types as one ConstantList of Type, read through a single property.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadPlatform.Implementation.CadObjectInheritors;

internal interface IConcurrentCadDbObjectInheritorsProvider
{
    /// <summary> Типы объектов чертежа</summary>
    ConstantList<Type> ObjectInheritorTypes { get; }
}
