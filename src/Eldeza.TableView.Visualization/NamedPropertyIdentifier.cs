/*
 * Pairs a name with a family field id in hierarchy.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.Visualization;

public readonly record struct NamedPropertyIdentifier(
    string Name,
    FamilyFieldIdInHierarchy FamilyFieldIdInHierarchy);
