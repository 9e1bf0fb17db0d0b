using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;

/// <summary>
/// Reads of an object's property values over nested field ids.
/// </summary>
public static class ObjectWithEveryFamilyExtensions
{
    /// <summary>
    /// Reads each id of the chain on the object the previous one references; false when a value is missing or an
    /// inner value references no object. The last value is given without its reference object.
    /// </summary>
    public static bool TryGetPropertyValue(this IObjectWithEveryFamily objectWithEveryFamily, NestedFamilyFieldIdInHierarchy nestedFieldId,
        [MaybeNullWhen(false)] out object value)
    {
        Guard.ThrowIf.Argument.IsNull(objectWithEveryFamily);
        Guard.ThrowIf.Argument.IsNull(nestedFieldId);

        value = null;
        var current = objectWithEveryFamily;
        foreach (var fieldId in nestedFieldId)
        {
            if (value is not null && (value is not ValueWithReferenceObject { ReferenceObject: { } reference } || !reference.TryGet(out current)))
            {
                value = null;
                return false;
            }

            if (!current.FamiliesPropertyValuesProvider.TryGetValue(fieldId, out value))
            {
                return false;
            }
        }

        value = value is ValueWithReferenceObject valueWithReference ? valueWithReference.Value : value;
        return value is not null;
    }
}
