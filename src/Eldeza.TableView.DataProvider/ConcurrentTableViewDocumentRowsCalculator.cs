/*
 * Produces the document rows for a set of instances in two stages: the instances are first
 * arranged into a table view tree for the given profile and product, and that tree is then
 * flattened into rows; the same cancellation token is passed to both stages so either can stop the
 * work.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.TableView.DataProvider.Data;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Рассчитывает строки документа таблицы документа.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewDocumentRowsCalculator : IConcurrentTableViewDocumentRowsCalculator {
    private readonly IConcurrentTableViewTreeStructureCalculator _treeStructureCalculator;
    private readonly IConcurrentTableViewDocumentRowsBuilder _documentRowsBuilder;

    public ConcurrentTableViewDocumentRowsCalculator(
            IConcurrentTableViewTreeStructureCalculator treeStructureCalculator,
            IConcurrentTableViewDocumentRowsBuilder documentRowsBuilder) {
        Guard.ThrowIf.Argument.IsNull(treeStructureCalculator);
        Guard.ThrowIf.Argument.IsNull(documentRowsBuilder);

        _treeStructureCalculator = treeStructureCalculator;
        _documentRowsBuilder = documentRowsBuilder;
    }

    /// <inheritdoc />.
    public TableViewDocumentRows Calculate(
            ProductId profileProductId,
            TableViewProfile profile,
            InstancesCollection instances,
            IPropertyValueInfoProvider valueInfoProvider,
            CancellationToken cancellationToken) {
        // The guard treats an empty product id like an uninitialized struct and rejects it before
        // any work starts.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!profileProductId.IsEmpty(), nameof(profileProductId));
        Guard.ThrowIf.Argument.IsNull(profile);
        Guard.ThrowIf.Argument.IsNull(instances);
        Guard.ThrowIf.Argument.IsNull(valueInfoProvider);
            
        // The tree is built in full before any row is produced, so the builder sees the final
        // grouping.
        var structure = _treeStructureCalculator.Calculate(profileProductId, profile, instances, valueInfoProvider, cancellationToken);
        return _documentRowsBuilder.Build(structure, cancellationToken);
    }
}
