using System.Reflection;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Description of one property of a predefined family facade.
/// </summary>
public interface IPredefinedFamilyPropertyDescription : IPropertyDescription
{
    /// <summary>
    /// The facade property the description is made from.
    /// </summary>
    PropertyInfo PropertyInfo { get; }

    /// <summary>
    /// The type the value is stored as.
    /// </summary>
    Type SerializedValueType { get; }
}
