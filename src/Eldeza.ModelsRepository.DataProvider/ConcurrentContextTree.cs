/*
 * Stores optional per-context data in a tree whose nodes are keyed by repository object ids, with
 * each context id or instance id turned into a path of ids walked down from the root. A
 * reader-writer lock guards the tree's shape: creating walks and removals with pruning take the
 * write lock, while lookups, in-place updates and traversals take the read lock. A node's data is
 * changed only inside a lock on that node, so updaters on the same node run one at a time.
 * Creating updates mark their node as in update from the walk until the data is stored. Removing
 * updates prune empty nodes upward only while those nodes carry no such mark.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CollectionsObjectPools;
using Prisarix.Common.CodeConventions;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using static Eldeza.Utils.RwLockExtensions;

namespace Eldeza.ModelsRepository.DataProvider;

public sealed class ConcurrentContextTree<TData> : ConcurrentContextTreeBase where TData : class
{
	#region Public method DataUpdaterWithPossibleCreating

	/// <summary>
	/// Passes the plain updater as the call context of a lambda that calls it; this reaches the
	/// generic overload below, which wraps it again into the result-returning form used by the
	/// private worker.
	/// </summary>
	public void UpdateContextDataWithPossibleCreating(InstanceContextId contextId,
		CreatingDataUpdater dataUpdater)
	{
		ThrowIf.Argument.IsNull(contextId, nameof(contextId));
		ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
#pragma warning disable CA1062
		UpdateContextDataWithPossibleCreating<CreatingDataUpdater>(contextId,
			(context, data) => context(data), dataUpdater);
#pragma warning restore CA1062
	}

	public void UpdateContextDataWithPossibleCreating(in InstanceId id,
		CreatingDataUpdater dataUpdater)
	{
		ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
		UpdateContextDataWithPossibleCreating<CreatingDataUpdater>(id,
			(context, data) => context(data), dataUpdater);
	}

	/// <summary>
	/// Packs the call context and updater into a tuple so the private worker's result-returning
	/// delegate can be used; the result slot is always null and is dropped.
	/// </summary>
	public void UpdateContextDataWithPossibleCreating<TCallContext>(InstanceContextId contextId,
		CreatingDataUpdater<TCallContext> dataUpdater, TCallContext callContext)
	{
		ThrowIf.Argument.IsNull(contextId, nameof(contextId));
		ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
		UpdateContextDataWithPossibleCreating<(TCallContext, CreatingDataUpdater<TCallContext>), object?>(contextId,
			(ctx, data) =>
			{
				var updated = ctx.Item2(ctx.Item1, data);
				return (null, updated);
			}, (callContext, dataUpdater));
	}

	public void UpdateContextDataWithPossibleCreating<TCallContext>(in InstanceId id,
		CreatingDataUpdater<TCallContext> dataUpdater, TCallContext callContext)
	{
		ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
		UpdateContextDataWithPossibleCreating<(TCallContext, CreatingDataUpdater<TCallContext>), object?>(id,
			(ctx, data) =>
			{
				var updated = ctx.Item2(ctx.Item1, data);
				return (null, updated);
			}, (callContext, dataUpdater));
	}

	/// <summary>
	/// Each id the path iterator yields is looked up as a child of the previous node, starting at
	/// the root; the first item the updater returns is passed back to the caller.
	/// </summary>
	public TResult UpdateContextDataWithPossibleCreating<TCallContext, TResult>(
		in InstanceId id, CreatingDataUpdater<TCallContext, TResult> dataUpdater,
		TCallContext callContext)
	{
		ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
		var pathIterator = Path.Backward(in id);
		return UpdateContextDataWithPossibleCreating(in pathIterator, dataUpdater, callContext);
	}

	public TResult UpdateContextDataWithPossibleCreating<TCallContext, TResult>(
		InstanceContextId contextId, CreatingDataUpdater<TCallContext, TResult> dataUpdater,
		TCallContext callContext)
	{
		ThrowIf.Argument.IsNull(contextId, nameof(contextId));
		ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
		var pathIterator = Path.Backward(contextId);
		return UpdateContextDataWithPossibleCreating(in pathIterator, dataUpdater,
			callContext);
	}

	/// <summary>
	/// Finds or creates every node on the path under the write lock, then runs the updater under
	/// only that node's lock, so updates to different nodes can run in parallel. The updater gets
	/// null when the node has no data yet.
	/// </summary>
	private TResult UpdateContextDataWithPossibleCreating<TNestedEnumerator, TCallContext, TResult>(
		in PathIterator<TNestedEnumerator> pathIterator,
		CreatingDataUpdater<TCallContext, TResult> dataUpdater, TCallContext callContext)
		where TNestedEnumerator : struct, IEnumerator<RepositoryObjectId>
	{
		ContextTreeNode node = _rootNode;
		using (_rwLock.UsingWriteLock())
		{
			using var enumerator = pathIterator.GetEnumerator();
			while (enumerator.MoveNext())
			{
				var id = enumerator.Current;
				node = node.GetOrAddNode(id);
			}

			// Set while the write lock is still held, so a removing call, which needs that lock,
			// cannot prune this possibly empty new node between the walk and the node lock below.
			node.IsInUpdate = true;
		}

		try
		{
			lock (node)
			{
				var (result, updated) = dataUpdater(callContext, node.Data);
				// The result is checked before it is stored, so a null return throws and the node
				// keeps its old data.
				if (updated == null)
					throw new InvalidOperationException(
						"Data updater should return not null value");
				node.Data = updated;
				return result;
			}
		}
		finally
		{
			// Runs even when the updater throws, so a failed update does not block later pruning
			// of this node.
			node.IsInUpdate = false;
		}
	}

	#endregion

	#region Public method UpdateContextDataWithPossibleRemoving

	public bool UpdateContextDataWithPossibleRemoving<TCallContext>(InstanceContextId contextId,
		RemovingDataUpdater<TCallContext> dataUpdater, TCallContext callContext)
	{
		ThrowIf.Argument.IsNull(contextId, nameof(contextId));
		ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
		var pathIterator = Path.Backward(contextId);
		return UpdateContextDataWithPossibleRemoving(in pathIterator, dataUpdater, callContext);
	}

	public bool UpdateContextDataWithPossibleRemoving<TCallContext>(in InstanceId id,
		RemovingDataUpdater<TCallContext> dataUpdater, TCallContext callContext)
	{
		ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
		var pathIterator = Path.Backward(in id);
		return UpdateContextDataWithPossibleRemoving(in pathIterator, dataUpdater, callContext);
	}

	/// <summary>
	/// Forwards the plain updater as the call context of a lambda that calls it, reaching the
	/// generic overload above.
	/// </summary>
	public bool UpdateContextDataWithPossibleRemoving(InstanceContextId contextId,
		RemovingDataUpdater dataUpdater)
	{
		ThrowIf.Argument.IsNull(contextId, nameof(contextId));
		ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
		return UpdateContextDataWithPossibleRemoving(contextId, (ctx, data) => ctx(data),
			dataUpdater);
	}

	public bool UpdateContextDataWithPossibleRemoving(in InstanceId id,
		RemovingDataUpdater dataUpdater)
	{
		ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
		return UpdateContextDataWithPossibleRemoving(id, (ctx, data) => ctx(data), dataUpdater);
	}

	/// <summary>
	/// Holds the write lock for the whole call because it can detach nodes from their parents. Each
	/// step records the parent and the child's id on a pooled stack, so the walk can be retraced
	/// upward for pruning.
	/// </summary>
	private bool UpdateContextDataWithPossibleRemoving<TNestedEnumerator, TCallContext>(
		in PathIterator<TNestedEnumerator> pathIterator,
		RemovingDataUpdater<TCallContext> dataUpdater, TCallContext callContext)
		where TNestedEnumerator : struct, IEnumerator<RepositoryObjectId>
	{
		using var _ = _rwLock.UsingWriteLock();
		var nodesStack = StackPool<(RepositoryObjectId, IContextTreeNode)>.Instance
			.GetHandler(out var nodes);
		ContextTreeNode node;
		try
		{
			node = _rootNode;
			using var enumerator = pathIterator.GetEnumerator();
			while (enumerator.MoveNext())
			{
				var id = enumerator.Current;
				nodes.Push((id, node));
				// A missing node means there is nothing to update; the pooled stack is still
				// returned by the finally block.
				if (!node.TryGetNestedContext(id, out node))
					return false;
			}

			// A node that exists only as an ancestor of other nodes has no data, so the updater is
			// not called for it.
			if (node.Data == null)
				return false;
			lock (node)
				node.Data = dataUpdater(callContext, node.Data);
			// Removes each empty node from its parent, moving up one level at a time, and stops at
			// a node that has data, has children or is in update. Example: for path a/b where b's
			// data becomes null and b has no children, b is removed from a; if a has no data and
			// no other children it is removed from the root, and the stack is then empty.
			while (nodes.Count != 0 && node is { IsEmpty: true, IsInUpdate: false })
			{
				var (id, lastNode) = nodes.Pop();
				node = (ContextTreeNode)lastNode;
				node.RemoveNode(id);
			}

			// Reports whether the node where pruning stopped is empty: true when that is an empty
			// root or an empty node still in update, false when it has data or children.
			return node.IsEmpty;
		}
		finally
		{
			nodesStack.Dispose();
		}
	}

	#endregion

	#region Public methods FindInSubtree

	public ValueTuple<int, TData?> FindInSubtree(in InstanceId id,
		Func<int, TData, bool> func, ContextTree.TraverseStrategy strategy)
	{
		ThrowIf.Argument.IsNull(func, nameof(func));
		var path = Path.From(in id);
		return FindInSubtree(in path, func, strategy);
	}

	public ValueTuple<int, TData?> FindInSubtree(InstanceContextId contextId,
		Func<int, TData, bool> func, ContextTree.TraverseStrategy strategy)
	{
		ThrowIf.Argument.IsNull(contextId, nameof(contextId));
		ThrowIf.Argument.IsNull(func, nameof(func));
		var path = Path.From(contextId);
		return FindInSubtree(in path, func, strategy);
	}

	/// <summary>
	/// The handler records a node whose data satisfies func, and the breaker then skips every node
	/// still on the stack, so the search ends at the first match in traversal order. With OnlyPath
	/// the breaker also skips nodes deeper than the path length, so a path of 2 ids searches depths
	/// 0 to 2 only. Returns (-1, default) when nothing matches.
	/// </summary>
	private ValueTuple<int, TData?> FindInSubtree<T>(in Path<T> path,
		Func<int, TData, bool> func, ContextTree.TraverseStrategy strategy)
	{
		var ctx = new FinderContext<TData>();
		TraverseSubtree(in path,
			(ctx, depth, data) =>
			{
				if (ctx.func.Invoke(depth, data))
				{
					ctx.finderContext.Found = true;
					ctx.finderContext.FoundData = data;
					ctx.finderContext.FoundAtDepth = depth;
				}
			},
			(ctx, _) => ctx.finderContext.Found
				|| (ctx.strategy == ContextTree.TraverseStrategy.OnlyPath && _ > ctx.maxDepth),
			(finderContext: ctx, func, maxDepth: path.Length, strategy));
		return ctx.Found is false
			? (-1, default)!
			: (depth: ctx.FoundAtDepth, data: ctx.FoundData);
	}

	#endregion

	#region Public method TraverseSubtreeWithData

	/// <summary>
	/// Packs the parameterless handler and breaker into a tuple call context and forwards to the
	/// generic overload, which turns the id into a path.
	/// </summary>
	public void TraverseSubtreeWithData(in InstanceId instanceId,
		NodeHandler nodeHandler,
		TraverseBreaker traverseBreaker)
	{
		ThrowIf.Argument.IsNull(traverseBreaker, nameof(traverseBreaker));
		ThrowIf.Argument.IsNull(nodeHandler, nameof(nodeHandler));
		TraverseSubtreeWithData(in instanceId,
			(ctx, depth, data) => ctx.nodeHandler(depth, data),
			(ctx, depth) => ctx.traverseBreaker(depth),
			(nodeHandler, traverseBreaker));
	}

	public void TraverseSubtreeWithData(InstanceContextId instanceContextId,
		NodeHandler nodeHandler,
		TraverseBreaker traverseBreaker)
	{
		ThrowIf.Argument.IsNull(instanceContextId, nameof(instanceContextId));
		ThrowIf.Argument.IsNull(traverseBreaker, nameof(traverseBreaker));
		ThrowIf.Argument.IsNull(nodeHandler, nameof(nodeHandler));
		TraverseSubtreeWithData(
			instanceContextId, (ctx, depth, data) => ctx.nodeHandler(depth, data),
			(ctx, depth) => ctx.traverseBreaker(depth),
			(nodeHandler, traverseBreaker));
	}

	/// <summary>
	/// No breaker is passed, so every matching node on the path and the whole subtree below its end
	/// is visited.
	/// </summary>
	public void TraverseSubtreeWithData<TCallContext>(
		in InstanceId instanceId,
		NodeHandler<TCallContext> nodeHandler,
		TCallContext callContext)
	{
		ThrowIf.Argument.IsNull(nodeHandler, nameof(nodeHandler));
		var path = Path.From(in instanceId);
		TraverseSubtree(in path, nodeHandler, null, callContext);
	}

	public void TraverseSubtreeWithData<TCallContext>(
		InstanceContextId instanceContextId,
		NodeHandler<TCallContext> nodeHandler,
		TraverseBreaker<TCallContext> traverseBreaker,
		TCallContext callContext)
	{
		ThrowIf.Argument.IsNull(instanceContextId, nameof(instanceContextId));
		ThrowIf.Argument.IsNull(traverseBreaker, nameof(traverseBreaker));
		ThrowIf.Argument.IsNull(nodeHandler, nameof(nodeHandler));
		var path = Path.From(instanceContextId);
		TraverseSubtree(in path, nodeHandler, traverseBreaker, callContext);
	}

	public void TraverseSubtreeWithData<TCallContext>(
		in InstanceId instanceId,
		NodeHandler<TCallContext> nodeHandler,
		TraverseBreaker<TCallContext> traverseBreaker,
		TCallContext callContext)
	{
		ThrowIf.Argument.IsNull(traverseBreaker, nameof(traverseBreaker));
		ThrowIf.Argument.IsNull(nodeHandler, nameof(nodeHandler));
		var path = Path.From(in instanceId);
		TraverseSubtree(in path, nodeHandler, traverseBreaker, callContext);
	}

	public void TraverseSubtreeWithData<TCallContext>(
		InstanceContextId instanceContextId,
		NodeHandler<TCallContext> nodeHandler,
		TCallContext callContext)
	{
		ThrowIf.Argument.IsNull(instanceContextId, nameof(instanceContextId));
		ThrowIf.Argument.IsNull(nodeHandler, nameof(nodeHandler));
		var path = Path.From(instanceContextId);
		TraverseSubtree(in path, nodeHandler, null, callContext);
	}

	/// <summary>
	/// Depth-first walk from the root using a pooled stack of node and depth pairs. Below the path
	/// length only children matching the path's next id are followed. From the path's end every
	/// child is followed, so the whole subtree is visited.
	/// </summary>
	private void TraverseSubtree<TCallContext, TPath>(
		in Path<TPath> path,
		NodeHandler<TCallContext> nodeHandler,
		TraverseBreaker<TCallContext>? traverseBreaker,
		TCallContext callContext)
	{
		var stackPooled = StackPool<(IContextTreeNode node, int depth)>.Instance
			.GetHandler(out var traverseStack);
		try
		{
			using var _ = _rwLock.UsingReadLock();
			traverseStack.Push((_rootNode, 0));
			while (traverseStack.Count != 0)
			{
				var (contextTreeNode, depth) = traverseStack.Pop();
				// Checked before the handler, so a skipped node is neither handled nor expanded,
				// and none of its subtree is reached.
				if (traverseBreaker?.Invoke(callContext, depth) is true)
					continue;
				var data = ((ContextTreeNode)contextTreeNode).Data;
				if (data != null)
					nodeHandler(callContext, depth, data);
				if (depth < path.Length)
				{
					// The path is indexed from its end: for a path of length 3, depth 0 reads
					// index 2 and depth 2 reads index 0.
					var id = path[path.Length - depth - 1];
					// An id without a generated part can push several children here, so more than
					// one branch may follow the path.
					contextTreeNode.PushDependentNodesToStack(id, traverseStack, depth + 1);
				}
				else
				{
					contextTreeNode.PushAllNestedNodesToStack(traverseStack, depth + 1);
				}
			}
		}
		finally
		{
			// The read lock's using scope has already ended here, so the stack goes back to its
			// pool after the lock is released.
			stackPooled.Dispose();
		}
	}

	#endregion

	#region Public method TryUpdateData

	public bool TryUpdateData(InstanceContextId contextId, Func<TData, (bool success, TData data)> dataUpdater)
	{
		ThrowIf.Argument.IsNull(contextId, nameof(contextId));
		ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
		var pathIterator = Path.Backward(contextId);
		return TryUpdateData(in pathIterator, dataUpdater);
	}

	public bool TryUpdateData(in InstanceId id,
		Func<TData, (bool success, TData data)> dataUpdater)
	{
		ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
		var pathIterator = Path.Backward(in id);
		return TryUpdateData(in pathIterator, dataUpdater);
	}

	/// <summary>
	/// Walks without creating nodes, so a missing path returns false and the updater is not called.
	/// </summary>
	private bool TryUpdateData<TNestedEnumerator>(in PathIterator<TNestedEnumerator> pathIterator,
		Func<TData, (bool success, TData data)> dataUpdater)
		where TNestedEnumerator : struct, IEnumerator<RepositoryObjectId>
	{
		// Only the read lock is held; the node's own lock serializes the updater with other
		// updaters on the same node.
		using var _ = _rwLock.UsingReadLock();
		var node = _rootNode;
		using (var enumerator = pathIterator.GetEnumerator())
			while (enumerator.MoveNext())
			{
				var id = enumerator.Current;
				if (node.TryGetNestedContext(id, out node) is false)
					return false;
			}

		lock (node)
		{
			if (node.Data == null)
				return false;
			// The data is read and replaced inside the node lock, so another updater on this node
			// cannot change it between the check and the store; a false success leaves it
			// unchanged.
			var (success, data) = dataUpdater(node.Data);
			if (success)
				node.Data = data;
			return success;
		}
	}

	#endregion

	#region Public method TryGetData

	public bool TryGetData(InstanceContextId contextId, [MaybeNullWhen(false)] out TData data)
	{
		ThrowIf.Argument.IsNull(contextId, nameof(contextId));
		var pathIterator = Path.Backward(contextId);
		return TryGetData(in pathIterator, out data);
	}

	public bool TryGetData(in InstanceId id, [MaybeNullWhen(false)] out TData data) 
	{
		var pathIterator = Path.Backward(in id);
		return TryGetData(in pathIterator, out data);
	}

	/// <summary>
	/// Reads the node's data without taking the node lock; a node that exists but has no data
	/// reports false, just like a missing path.
	/// </summary>
	private bool TryGetData<TNestedEnumerator>(in PathIterator<TNestedEnumerator> pathIterator,
		out TData? data)
		where TNestedEnumerator : struct, IEnumerator<RepositoryObjectId>
	{
		using var _ = _rwLock.UsingReadLock();
		var node = _rootNode;
		using (var enumerator = pathIterator.GetEnumerator())
			while (enumerator.MoveNext())
			{
				var id = enumerator.Current;
				if (node.TryGetNestedContext(id, out node) is false)
				{
					data = default;
					return false;
				}
			}

		data = node.Data;
		return data is not null;
	}

	#endregion

	/// <summary>
	/// Holds data for an empty path and is never removed, since pruning only detaches children from
	/// their parents.
	/// </summary>
	private readonly ContextTreeNode _rootNode = new();
	private readonly ReaderWriterLockSlim _rwLock = new();

	#region Nested type: ContextTreeNode

	/// <summary>
	/// Each child is indexed twice: by its exact id in _nestedContexts and by its id without the
	/// generated part in _descendantContexts, where one key can group several children. Both maps
	/// are created on first use.
	/// </summary>
	private sealed class ContextTreeNode : IContextTreeNode
	{
		/// <summary>
		/// Keys compare without the generated part, so a set holds every child whose id differs
		/// from the others only in that part.
		/// </summary>
		private Dictionary<RepositoryObjectId, HashSet<ContextTreeNode>>? _descendantContexts;
		private Dictionary<RepositoryObjectId, ContextTreeNode>? _nestedContexts;

		#region Public properties: Data

		public TData? Data { get; set; }

		#endregion

		#region Public properties: IsEmpty

		/// <summary>
		/// A node with no data and no children can be pruned by a removing update.
		/// </summary>
		public bool IsEmpty => Data == null && (_nestedContexts == null || _nestedContexts.Count == 0);

		#endregion

		#region Public properties: IsInUpdate

		/// <summary>
		/// A counter rather than a flag: with two concurrent creators on one node it goes 0, 1, 2,
		/// and the node stays in update after the first finishes until the count returns to 0.
		/// </summary>
		private int _updateCount;

		public bool IsInUpdate
		{
			get => Volatile.Read(ref _updateCount) != 0;
			set
			{
				if (value)
					Interlocked.Increment(ref _updateCount);
				else
					Interlocked.Decrement(ref _updateCount);
			}
		}

		#endregion

		#region Public method GetOrAddNode

		/// <summary>
		/// Called only by creating updates under the write lock, so both maps change together; an
		/// existing child is returned without touching _descendantContexts.
		/// </summary>
		public ContextTreeNode GetOrAddNode(RepositoryObjectId repositoryObjectId)
		{
			ThrowIf.Argument.IsNull(repositoryObjectId, nameof(repositoryObjectId));
			_nestedContexts ??= new Dictionary<RepositoryObjectId, ContextTreeNode>();
			if (_nestedContexts.TryGetValue(repositoryObjectId, out var node))
				return node;
			_descendantContexts ??= new Dictionary<RepositoryObjectId, HashSet<ContextTreeNode>>(
				RepositoryObjectIdWithoutGeneratedPartComparer.Instance);
			var newNode = new ContextTreeNode();
			_nestedContexts.Add(repositoryObjectId, newNode);
			_descendantContexts.GetOrAdd(repositoryObjectId,
					() => new HashSet<ContextTreeNode>())
				.Add(newNode);
			return newNode;
		}

		#endregion

		#region Public method RemoveNode

		public void RemoveNode(RepositoryObjectId repositoryObjectId)
		{
			ThrowIf.Argument.IsNull(repositoryObjectId, nameof(repositoryObjectId));
			if (_nestedContexts == null ||
				false == _nestedContexts.Remove(repositoryObjectId, out var node))
				throw new InvalidOperationException(
					$"Unknown descendant {repositoryObjectId}");
			// The null-forgiving access relies on every child having been added through
			// GetOrAddNode, which creates _descendantContexts before its first add.
			_descendantContexts![repositoryObjectId].Remove(node);
		}

		#endregion
		
		/// <summary>
		/// Exact lookup with the generated part included; a node with no children yet returns
		/// false.
		/// </summary>
		public bool TryGetNestedContext(RepositoryObjectId id,
			[MaybeNullWhen(false)] out ContextTreeNode contextTreeNode)
		{
			ThrowIf.Argument.IsNull(id, nameof(id));
			if (_nestedContexts == null)
			{
				contextTreeNode = null;
				return false;
			}

			return _nestedContexts.TryGetValue(id, out contextTreeNode);
		}
		/// <summary>
		/// An id without a generated part matches every child sharing the rest of the id; an id
		/// with one matches only the child with that exact id. Every pushed entry gets the same
		/// depth.
		/// </summary>
		public void PushDependentNodesToStack(RepositoryObjectId id, Stack<(IContextTreeNode Node, int Depth)> traverseStack, int depth)
		{
			ThrowIf.Argument.IsNull(id, nameof(id));
			ThrowIf.Argument.IsNull(traverseStack, nameof(traverseStack));
			if (!id.GeneratedId.HasValue)
			{
				if (_descendantContexts != null && _descendantContexts.TryGetValue(id, out var descendants))
					foreach (var descendant in descendants)
						traverseStack.Push((descendant, depth));
			}
			else if(_nestedContexts != null && _nestedContexts.TryGetValue(id, out var nestedNode))
				traverseStack.Push((nestedNode, depth));
		}

		/// <summary>
		/// Used once the traversal is past the path's end; pushes each child whatever its id.
		/// </summary>
		public void PushAllNestedNodesToStack(Stack<(IContextTreeNode Node, int Depth)> traverseStack, int depth)
		{
			ThrowIf.Argument.IsNull(traverseStack, nameof(traverseStack));
			if(_nestedContexts == null)
				return;
			foreach (var (_, node) in _nestedContexts)
				traverseStack.Push((node, depth));
		}
	}

	#endregion

	#region Nested delegates

	/// <summary>
	/// Gets null when the node has no data yet and must return non-null data, or the update throws.
	/// </summary>
	public delegate TData CreatingDataUpdater(TData? data);

	public delegate TData CreatingDataUpdater<in TCallContext>(TCallContext callContext, TData? data);

	/// <summary>
	/// The first item goes back to the caller of the creating update; the second becomes the node's
	/// data.
	/// </summary>
	public delegate (TResult, TData) CreatingDataUpdater<in TCallContext, TResult>(TCallContext callContext, TData? data);

	public delegate void NodeHandler(int depth, TData nodeData);

	public delegate void NodeHandler<in TCallContext>(TCallContext callContext, int depth, TData nodeData);

	/// <summary>
	/// Returning null clears the data and lets the node be pruned if it has no children.
	/// </summary>
	public delegate TData? RemovingDataUpdater(TData data);

	public delegate TData? RemovingDataUpdater<in TCallContext>(TCallContext callContext, TData data);

	/// <summary>
	/// Returning true skips the node at that depth together with its whole subtree.
	/// </summary>
	public delegate bool TraverseBreaker(int depth);

	public delegate bool TraverseBreaker<in TCallContext>(TCallContext callContext, int depth);

	#endregion
}
