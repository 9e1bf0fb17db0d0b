/*
 * Computes a table view tree for one profile in two stages. The injected filters applier first
 * narrows the instances by the profile's filters. The injected builder then turns only the
 * surviving instances into the tree. One instance is shared per matching project lifetime scope,
 * and it keeps no state between calls.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.TableView.DataProvider.Data;
using Eldeza.TableView.DataProvider.Tree;

namespace Eldeza.TableView.DataProvider;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewTreeStructureCalculator : IConcurrentTableViewTreeStructureCalculator
{
	private readonly IConcurrentTableViewProfileFiltersApplier _profileFiltersApplier;
	private readonly IConcurrentTableViewTreeStructureBuilder _treeStructureBuilder;

	public ConcurrentTableViewTreeStructureCalculator(
		IConcurrentTableViewProfileFiltersApplier profileFiltersApplier,
		IConcurrentTableViewTreeStructureBuilder treeStructureBuilder)
	{
		Guard.ThrowIf.Argument.IsNull(profileFiltersApplier);
		Guard.ThrowIf.Argument.IsNull(treeStructureBuilder);

		_profileFiltersApplier = profileFiltersApplier;
		_treeStructureBuilder = treeStructureBuilder;
	}

	#region IConcurrentTableViewTreeStructureCalculator Members

	public TableViewTreeStructure Calculate(
		ProductId profileProductId,
		TableViewProfile profile,
		InstancesCollection instances,
		IPropertyValueInfoProvider valueInfoProvider,
		CancellationToken cancellationToken)
	{
		// The product id must be non-empty, and it reaches the builder in untyped form.
		Guard.ThrowIf.Argument.IsStructNotInitialized(!profileProductId.IsEmpty(), nameof(profileProductId));
		Guard.ThrowIf.Argument.IsNull(profile);
		Guard.ThrowIf.Argument.IsNull(instances);
		Guard.ThrowIf.Argument.IsNull(valueInfoProvider);

		// The same cancellation token goes to both stages, so cancellation can stop either the
		// filtering or the building.
		var filteredInstances = _profileFiltersApplier.Apply(instances, profile, cancellationToken);
		var table = _treeStructureBuilder.Build(profileProductId.AsUntyped(), profile, filteredInstances, valueInfoProvider, cancellationToken);
		return table;
	}

	#endregion
}
