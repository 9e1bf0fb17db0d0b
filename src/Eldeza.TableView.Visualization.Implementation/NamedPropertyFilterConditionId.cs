/*
 * Pairs a family id with a name for a property filter condition.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.Visualization.Implementation;

internal sealed record NamedPropertyFilterConditionId(FamilyId Id, string Name);
