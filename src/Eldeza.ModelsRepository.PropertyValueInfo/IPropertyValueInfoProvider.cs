using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PropertyValueInfo;

/// <summary>
/// Gives what is known of a family property's values without an object: their type and the values
/// allowed (written from Eldeza.FamiliesExplorer's, Eldeza.TableView.DataProvider's and Eldeza.ServerUtils's callers and implementations).
/// </summary>
public interface IPropertyValueInfoProvider
{
    /// <summary>
    /// The type of the property's values; false for a family or property not known.
    /// </summary>
    bool TryProvidePropertyValueType(FamilyFieldIdInHierarchy familyFieldIdInHierarchy, [MaybeNullWhen(false)] out Type type);

    /// <summary>
    /// The values the property allows; false when it allows any.
    /// </summary>
    bool TryProvideRangeValidValues(FamilyFieldIdInHierarchy familyFieldIdInHierarchy, [MaybeNullWhen(false)] out RangeValues rangeValues);
}
