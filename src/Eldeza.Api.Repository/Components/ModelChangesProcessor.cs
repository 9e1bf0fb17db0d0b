/*
 * Implements both model change processing and data provider change reactions as no-ops, so model
 * state, version control and local change notifications are all accepted and ignored.
 */
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation.Events;

using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Api.Repository.Components;

[ExcludeFromCodeCoverage]
internal sealed class ModelChangesProcessor : IModelChangesProcessor, IDataProviderChangeReactor
{
    /// <inheritdoc />
    public void ModelStateChanged(ReadOnlyList<ChangeDescription> changeDescriptions) {}
    
    /// <inheritdoc />
    public void VCSChanged() {}

    /// <inheritdoc />
    public void LocalChangesListChanged() {}
}
