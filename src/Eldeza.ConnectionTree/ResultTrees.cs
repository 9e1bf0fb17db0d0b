using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ConnectionTree;

/// <summary>
/// Деревья подключений.
/// </summary>
public sealed class ResultTrees
{
    /// <summary>
    /// Возвращает деревья с хорошим построением.
    /// </summary>
    public ConstantList<IConnectionTreeItem> GoodRoots { get; }
    
    /// <summary>
    /// Возвращает деревья с плохим построением.
    /// </summary>
    public ConstantList<(IConnectionTreeItem, BuildingTreeStatus)> BadRoots { get; }

    internal ResultTrees(
        ConstantList<IConnectionTreeItem> goodRoots,
        ConstantList<(IConnectionTreeItem, BuildingTreeStatus)> badRoots)
    {
        // Both lists must be initialised structs; a default ConstantList would make every consumer
        // fail later.
        Guard.ThrowIf.Argument.IsStructNotInitialized(badRoots.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(goodRoots.IsValid);
        GoodRoots = goodRoots;
        BadRoots = badRoots;
    }
}
