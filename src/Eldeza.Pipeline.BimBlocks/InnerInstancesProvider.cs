/*
 * Collects every product instance nested at any depth below a given instance. The dependency
 * evaluator supplies each instance's product, that product's nested instances and a prototype
 * count. A stack-driven loop pops an instance, records it unless it is the start instance, and
 * pushes its nested instances in the popped instance's context. TraverseNestedInstances does the
 * per-model walk and hands each nested id to a static callback, with that callback's state passed
 * in explicitly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Pipeline.BimBlocks
{
  /// <summary>
  /// Provides functions for traversing the nested instances structure.
  /// </summary>
  [InstancePerRequest(typeof(IProjectLifetimeTag))]
  internal sealed class InnerInstancesProvider: IInnerInstancesProvider
  {
    public IReadOnlySet<ProductInstanceId> GetInstancesInInstance(
      ProductInstanceId instance,
      IDependenciesEvaluator evaluator,
      IDependency<IConcurrentProductOfInstanceProvider> productOfInstanceDependency,
      IDependency<IConcurrentNestedInstancesOfProductProvider> nestedInstancesOfProductDependency,
      IDependency<IConcurrentPrototypeCountProvider> prototypeCountDependency)
    {
      ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
      ThrowIf.Argument.IsNull(productOfInstanceDependency, nameof(productOfInstanceDependency));
      ThrowIf.Argument.IsNull(nestedInstancesOfProductDependency, nameof(nestedInstancesOfProductDependency));
      ThrowIf.Argument.IsNull(prototypeCountDependency, nameof(prototypeCountDependency));

      HashSet<ProductInstanceId> result = new();
      // An explicit stack gives depth-first order without recursion; the start instance is pushed
      // but kept out of the result below.
      Stack<ProductInstanceId> productInstanceIdsToProcess = new();
      productInstanceIdsToProcess.Push(instance);

      while (productInstanceIdsToProcess.Any())
      {
        ProductInstanceId nextInstance = productInstanceIdsToProcess.Pop();

        if (!nextInstance.Equals(instance))
        {
          result.Add(nextInstance);
        }

        Optional<RepositoryObjectId> productId =
          evaluator.GetData(productOfInstanceDependency, nextInstance.DataObjectId);

        // An instance with no product has nothing to expand, so it is only recorded.
        if (productId.HasValue)
        {
          NestedInstancesGroupedByProduct nestedInstances =
            evaluator.GetData(nestedInstancesOfProductDependency, productId.Value.ModelId);

          // The popped instance's prototype count applies to all of its nested instances. With a
          // count of 3, each nested id is pushed three times, with indices 0, 1 and 2.
          uint? prototypeCount = evaluator.GetData(prototypeCountDependency, nextInstance);
          if (prototypeCount.HasValue)
          {
            // Static lambdas cannot capture, so the stack and the count travel in the tuple passed
            // as callContext.
            TraverseNestedInstances(nextInstance, nestedInstances, 
              static (nestedInstance, contextId, callContext) =>
              {
                for (uint index = 0; index < callContext.PrototypeCount; index++)
                {
                  ProductInstanceId prototypeInstanceId = new(new(nestedInstance.ModelId, nestedInstance.Id, index), contextId);
                  callContext.Stack.Push(prototypeInstanceId);
                }
              },
              (Stack: productInstanceIdsToProcess, PrototypeCount: prototypeCount.Value));
          }
          else
          {
            TraverseNestedInstances(nextInstance, nestedInstances, 
              static (nestedInstance, contextId, stack) =>
              {
                ProductInstanceId productInstanceId = new(nestedInstance, contextId);
                stack.Push(productInstanceId);
              }, 
              productInstanceIdsToProcess);
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Calls the callback once per nested instance, giving each one the context derived from the
    /// parent instance.
    /// </summary>
    private static void TraverseNestedInstances<TCallContext>(
      ProductInstanceId instance, 
      NestedInstancesGroupedByProduct nestedInstancesByProduct,
      Action<RepositoryObjectId, InstanceContextId, TCallContext> processNestedInstance,
      TCallContext callContext)
    {
      InstanceContextId nestedInstanceContextId = instance.ToContextId();
      foreach ((ModelId model, var nestedProductInstances )  in nestedInstancesByProduct)
      {
        // Skips groups for any model the parent instance IsInnerOf, so the walk does not descend
        // back into that model.
        if (instance.IsInnerOf(model))
        {
          continue;
        }

        foreach (RepositoryObjectId nestedInstance in nestedProductInstances)
        {
          processNestedInstance(nestedInstance, nestedInstanceContextId, callContext);
        }
      }
    }
  }
}
