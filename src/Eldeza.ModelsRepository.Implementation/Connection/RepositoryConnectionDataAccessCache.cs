/*
 * Keeps objects keyed by InstanceId and data descriptors keyed by RepositoryObjectId in two
 * separate dictionaries, so later lookups through the same connection can reuse what was already
 * built.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Implementation.Connection;

/// <summary>
/// Objects and data descriptors already built by one connection's data access, by id. The first
/// entry of an id stays.
/// </summary>
internal sealed class RepositoryConnectionDataAccessCache
{
    private readonly Dictionary<InstanceId, IRepositoryObject> _objects = new();
    private readonly Dictionary<RepositoryObjectId, IDataDescriptor> _descriptors = new();

    public void AddObject(InstanceId id, IRepositoryObject repositoryObject)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObject);

        // TryAdd returns false on a duplicate id instead of throwing, and that result is dropped,
        // so a second add is a silent no-op.
        _objects.TryAdd(id, repositoryObject);
    }

    /// <summary>
    /// Returns false, with a null out value, when the id was never added.
    /// </summary>
    public bool TryGetObject(InstanceId id, [MaybeNullWhen(false)] out IRepositoryObject repositoryObject) =>
        _objects.TryGetValue(id, out repositoryObject);

    public void AddDescriptor(RepositoryObjectId id, IDataDescriptor descriptor)
    {
        Guard.ThrowIf.Argument.IsNull(descriptor);

        _descriptors.TryAdd(id, descriptor);
    }

    public bool TryGetDescriptor(RepositoryObjectId id, [MaybeNullWhen(false)] out IDataDescriptor descriptor) =>
        _descriptors.TryGetValue(id, out descriptor);
}
