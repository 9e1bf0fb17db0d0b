/*
 * Holds what is needed to build a generated product description: the ordered members to subscribe
 * to, and a factory. The factory takes a repository object id and the received event objects in
 * Members order, and returns an IProductDescription.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;

/// <inheritdoc cref="InstanceDescriptionInfo"/>
public record struct ProductDescriptionInfo
    : IDescriptionInfo
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public ProductDescriptionInfo(IReadOnlyList<DescriptionMember> members, Func<RepositoryObjectId, IReadOnlyList<object>, IProductDescription> creationFunc)
    {
        Guard.ThrowIf.Argument.IsNull(members);
        Guard.ThrowIf.Argument.IsNull(creationFunc);

        // As a record struct, default(ProductDescriptionInfo) skips this constructor. Both
        // properties are then null, so the null checks only guard values built through this
        // constructor.
        Members = ConstantList.CreateBuilder(members).MoveToConstant();
        CreationFunc = creationFunc;
    }

    /// <inheritdoc cref="InstanceDescriptionInfo.Members"/>
    public ConstantList<DescriptionMember> Members { get; }

    /// <inheritdoc cref="InstanceDescriptionInfo.CreationFunc"/>
    public Func<RepositoryObjectId, IReadOnlyList<object>, IProductDescription> CreationFunc { get; }
}
