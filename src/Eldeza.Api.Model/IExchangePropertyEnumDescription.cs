using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Model;

/// <summary>
/// An enumeration property: its values are kept as custom enumeration values.
/// </summary>
public interface IExchangePropertyEnumDescription<T> : IExchangePropertyDescription<CustomEnumValue>
    where T : Enum
{
}
