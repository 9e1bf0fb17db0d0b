/*
 * Finds product instances that reach the given models through chains of top instances, building
 * each chain by depth-first search over the evaluator's data and expanding it into context-bearing
 * instance ids. For each model, the search starts from that model's top instances. From each path
 * entry's ModelId it follows further top instances whose model is neither already on the path nor
 * the root model. Every path that cannot grow is handed to AddInstancesByPath.
 * GetInstancesOfModels keeps only ids of the first path entry, GetInstancesAffectedByModels keeps
 * ids for every entry, and the results for all models are unioned.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using RepoObjectIdStack = System.Collections.Generic.Stack<Eldeza.ModelsRepository.DataProvider.RepositoryObjectId>;

namespace Eldeza.Pipeline.BimBlocks
{
  /// <summary>
  /// Provides the desired instances using dependency evaluator.
  /// </summary>
  [InstancePerRequest(typeof(IProjectLifetimeTag))]
  internal sealed class InstancesAffectedByModelsProvider: IInstancesAffectedByModelsProvider
  {
    public HashSet<ProductInstanceId> GetInstancesOfModels(
      HashSet<ModelId> models,
      IDependenciesEvaluator evaluator,
      IDependency<IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency,
      Func<ProductInstanceId, uint?> prototypeCountProvider)
    {
      ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
      ThrowIf.Argument.IsNull(prototypeCountProvider, nameof(prototypeCountProvider));
      ThrowIf.Argument.IsNull(topInstancesOfProductDependency, nameof(topInstancesOfProductDependency));
      ThrowIf.Argument.IsNull(models, nameof(models));

      return GetInstancesOfModelsImplementation(models, evaluator, topInstancesOfProductDependency, prototypeCountProvider, true);
    }

    public HashSet<ProductInstanceId> GetInstancesAffectedByModels(
      HashSet<ModelId> models,
      IDependenciesEvaluator evaluator,
      IDependency<IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency,
      Func<ProductInstanceId, uint?> prototypeCountFunc)
    {
      ThrowIf.Argument.IsNull(prototypeCountFunc, nameof(prototypeCountFunc));
      ThrowIf.Argument.IsNull(topInstancesOfProductDependency, nameof(topInstancesOfProductDependency));
      ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
      ThrowIf.Argument.IsNull(models, nameof(models));

      return GetInstancesOfModelsImplementation(models, evaluator, topInstancesOfProductDependency,
        prototypeCountFunc, false);
    }

    private static HashSet<ProductInstanceId> GetInstancesOfModelsImplementation(HashSet<ModelId> models, 
      IDependenciesEvaluator evaluator, IDependency<IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency,
      Func<ProductInstanceId, uint?> prototypeCountFunc, bool getIdsOnlySpecifiedModels)
    {
      HashSet<ProductInstanceId> hashSetOfIds = new();

      foreach (ModelId model in models)
      {
        ConstantList<RepositoryObjectId> instanceOfTargetModel
          = evaluator.GetData(topInstancesOfProductDependency, model);

        HashSet<ProductInstanceId> productInstanceIds =
          TraverseAllInstancesByDepthFirstSearch(model,
            instanceOfTargetModel, evaluator, topInstancesOfProductDependency, prototypeCountFunc, getIdsOnlySpecifiedModels);

        hashSetOfIds.UnionWith(productInstanceIds);
      }

      return hashSetOfIds;
    }

    private static void AddInstancesByPath(    
      IReadOnlyList<RepositoryObjectId> path, 
      HashSet<ProductInstanceId> instances,
      Func<ProductInstanceId, uint?> prototypeCountFunc, 
      bool getIdsOnlySpecifiedModels)
    {
      if (path.Count == 0)
      {
        return;
      }

      Stack<ProductInstanceId> stack = new();
      // Each suffix of the path is expanded as its own root. For path [a, b, c], c, then b, then a
      // are pushed without context, and each is walked down toward a.
      for (int modelIndex = path.Count; modelIndex >= 1; modelIndex--)
      {
        stack.Push(new ProductInstanceId(path[modelIndex - 1]));
        while (stack.Count != 0)
        {
          ProductInstanceId productInstanceId = stack.Pop();
          // The distance to path[0] shrinks as the context grows. If a pushed root has an empty
          // RootPathId and each ToContextId adds one entry, then c gives 2, b in c's context gives
          // 1, and a in b's context gives 0.
          int currentIndex = modelIndex - 1 - productInstanceId.ContextId.RootPathId.Length;

          // When getIdsOnlySpecifiedModels is set, only ids at index 0 are kept, which is the
          // first path entry in each of its contexts.
          if (!getIdsOnlySpecifiedModels || currentIndex == 0)
          {
            instances.Add(productInstanceId);
          }

          if (currentIndex != 0)
          {
            RepositoryObjectId repositoryObjectId = path[currentIndex - 1];
            InstanceContextId contextId = productInstanceId.ToContextId();
            uint? prototypeCount = prototypeCountFunc(productInstanceId);

            // A prototype count on the parent multiplies the child. A count of 2 pushes the next
            // entry twice, with creation indices 0 and 1, both in the parent's context.
            if (prototypeCount.HasValue)
            {
              for (uint creationIndex = 0; creationIndex < prototypeCount; creationIndex++)
              {
                stack.Push(new ProductInstanceId(new RepositoryObjectId(repositoryObjectId.ModelId,
                  repositoryObjectId.Id, creationIndex), contextId));
              }
            }
            else
            {
              stack.Push(new ProductInstanceId(repositoryObjectId, contextId));
            }
          }
        }
      }
    }

    private static HashSet<ProductInstanceId> TraverseAllInstancesByDepthFirstSearch(
      ModelId rootModel, 
      ConstantList<RepositoryObjectId> instanceOfTargetModel,
      IDependenciesEvaluator evaluator,
      IDependency<IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency,
      Func<ProductInstanceId, uint?> prototypeCountFunc, 
      bool getIdsOnlySpecifiedModels)
    {
      HashSet<ProductInstanceId> hashSetOfIds = new();
      List<RepositoryObjectId> path = new();
      // The Stack constructor pushes the list in order, so the last top instance is explored
      // first.
      RepoObjectIdStack stack =
        new(instanceOfTargetModel.AsReadOnly());

      while (stack.Count != 0)
      {
        RepositoryObjectId repObjId = stack.Peek();

        // A peeked id equal to the path tail was already expanded and its children have finished,
        // so it leaves both the path and the stack.
        if (path.Count != 0 && path[^1] == repObjId)
        {
          path.RemoveAt(path.Count - 1);
          stack.Pop();
          continue;
        }

        path.Add(repObjId);

        ConstantList<RepositoryObjectId> topInstances =
          evaluator.GetData(topInstancesOfProductDependency, repObjId.ModelId);

        bool hasSomeUnvisitedTopInstance = false;

        foreach (RepositoryObjectId topInstance in topInstances)
        {
          // Skipping models already on the path, as well as the root model, stops a cycle from
          // growing a path forever.
          bool wasNoInstanceVisited = 
            !path.Exists(item => item.ModelId.Equals(topInstance.ModelId));
          
          if (wasNoInstanceVisited && rootModel != topInstance.ModelId)
          {
            stack.Push(topInstance);
            hasSomeUnvisitedTopInstance = true;
          }
        }

        // If no child was pushed, the path is maximal. It is expanded now, and its last entry is
        // unwound at once, because that id will not be peeked again.
        if (!hasSomeUnvisitedTopInstance)
        {
          AddInstancesByPath(path, hashSetOfIds, prototypeCountFunc, getIdsOnlySpecifiedModels);
          path.RemoveAt(path.Count - 1);
          stack.Pop();
        }
      }
      return hashSetOfIds;
    }
  }
}
