using System;
using System.Reflection;
using System.Resources;

namespace Eldeza.ResourceHelpers;

/// <summary>
/// Gives the resource manager that holds the localized texts of a type or of a property.
/// </summary>
public interface IConcurrentResourceManagerProvider
{
    /// <summary>
    /// A resources class (a <c>Strings</c> designer) gives its own resources; any other type the
    /// <c>Resources.Strings</c> of the nearest namespace above it.
    /// </summary>
    ResourceManager Provide(Type type);

    /// <summary>
    /// The resource manager of the property's declaring type.
    /// </summary>
    ResourceManager Provide(PropertyInfo property);
}
