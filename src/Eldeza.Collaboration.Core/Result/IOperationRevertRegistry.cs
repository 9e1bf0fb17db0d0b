namespace Eldeza.Collaboration.Core.Result
{
    /// <summary>
    /// Keeps the order in which applied operations may be undone: last applied, first undone.
    /// </summary>
    internal interface IOperationRevertRegistry
    {
        RevertToken RegisterNextOperation();

        void DeregisterLastOperation(RevertToken token);
    }
}
