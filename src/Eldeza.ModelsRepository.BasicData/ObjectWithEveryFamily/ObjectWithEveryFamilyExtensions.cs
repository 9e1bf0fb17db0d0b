using System;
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

    /// <summary>
    /// The field's value on the object the id's family location names: the object itself (Self, or
    /// SpecificLevel 0), its parent at that level (SpecificLevel), the nearest of the object and its
    /// parents that has it (AnyLevel), or of its parents only (ParentAnyLevel). A referenced object's
    /// value is given as its value alone unless <paramref name="keepReferenceObject"/>.
    /// </summary>
    public static bool TryGetPropertyValueInHierarchy(this IObjectWithEveryFamily objectWithEveryFamily, FamilyFieldIdInHierarchy fieldId,
        [MaybeNullWhen(false)] out object value, bool keepReferenceObject)
    {
        Guard.ThrowIf.Argument.IsNull(objectWithEveryFamily);
        Guard.ThrowIf.Argument.IsNull(fieldId);

        if (objectWithEveryFamily.TryFindInHierarchy(fieldId.FamilyLocation,
                current => current.FamiliesPropertyValuesProvider.TryGetValue(fieldId, out var found) ? found : null,
                out _, out var foundValue))
        {
            value = !keepReferenceObject && foundValue is ValueWithReferenceObject withReference ? withReference.Value! : foundValue;
            return value is not null;
        }

        value = null;
        return false;
    }

    /// <summary>
    /// The first of the object and its parents, as the location names them (the object itself at level 0, its parent at
    /// each further level: Self, a SpecificLevel, the nearest at AnyLevel, the nearest parent at ParentAnyLevel), on which
    /// <paramref name="tryGet"/> finds something, with what it found.
    /// </summary>
    public static bool TryFindInHierarchy<T>(this IObjectWithEveryFamily objectWithEveryFamily, FamilyLocationInHierarchy location,
        Func<IObjectWithEveryFamily, T?> tryGet, [MaybeNullWhen(false)] out IObjectWithEveryFamily owner, [MaybeNullWhen(false)] out T found)
        where T : class
    {
        Guard.ThrowIf.Argument.IsNull(objectWithEveryFamily);
        Guard.ThrowIf.Argument.IsNull(tryGet);

        IObjectWithEveryFamily? current = objectWithEveryFamily;
        uint level = 0;
        while (current is not null)
        {
            var looked = location.Location switch
            {
                FamilyLocation.Self => level == 0,
                FamilyLocation.SpecificLevel => level == location.Level,
                FamilyLocation.ParentAnyLevel => level > 0,
                _ => true
            };
            if (looked && tryGet(current) is { } result)
            {
                owner = current;
                found = result;
                return true;
            }

            if (location.Location == FamilyLocation.Self || (location.Location == FamilyLocation.SpecificLevel && level >= location.Level))
            {
                break;
            }

            current = current.TryGetParentObject(out var parent) ? parent : null;
            level++;
        }

        owner = null;
        found = null;
        return false;
    }
}
