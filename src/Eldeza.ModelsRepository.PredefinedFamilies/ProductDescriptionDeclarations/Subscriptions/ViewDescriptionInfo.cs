/*
 * Same shape as the product description info, but the factory also receives a Type. That matches
 * ViewDescriptionBase, which needs both a repository object id and a view type to build an
 * IViewDescription.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;

/// <inheritdoc cref="InstanceDescriptionInfo"/>
public record struct ViewDescriptionInfo
    : IDescriptionInfo
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public ViewDescriptionInfo(IReadOnlyList<DescriptionMember> members, Func<RepositoryObjectId, Type, IReadOnlyList<object>, IViewDescription> creationFunc)
    {
        Guard.ThrowIf.Argument.IsNull(members);
        Guard.ThrowIf.Argument.IsNull(creationFunc);

        // Record-struct equality compares Members and CreationFunc through their own Equals. Two
        // infos are equal only when both the member list and the delegate compare equal.
        Members = ConstantList.CreateBuilder(members).MoveToConstant();
        CreationFunc = creationFunc;
    }

    /// <inheritdoc cref="InstanceDescriptionInfo.Members"/>
    public ConstantList<DescriptionMember> Members { get; }

    /// <inheritdoc cref="InstanceDescriptionInfo.CreationFunc"/>
    public Func<RepositoryObjectId, Type, IReadOnlyList<object>, IViewDescription> CreationFunc { get; }
}
