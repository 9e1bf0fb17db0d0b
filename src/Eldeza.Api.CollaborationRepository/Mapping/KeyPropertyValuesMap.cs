/*
 * A PropertyValuesMap subtype that gives key property values their own type, separate from other
 * property values.
 */
using Eldeza.Api.Model;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal sealed class KeyPropertyValuesMap : PropertyValuesMap
{
    public KeyPropertyValuesMap(IReadOnlyExchangePropertyValues values) : base(values)
    {
        Guard.ThrowIf.Argument.IsNull(values);
    }
}
