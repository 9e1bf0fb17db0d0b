/*
 * Converts uncommitted local transactions into display rows, each holding a localized description
 * and the number of its atomic operations. The rows come out in the reverse of the input order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.Localization;

namespace Eldeza.Collaboration.Visualization;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentLocalChangesRepresentationBuilder : IConcurrentLocalChangesRepresentationBuilder
{
    private readonly IConcurrentLocalizeConverter<TransactionDescription> _transactionDescriptionConverter;

    public ConcurrentLocalChangesRepresentationBuilder(IConcurrentLocalizeConverter<TransactionDescription> transactionDescriptionConverter)
    {
        Guard.ThrowIf.Argument.IsNull(transactionDescriptionConverter, nameof(transactionDescriptionConverter));

        _transactionDescriptionConverter = transactionDescriptionConverter;
    }

    /// <summary>
    /// An empty input yields an empty list, and the returned list is materialized, so later changes
    /// to the input do not reach it.
    /// </summary>
    public IReadOnlyList<TransactionRepresentation> BuildRepresentations(IReadOnlyList<Transaction> localUncommittedChanges)
    {
        Guard.ThrowIf.Argument.IsNull(localUncommittedChanges, nameof(localUncommittedChanges));
        return
            localUncommittedChanges.Select(t => new TransactionRepresentation
                                                {
                                                    Description = Enum.IsDefined(t.Description)
                                                                      ? _transactionDescriptionConverter.Convert(t.Description)
                                                                      : Strings.UnknownTransaction,
                                                    AtomicChangesCount = t.Operations.Count
                                                }).Reverse().ToList();
    }
}
