using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;

/// <summary>
/// Информация, необходимая для создания сгенерированной реализации.
/// </summary>
public record struct InstanceDescriptionInfo
    : IDescriptionInfo
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public InstanceDescriptionInfo(IReadOnlyList<DescriptionMember> members, Func<ProductInstanceId, IReadOnlyList<object>, IProductInstanceDescription> creationFunc)
    {
        // A default-constructed struct skips these checks and has null Members and CreationFunc.
        Guard.ThrowIf.Argument.IsNull(members);
        Guard.ThrowIf.Argument.IsNull(creationFunc);

        // The order of Members is a contract: CreationFunc receives its event list in exactly this
        // order, so reordering breaks generated code.
        Members = ConstantList.CreateBuilder(members).MoveToConstant();
        CreationFunc = creationFunc;
    }

    /// <summary>
    /// События, на которые необходимо подписаться, чтобы сгенерированная реализация могла создаться.
    /// </summary>
    public ConstantList<DescriptionMember> Members { get; }

    /// <summary>
    /// Функция, принимающая состояние и события (в порядке <see cref="Members"/>) и возвращающая реализацию.
    /// </summary>
    public Func<ProductInstanceId, IReadOnlyList<object>, IProductInstanceDescription> CreationFunc { get; }
}
