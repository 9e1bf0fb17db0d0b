/*
 * Finds, for a merge of two operation streams, which repository objects each stream left removed
 * from a given owner's reference collection, and which operations of the opposite stream still
 * touch those objects. Each public Find* method picks an owner type, a referenced type and a
 * collection field, then calls FindNonDuplicatingRemovedInstances. That method scans
 * LocalOperations and OtherOperations separately through the callback-driven FindRemovedInstances
 * walker. A removal records the referenced id and a later add of the same id drops it.
 * MapRemovedFamiliesToRemovedViews reuses the walker with its own callback, and
 * FindConflictingOperationsOnRemovedInstances groups opposite-branch operations per removed id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Detectors.Utilities;
using Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.Collaboration.Merge.Detectors.RemovedUsedInstance
{
    /// <summary>
    /// Класс отвечает за поиск конфликтов использования экземпляра в 2-х разных ветках и за удаление одного из них
    /// </summary>
    internal static class ConcurrentRemovedInstancesHelper
    {
        /// <summary>
        /// Цель: найти все операции которые
        ///     могут выполнятся только над удаленными объектами
        /// </summary>
        /// <param name="removedInstances">Удаленные объекты</param>
        /// <param name="oppositeBranchOperations"> Операции из преводимой ветки</param>
        /// <param name="mergedOperations">Операции по которым мержим ветки</param>
        /// <param name="operationDependenciesProvider">Зависимости операций</param>
        /// <returns></returns>
        public static Dictionary<RepositoryObjectId, OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon>
            FindConflictingOperationsOnRemovedInstances(
                IReadOnlyDictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>>
                    removedInstances,
                ConstantList<OperationWithId<Operation>> oppositeBranchOperations,
                MergedOperations mergedOperations,
                IConcurrentOperationDependenciesProvider operationDependenciesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(operationDependenciesProvider);
            Guard.ThrowIf.Argument.IsNull(removedInstances);
            // oppositeBranchOperations is a struct, so a default value is rejected through its
            // IsValid flag rather than by a null check.
            Guard.ThrowIf.Argument.IsStructNotInitialized(oppositeBranchOperations.IsValid);

            // Builders are created lazily, one per removed id, so ids that no opposite-branch
            // operation uses or modifies never appear in the result.
            var builders =
                new Dictionary<RepositoryObjectId,
                    OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon>();

            // Operations are visited in the opposite branch's order, so each builder receives its
            // operations in that same order.
            foreach (var operation in oppositeBranchOperations)
            {
                // Both used and modified objects count as touching a removed object; if an id
                // appears in both sets for one operation, Add is called twice with that operation
                // on the same builder.
                var usedInstances = operationDependenciesProvider.ProvideUsedObjects(operation.Operation);
                var modifiedInstances = operationDependenciesProvider.ProvideModifiedObjects(operation.Operation);

                //Проходимся по объектам над которыми происходит операция с них представляет интерес использование
                //или изменение удаленного
                foreach (var operationInstance in usedInstances.Concat(modifiedInstances))
                {
                    //Если пользуемся или изменяем удаленным объектом добавляем объект в список
                    if (removedInstances.ContainsKey(operationInstance))
                        builders.GetOrAdd(operationInstance,
                                () => new OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon(mergedOperations))
                            .Add(operation);
                }
            }
            // The dictionary is empty when no opposite-branch operation touches any key of
            // removedInstances.
            return builders;
        }

        /// <summary>
        /// Поиск удаленных семейств
        /// <param name="readAccess">Доступ к репозиторию</param>
        /// <param name="mergedOperations"></param>
        /// <returns>(Удаленные_в_ветке_которая_будет_сохранена_в_мастере, Удаленные_в_мерджируемой_ветке)</returns>
        /// </summary>
        public static RemovedInstances FindRemovedProductFamilies(MergedOperations mergedOperations, IRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess);
            // Families removed from a product's Families collection, gathered separately for the
            // local and the other stream.
            return FindNonDuplicatingRemovedInstances<IProduct, IFamily>(mergedOperations,
                ProductDataFieldIds.Families, readAccess);
        }

        /// <summary>
        /// Поиск удаленных экземпляров товара
        /// <param name="readAccess">Доступ к репозиторию</param>
        /// <param name="mergedOperations"></param>
        /// <returns>(Удаленные_в_ветке_которая_будет_сохранена_в_мастере, Удаленные_в_мерджируемой_ветке)</returns>
        /// </summary>
        public static RemovedInstances FindRemovedProductInstances(MergedOperations mergedOperations, IRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess);
            // Same scan as for families, but over the product's ProductInstances collection with
            // IProductInstance references.
            return FindNonDuplicatingRemovedInstances<IProduct, IProductInstance>(mergedOperations,
                ProductDataFieldIds.ProductInstances, readAccess);
        }

        /// <summary>
        /// Поиск удаленных свойств
        /// <param name="readAccess">Доступ к репозиторию</param>
        /// <param name="mergedOperations"></param>
        /// <returns>(Удаленные_в_ветке_которая_будет_сохранена_в_мастере, Удаленные_в_мерджируемой_ветке)</returns>
        /// </summary>
        public static RemovedInstances FindRemovedProperties(MergedOperations mergedOperations, IRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess);
            // Here the owner is a custom family description and the scanned field is its
            // CustomProperties collection.
            return FindNonDuplicatingRemovedInstances<ICustomFamilyDescription, IRepositoryPropertyDescription>(
                mergedOperations, CustomFamilyDescriptionDataFieldIds.CustomProperties, readAccess);
        }

        /// <summary>
        /// Поиск удаленных видов
        /// <param name="readAccess">Доступ к репозиторию</param>
        /// <param name="mergedOperations"></param>
        /// <returns>(Удаленные_в_ветке_которая_будет_сохранена_в_мастере, Удаленные_в_мерджируемой_ветке)</returns>
        /// </summary>
        public static RemovedInstances FindRemovedViews(MergedOperations mergedOperations, IRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess);
            // Views removed from a product's Views collection, per stream.
            return FindNonDuplicatingRemovedInstances<IProduct, IProductView>(mergedOperations,
                ProductDataFieldIds.Views, readAccess);
        }

        /// <summary>
        ///     Мапит удаленные семейства к удаленным видам на которые они ссылаются
        /// </summary>
        /// <param name="mergedOperations">Операции по которым мержим ветки</param>
        /// <param name="readAccess">Доступ к репозиторию</param>
        /// <param name="removedViews">Удаленные в ветке которая будет сохранена виды, с Id операции удаления</param>
        /// <returns>
        ///     Словарь удаленных семейств и соответствующих им удаленных видов. Ключ id удаленного семейства, значение
        ///     id удаленного вида
        ///     в котором ссылались на віды
        /// </returns>
        public static Dictionary<RepositoryObjectId, RepositoryObjectId> MapRemovedFamiliesToRemovedViews(
            MergedOperations mergedOperations,
            IRepositoryReadAccess readAccess,
            IReadOnlyDictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>>
                removedViews)
        {
            Guard.ThrowIf.Argument.IsNull(removedViews);
            Guard.ThrowIf.Argument.IsNull(readAccess);

            // Key is the family id taken from the removal's ReferencedId, value is the id of the
            // view that owned that Families collection.
            Dictionary<RepositoryObjectId, RepositoryObjectId> familyToView = [];

            // Shared by both passes below; it receives every removal of a family from any view's
            // Families collection that the filter accepts.
            void OperationAction(OperationWithId<RemoveReferenceIdFromCollectionOperation> removeOperation)
            {
                //Отбираем только удаленные вида
                var removedViewId = removeOperation.Operation.CollectionOwnerId;
                // Only removals whose owner view is itself in removedViews are kept, so families
                // unlinked from views that survive are ignored.
                if (!removedViews.ContainsKey(removedViewId))
                    return;

                //Отбираем только семейства
                var referenceId = removeOperation.Operation.ReferencedId;

                // TryAdd keeps the first view seen, and the local pass runs first. For example, if
                // family F is removed from view V1 locally and from view V2 in the other stream,
                // and both views are in removedViews, the map holds F→V1.
                familyToView.TryAdd(referenceId, removedViewId);
            }

            // The add callback does nothing here, so unlike the dictionary-based overload a later
            // re-add of the family does not cancel an earlier removal.
            FindRemovedInstances<IProductView, IFamily>(mergedOperations.LocalOperations,
                ProductViewDataFieldIds.Families, readAccess, OperationAction,
                static _ => { });

            // The second pass over OtherOperations writes into the same map, so the result merges
            // both streams, with local entries taking precedence.
            FindRemovedInstances<IProductView, IFamily>(mergedOperations.OtherOperations,
                ProductViewDataFieldIds.Families, readAccess, OperationAction,
                static _ => { });

            return familyToView;
        }

        /// <summary>
        /// Поиск удаленных семейств видов
        /// <param name="readAccess">Доступ к репозиторию</param>
        /// <param name="mergedOperations"></param>
        /// <returns>(Удаленные_в_ветке_которая_будет_сохранена_в_мастере, Удаленные_в_мерджируемой_ветке)</returns>
        /// </summary>
        public static RemovedInstances FindRemovedViewFamilies(MergedOperations mergedOperations, IRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess);
            // Uses the same view Families field as MapRemovedFamiliesToRemovedViews, but returns
            // the removals split per stream.
            return FindNonDuplicatingRemovedInstances<IProductView, IFamily>(mergedOperations,
                ProductViewDataFieldIds.Families, readAccess);
        }

        private static RemovedInstances FindNonDuplicatingRemovedInstances<TOwner, TReference>(
            MergedOperations mergedOperations,
            DataReferenceCollectionFieldId referenceCollectionId,
            IRepositoryReadAccess readAccess)
            where TOwner : class, IRepositoryObject
            where TReference : class, IRepositoryObject
        {
            // The two streams are scanned independently; an id removed in both appears in both
            // dictionaries, each mapped to its own stream's remove operation.
            var findRemovedInstances = FindRemovedInstances<TOwner, TReference>(mergedOperations.LocalOperations,
                referenceCollectionId, readAccess);
            var findRemovedPropertiesInMerged =
                FindRemovedInstances<TOwner, TReference>(mergedOperations.OtherOperations, referenceCollectionId,
                    readAccess);

            return new RemovedInstances(Local: findRemovedInstances,
                Other: findRemovedPropertiesInMerged);
        }


        private static Dictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>>
            FindRemovedInstances<TOwner, TReference>(ReadOnlyList<OperationWithId<Operation>> operations,
                DataReferenceCollectionFieldId referenceCollectionId, IRepositoryReadAccess readAccess)
            where TOwner : class, IRepositoryObject
            where TReference : class, IRepositoryObject
        {
            // Keyed by the referenced object's id, not by the owner, so removing the same
            // reference from two owners yields a single entry.
            Dictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>> removedInstances =
                [];

            void RemoveOperation(OperationWithId<RemoveReferenceIdFromCollectionOperation> removeOperation)
            {
                // TryAdd keeps the earliest pending removal. Example: remove X from A (op1),
                // remove X from B (op2) gives X→op1. Remove X (op1), add X (op2), remove X (op3)
                // gives X→op3, because the add cleared the entry first.
                removedInstances.TryAdd(removeOperation.Operation.ReferencedId, removeOperation);
            }

            void AddOperation(OperationWithId<AddReferenceIdToCollectionOperation> addOperation)
            {
                // An add cancels a pending removal of the same id regardless of which owner it
                // targets; an add with no earlier removal does nothing, since Remove on a missing
                // key is a no-op.
                removedInstances.Remove(addOperation.Operation.ReferencedId);
            }

            // Both callbacks mutate removedInstances in operation order, which is what makes the
            // remove/add cancellation work.
            FindRemovedInstances<TOwner, TReference>(operations, referenceCollectionId, readAccess,
                RemoveOperation, AddOperation);

            return removedInstances;
        }

        private static void FindRemovedInstances<TOwner, TReference>(
            ReadOnlyList<OperationWithId<Operation>> operationWithIds, DataReferenceCollectionFieldId referenceCollectionId,
            IRepositoryReadAccess readAccess,
            Action<OperationWithId<RemoveReferenceIdFromCollectionOperation>> removeOperationAction,
            Action<OperationWithId<AddReferenceIdToCollectionOperation>> addOperationAction)
            where TOwner : class, IRepositoryObject
            where TReference : class, IRepositoryObject
        {
            // Order matters: callers rely on adds seen after removes, so the list is walked front
            // to back.
            foreach (var operationWithId in operationWithIds)
            {
                // Skips anything that is not a collection element operation, and any collection
                // operation that IsExpectedCollectionOperation rejects for this owner type,
                // reference type and field, checked against readAccess.
                if (operationWithId.Operation is not CollectionElementOperation referenceCollectionOperation ||
                    !referenceCollectionOperation.IsExpectedCollectionOperation<TOwner, TReference>(
                        referenceCollectionId,
                        readAccess))
                    continue;
                // Dispatch is by concrete type; To converts the wrapper to the specific operation
                // type before it is handed to the matching callback.
                switch (referenceCollectionOperation)
                {
                    case RemoveReferenceIdFromCollectionOperation:
                        removeOperationAction(operationWithId.To<RemoveReferenceIdFromCollectionOperation>());
                        break;
                    case AddReferenceIdToCollectionOperation:
                        addOperationAction(operationWithId.To<AddReferenceIdToCollectionOperation>());
                        break;
                    default:
                        // Any other CollectionElementOperation subtype that passes the filter
                        // throws, so a new subtype needs its own case here.
                        throw new ArgumentOutOfRangeException(
                            $"{nameof(referenceCollectionOperation)} is {referenceCollectionOperation.GetType()}");
                }
            }
        }

        /// <summary>
        /// Pairs the removal maps of the two streams: Local comes from LocalOperations and Other
        /// from OtherOperations. Record equality compares the dictionary references, not their
        /// contents.
        /// </summary>
        internal readonly record struct RemovedInstances(
            Dictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>> Local,
            Dictionary<RepositoryObjectId, OperationWithId<RemoveReferenceIdFromCollectionOperation>> Other);
    }
}
