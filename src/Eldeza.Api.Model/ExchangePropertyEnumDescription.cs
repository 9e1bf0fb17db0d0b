using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model;

/// <summary>
/// An exchange property description for a property whose value is an enum.
/// </summary>
public sealed class ExchangePropertyEnumDescription<T> : ExchangePropertyDescription<CustomEnumValue>, IExchangePropertyEnumDescription<T>
    where T : Enum
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ExchangePropertyEnumDescription{T}"/> class.
    /// The allowed values are taken from enum <typeparamref name="T"/>.
    /// </summary>
    public ExchangePropertyEnumDescription(string id, string name, string categoryName, string clarification)
        : base(id, name, categoryName, clarification, EnumHelper.GetEnumValues<T>())
    {
        Guard.ThrowIf.Argument.IsNull(clarification);
        Guard.ThrowIf.Argument.IsNull(categoryName);
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(id);
    }
}
