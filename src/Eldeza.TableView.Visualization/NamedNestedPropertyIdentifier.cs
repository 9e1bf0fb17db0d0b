/*
 * Pairs a name with a nested family field id.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.Visualization;

public readonly record struct NamedNestedPropertyIdentifier(
    string Name,
    NestedFamilyFieldIdInHierarchy NestedFamilyFieldIdentifier);
