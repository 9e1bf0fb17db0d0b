using System;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetValue;

/// <summary>
/// Gives the setter of values of a type.
/// </summary>
internal interface IConcurrentValueSetterProvider
{
    IValueSetter GetSetter(Type valueType);
}
