namespace Eldeza.Pipeline.Implementation.Building
{
    /// <summary>
    /// A registration's created block controller and the controllers of the blocks it depends on.
    /// </summary>
    internal interface ICreatedInfo
    {
        IBlockController BlockController { get; }

        IReadOnlyCollection<IBlockController> Dependencies { get; }
    }
}
