using Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction;
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser
{
    /// <summary>
    /// One instance per application lifetime scope; the class keeps no per-call state, since each
    /// Traverse builds its own queue and sets.
    /// </summary>
    [global::Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScopeAttribute(typeof(global::Eldeza.Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
    internal sealed class ConcurrentRepositoryObjectReferencesTraverser : global::Eldeza.ModelsRepository.Cloning.ReferenceTraverser.IConcurrentRepositoryObjectReferencesTraverser
    {
        private readonly IConcurrentReferenceClonerProvider _clonerProvider;
        private readonly IConcurrentFieldCopiersAccessor _fieldCopiersAccessor;
        private readonly IConcurrentReferenceToRootNodeExtractor _referenceToRootNodeExtractor;

        public ConcurrentRepositoryObjectReferencesTraverser(IConcurrentReferenceClonerProvider clonerProvider, IConcurrentFieldCopiersAccessor fieldCopiersAccessor, IConcurrentReferenceToRootNodeExtractor referenceToRootNodeExtractor)
        {
            ThrowIf.Argument.IsNull(clonerProvider, nameof(clonerProvider));
            ThrowIf.Argument.IsNull(fieldCopiersAccessor, nameof(fieldCopiersAccessor));
            ThrowIf.Argument.IsNull(referenceToRootNodeExtractor, nameof(referenceToRootNodeExtractor));
            _clonerProvider = clonerProvider;
            _fieldCopiersAccessor = fieldCopiersAccessor;
            _referenceToRootNodeExtractor = referenceToRootNodeExtractor;
        }

        /// <summary>
        /// Adapter for callers without extra data: it maps the plain flow statement onto the
        /// data-carrying form and passes the empty data through unchanged.
        /// </summary>
        public void Traverse(IReadOnlyRepositoryObject repositoryObject, TraverseFlowController traverseFlowController)
        {
            ThrowIf.Argument.IsNull(repositoryObject, nameof(repositoryObject));
            ThrowIf.Argument.IsNull(traverseFlowController, nameof(traverseFlowController));
            Traverse<EmptyAdditionalData>(repositoryObject, default(EmptyAdditionalData), (node, additionalData) =>
            {
                var statement = traverseFlowController(node);
                switch (statement)
                {
                    case TraverseControlFlowStatement.VisitNestedNodes:
                        return TraverseFlowControllerResultBuilder<EmptyAdditionalData>.SetAdditionalDataToCurrentAndVisitNestedNodes(additionalData);
                    case TraverseControlFlowStatement.Break:
                        return TraverseFlowControllerResultBuilder<EmptyAdditionalData>.BreakTraverse();
                    case TraverseControlFlowStatement.SkipNestedNodes:
                        return TraverseFlowControllerResultBuilder<EmptyAdditionalData>.SkipCurrentWithNestedNodes();
                    default:
                        // An undefined enum value fails loudly instead of silently picking a
                        // traversal behaviour.
                        throw new ArgumentOutOfRangeException(nameof(statement), statement.ToString());
                }
            });
        }
        /// <summary>
        /// Breadth-first walk starting at the root node. Each child is queued with the data its
        /// parent's controller returned, so data flows one level down per step.
        /// </summary>
        public void Traverse<TAdditionalData>(IReadOnlyRepositoryObject repositoryObject, TAdditionalData initialAdditionalData, TraverseFlowController<TAdditionalData> traverseFlowController)
        {
            ThrowIf.Argument.IsNull(repositoryObject, nameof(repositoryObject));
            ThrowIf.Argument.IsNull(traverseFlowController, nameof(traverseFlowController));
            var queue = new Queue<TraverseItem<TAdditionalData>>();
            queue.Enqueue(new TraverseItem<TAdditionalData>(new RootNode(repositoryObject), initialAdditionalData));
            // Nodes seen before are dropped, so a node reached twice is handed to the controller
            // only once.
            var traversedNodes = new HashSet<ITraverseNode>();
            // Tracks object ids whose children were already queued; an object reachable through
            // several links is expanded once, which also stops cycles from looping forever.
            var referencedIds = new HashSet<RepositoryObjectId>();
            while (queue.Count != 0)
            {
                var item = queue.Dequeue();
                // Deprecated objects are skipped entirely: not shown to the controller and not
                // expanded.
                if (item.Node.Object is IDeprecatable { Deprecated: true })
                {
                    continue;
                }
                // A product instance whose product is deprecated is skipped the same way even if
                // the instance itself is not deprecated.
                if (item.Node.Object is IReadOnlyProductInstance productInstance && productInstance.Product.Deprecated)
                {
                    continue;
                }
                if (!traversedNodes.Add(item.Node))
                {
                    continue;
                }
                // The controller is called before the null-object and id checks, so it sees every
                // distinct node, including empty ones and later links to an already expanded
                // object.
                var parentDataCalculatingResult = traverseFlowController(item.Node, item.AdditionalData);
                // A node without an object, such as an empty collection marker, has no children to
                // expand.
                if(item.Node.Object == null)
                {
                    continue;
                }
                // Only the first node to reach an object expands it; the controller results of
                // later nodes for the same object are ignored.
                if (!referencedIds.Add(item.Node.Object.Id.DataObjectId))
                {
                    continue;
                }

                TAdditionalData childrenDataValue;
                switch (parentDataCalculatingResult.Statement)
                {
                    case TraverseWithAdditionalDataControlFlowStatement.SetAdditionalDataToCurrentAndVisitNestedNodes:
                        childrenDataValue = parentDataCalculatingResult.AdditionalData;
                        break;
                    case TraverseWithAdditionalDataControlFlowStatement.BreakTraverse:
                        // Break ends the whole walk at once, leaving anything still queued
                        // unvisited.
                        return;
                    case TraverseWithAdditionalDataControlFlowStatement.SkipCurrentWithNestedNodes:
                        continue;
                    default:
                        throw new ArgumentOutOfRangeException(parentDataCalculatingResult.Statement.ToString(), parentDataCalculatingResult, null);
                }
                // Children are queued in this fixed order, which is the order the controller sees
                // them at the next level.
                FillQueue<TAdditionalData>(queue, GetOwnershipFieldNodes(item.Node.Object), childrenDataValue);
                FillQueue<TAdditionalData>(queue, GetValueFieldsNode(item.Node.Object), childrenDataValue);
                FillQueue<TAdditionalData>(queue, GetReferenceFieldNodes(item.Node.Object), childrenDataValue);
                FillQueue<TAdditionalData>(queue, GetReferenceCollectionFieldItemNodes(item.Node.Object), childrenDataValue);
                FillQueue<TAdditionalData>(queue, GetReferenceDictionaryFieldItemNodes(item.Node.Object), childrenDataValue);
                FillQueue<TAdditionalData>(queue, GetReferenceToRootObjectNodes(item.Node.Object), childrenDataValue);
            }
        }

        private static void FillQueue<TAdditionalData>(Queue<TraverseItem<TAdditionalData>> queue, IEnumerable<ITraverseNode> traverseNodes, TAdditionalData additionalData)
        {
            foreach (var traverseNode in traverseNodes)
            {
                FillQueue<TAdditionalData>(queue, traverseNode, additionalData);
            }
        }

        private static void FillQueue<TAdditionalData>(Queue<TraverseItem<TAdditionalData>> queue, ITraverseNode traverseNode, TAdditionalData additionalData)
        {
            queue.Enqueue(new TraverseItem<TAdditionalData>(traverseNode, additionalData));
        }

        private static IEnumerable<ITraverseNode> GetOwnershipFieldNodes(IReadOnlyRepositoryObject @object)
        {
            var reflection = @object.GetObjectReflection();
            foreach (var fieldDescriptor in reflection.DataDescriptor.OwnershipFields)
            {
                var reference = reflection.GetReadOnlyReferenceObject<IReadOnlyRepositoryObject>(fieldDescriptor.FieldId);
                // An ownership field must always hold an object; a null here throws instead of
                // being skipped like a plain reference.
                ThrowIf.Variable.IsNull(reference, nameof(reference));
                yield return new OwnershipFieldNode(@object, reference, fieldDescriptor);
            }
        }
        private ITraverseNode GetValueFieldsNode(IReadOnlyRepositoryObject @object)
        {
            return new ValueFieldsNode(@object, _fieldCopiersAccessor);
        }
        private IEnumerable<ITraverseNode> GetReferenceFieldNodes(IReadOnlyRepositoryObject @object)
        {
            var reflection = @object.GetObjectReflection();
            foreach (var referenceField in reflection.DataDescriptor.ReferenceFields)
            {
                var reference = reflection.GetReadOnlyReferenceObject<IReadOnlyRepositoryObject>(referenceField.FieldId);
                if (reference == null)
                {
                    continue;
                }
                yield return new ReferenceFieldNode(@object, reference, referenceField, _clonerProvider);
            }
        }
        private IEnumerable<ITraverseNode> GetReferenceCollectionFieldItemNodes(IReadOnlyRepositoryObject @object)
        {
            var reflection = @object.GetObjectReflection();
            foreach (var referenceCollectionField in reflection.DataDescriptor.ReferenceCollectionFields)
            {
                var references = reflection
                    .GetReadOnlyCollectionReferences< IReadOnlyRepositoryObject >(referenceCollectionField.FieldId)
                    .ToConstantSet(new RepositoryObjectByIdComparer());
                // An empty collection still yields one node with a null item, so the controller
                // can see and copy the empty field.
                if (references.Count == 0)
                {
                    yield return new ReferenceCollectionFieldItemNode(@object, null, referenceCollectionField, _clonerProvider, references, true);
                }
                else
                {
                    // Only the first item of each collection is marked, letting a consumer handle
                    // the whole collection once.
                    var first = true;
                    foreach (var item in references)
                    {
                        yield return new ReferenceCollectionFieldItemNode(@object, item, referenceCollectionField, _clonerProvider, references, first);
                        first = false;
                    }
                }
            }
        }
        private IEnumerable<ITraverseNode> GetReferenceDictionaryFieldItemNodes(IReadOnlyRepositoryObject @object)
        {
            var reflection = @object.GetObjectReflection();
            foreach (var referenceDictionaryField in reflection.DataDescriptor.ReferenceDictionaryFields)
            {
                var references = reflection.GetReadOnlyDictionaryReferenceValues<IReadOnlyRepositoryObject>(referenceDictionaryField.FieldId);
                foreach (var reference in references)
                {
                    yield return new ReferenceDictionaryFieldItemNode(@object, reference, referenceDictionaryField, _clonerProvider);
                }
            }
        }
        private IEnumerable<ITraverseNode> GetReferenceToRootObjectNodes(IReadOnlyRepositoryObject @object)
        {
            var reflection = @object.GetObjectReflection();
            foreach (var (instanceFieldId, field) in reflection.GetCurrentContextInstanceValues())
            {
                // Instance values must belong to this object's own family; a foreign value throws
                // instead of being copied.
                AssertThatFieldBelongsToObject(instanceFieldId, @object);
                // The cast assumes every current-context instance value is evaluable; any other
                // value throws InvalidCastException.
                var value =(IEvaluableValue) field.GetValue();
                var references = _referenceToRootNodeExtractor.ExtractNodes(value, @object, reflection);
                foreach (var reference in references)
                {
                    yield return reference;
                }
            }
        }
        private static void AssertThatFieldBelongsToObject(InstanceFieldId fieldId, IReadOnlyRepositoryObject @object)
        {
            if (fieldId.FamilyId.TopObjectId != @object.Id.DataObjectId)
            {
                throw new InvalidOperationException("Try clone foreign instance field");
            }
        }
    }
}
