using System;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetInstanceValue;

/// <summary>
/// Gives the setter of instance values of a type.
/// </summary>
internal interface IConcurrentInstanceValueSetterProvider
{
    IInstanceValueSetter GetSetter(Type valueType);
}
