using System;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

/// <summary>
/// Gives the property instance creator of each value type the type definition schema holds.
/// </summary>
internal interface IConcurrentPropertyInstanceCreatorsProvider
{
    ConstantDictionary<Type, IPropertyInstanceCreator> PropertyInstanceCreators { get; }
}
