/*
 * Keeps an append-only, lock-protected store of program families. AddRange appends under a lock,
 * and GetFamilies returns a constant snapshot taken under the same lock, so the families collected
 * within a project lifetime scope are shared.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils.ProgramRepository.Families;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentStandardFamilyDataProvider :
    IConcurrentStandardFamilyDataProvider, IConcurrentReadWriteStandardFamilyDataProvider
{
    /// <inheritdoc />
    public void AddRange(ConstantList<ProgramFamilyData> additionalData)
    {
        // A default, uninitialized list is rejected, while an empty one returns early without
        // taking the lock.
        Guard.ThrowIf.Argument.IsStructNotInitialized(additionalData.IsValid, nameof(additionalData));
        if (additionalData.IsEmpty) return;
        lock (_syncRoot) _familyData.AddRange(additionalData);
    }

    /// <inheritdoc />
    public ConstantList<ProgramFamilyData> GetFamilies()
    {
        // The snapshot is taken inside the lock, so it never observes a half-applied AddRange.
        lock (_syncRoot) return _familyData.ToConstant();
    }

    private readonly ListWithCachedConstantState<ProgramFamilyData> _familyData =
        new ListWithCachedConstantState<ProgramFamilyData>();

    private readonly object _syncRoot = new object();
}
