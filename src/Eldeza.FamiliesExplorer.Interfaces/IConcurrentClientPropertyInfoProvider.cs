using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyValueInfo;

namespace Eldeza.FamiliesExplorer.Interfaces;

/// <summary>
/// Names the properties of the project's families and tells their value types (written from Eldeza.FamiliesExplorer's
/// class and the callers in Eldeza.TableView.Visualization, Eldeza.TableView.DataVisualisation and Eldeza.TableView.Visualization.Implementation).
/// </summary>
public interface IConcurrentClientPropertyInfoProvider
{
    /// <summary>
    /// The value types and allowed values of the project's family properties.
    /// </summary>
    IPropertyValueInfoProvider ValueInfoProvider { get; }

    /// <summary>
    /// "Family.Property" with its location's suffix; false for a family or property not known.
    /// </summary>
    bool TryProvideName(FamilyFieldIdInHierarchy familyFieldIdInHierarchy, [MaybeNullWhen(false)] out string name);

    /// <summary>
    /// Each level's name joined by ':'; false when one level is not known.
    /// </summary>
    bool TryProvideName(NestedFamilyFieldIdInHierarchy nestedFamilyFieldIdInHierarchy, [MaybeNullWhen(false)] out string name);

    /// <summary>
    /// Whether the family and property are known.
    /// </summary>
    bool IsIdentifierValid(FamilyFieldIdInHierarchy familyFieldIdInHierarchy);
}
