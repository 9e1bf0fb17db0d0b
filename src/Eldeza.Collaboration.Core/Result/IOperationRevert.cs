namespace Eldeza.Collaboration.Core.Result
{
    /// <summary>
    /// Undoes an applied operation.
    /// </summary>
    public interface IOperationRevert
    {
        /// <summary>
        /// Undoes the operation; only the most recent operation not yet undone may be.
        /// </summary>
        void Revert();
    }
}
