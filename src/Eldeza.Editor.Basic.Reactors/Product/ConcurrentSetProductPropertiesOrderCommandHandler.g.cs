#region

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Product;using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

#endregion

namespace Eldeza.Editor.Basic.Reactors.Product;

#pragma warning disable CS1591

/// <summary>
///     Handler for <see cref="SetProductPropertiesOrderCommand" /> command.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentSetProductPropertiesOrderCommandHandler
    : ConcurrentRollbackOnFailureProductCommandHandler<EmptyOutput, SetProductPropertiesOrderCommand>
{
    public ConcurrentSetProductPropertiesOrderCommandHandler(IConcurrentRepository concurrentRepository)
        : base(concurrentRepository,
            new TransactionInfo(TransactionDescription.SetProductPropertiesOrder,
                TransactionMode.Default))
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository);
    }

    protected override bool TryExecute(
        IProduct product,
        SetProductPropertiesOrderCommand command,
        RepositoryWriteAccess writeAccess,
        out EmptyOutput output,
        out IReadOnlyList<string> errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(command);
        var buildersByRepositoryObjectId =
            new Dictionary<RepositoryObjectId, ConstantDictionary<DataValueFieldId, int>.Builder>();

        for (var i = 0; i < command.PropertiesOrder.Count; i++)
        {
            var propertyIdAndOrder = command.PropertiesOrder[i];
            if (!buildersByRepositoryObjectId.TryGetValue(propertyIdAndOrder.RepositoryObjectId, out var builder))
            {
                builder = ConstantDictionary.CreateBuilder<DataValueFieldId, int>();
                buildersByRepositoryObjectId.Add(propertyIdAndOrder.RepositoryObjectId, builder);
            }

            builder.Add(propertyIdAndOrder.DataFieldId, i);
        }

        foreach (ProductFamily family in product.Families)
        {
            if (buildersByRepositoryObjectId.TryGetValue(family.Id.DataObjectId, out var builder))
            {
                family.SetPropertiesOrder(builder.MoveToConstant());
            }
        }

        output = new EmptyOutput();
        errorMessages = Array.Empty<string>();
        return true;
    }
}

#pragma warning restore CS1591
