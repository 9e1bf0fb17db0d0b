/*
 * Pairs the description of the event raised when an operation is undone with the object that
 * performs the undo. OperationResultBuilder.Build creates it internally, and both parts must be
 * non-null.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Core.Result
{
    public sealed class OperationRevertInfo
    {
        internal OperationRevertInfo(ChangeDescription changeDescription, IOperationRevert operationRevert)
        {
            ThrowIf.Argument.IsNull(changeDescription, nameof(changeDescription));
            ThrowIf.Argument.IsNull(operationRevert, nameof(operationRevert));
            
            ChangeDescription = changeDescription;
            OperationRevert = operationRevert;
        }
        
        /// <summary>
        /// Describes the revert event, with the same data type id as the forward description.
        /// </summary>
        public ChangeDescription ChangeDescription { get; }
        public IOperationRevert OperationRevert { get; } //Для планировщика чейнджей: предоставляется доступ к функциям отката только самого недавнего потребовавшего его изменения
    }
}
