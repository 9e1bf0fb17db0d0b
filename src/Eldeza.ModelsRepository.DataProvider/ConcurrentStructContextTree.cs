using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Utils;
using Prisarix.Common.Guard;
using Eldeza.CollectionsObjectPools;
using System.Threading;
using Prisarix.Extensions;

namespace Eldeza.ModelsRepository.DataProvider
{
	/// <summary> Дерево контекстов с данными. </summary>
	/// <typeparam name="TData"> Структура с информацией о контексте. </typeparam>
	/// <remarks>
	/// <para> Доступ к дереву синхронизирован блокировкой на чтение/запись. </para>
	/// </remarks>
	/// <seealso cref="Dictionary{TKey,TValue}"/>
	[SuppressMessage("ReSharper", "InconsistentlySynchronizedField")]
	public sealed class ConcurrentStructContextTree<TData> : ConcurrentContextTreeBase
		where TData: struct
	{
		private readonly StructContextTreeNode _rootNode = new StructContextTreeNode();

		private readonly ReaderWriterLockSlim _rwLock = new ReaderWriterLockSlim();

		/// <summary> Обновить данные контекста с возможным созданием. </summary>
		/// <param name="contextId"> Идентификатор контекста . </param>
		/// <param name="dataUpdater"> Обновитель данных контекста. </param>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="contextId"/> — <see langword="null"/>. </exception>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="dataUpdater"/> — <see langword="null"/>. </exception>
		public void UpdateContextDataWithPossibleCreating(InstanceContextId contextId, CreatingDataUpdater dataUpdater)
		{
			Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));
			Guard.ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
			UpdateContextDataWithPossibleCreating<CreatingDataUpdater>(contextId,
			                                                           static (ctx, data) => ctx(data),
			                                                           dataUpdater);
		}

		/// <summary> Обновить данные контекста с возможным созданием. </summary>
		/// <param name="id"> Идентификатор контекста. </param>
		/// <param name="dataUpdater"> Обновитель данных контекста. </param>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="dataUpdater"/> — <see langword="null"/>. </exception>
		public void UpdateContextDataWithPossibleCreating(in InstanceId id, CreatingDataUpdater dataUpdater)
		{
			Guard.ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
			UpdateContextDataWithPossibleCreating<CreatingDataUpdater>(in id,
			                                                           static (context, data) => context(data),
			                                                           dataUpdater);
		}

		/// <summary> Обновить данные контекста с возможным созданием. </summary>
		/// <typeparam name="TCallContext"> Контекст обновления данных. </typeparam>
		/// <param name="contextId"> Идентификатор контекста . </param>
		/// <param name="dataUpdater"> Обновитель данных контекста. </param>
		/// <param name="callContext"> Контекст обновления данных. </param>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="contextId"/> — <see langword="null"/>. </exception>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="dataUpdater"/> — <see langword="null"/>. </exception>
		public void UpdateContextDataWithPossibleCreating<TCallContext>(InstanceContextId contextId, CreatingDataUpdater<TCallContext> dataUpdater, TCallContext callContext)
		{
			Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));
			Guard.ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
			UpdateContextDataWithPossibleCreating(contextId,
			                                      static (ctx, data) =>
			                                      {
				                                      TData h = ctx.dataUpdater(ctx.callContext, data);
				                                      // The result slot is unused, so null is returned
				                                      // only to fit the two-value updater signature.
				                                      return ((object)null, h);
			                                      },
			                                      (callContext, dataUpdater));
		}

		/// <summary> Обновить данные контекста с возможным созданием. </summary>
		/// <typeparam name="TCallContext"> Контекст обновления данных. </typeparam>
		/// <param name="id"> Идентификатор контекста. </param>
		/// <param name="updater"> Обновитель данных контекста. </param>
		/// <param name="callContext"> Контекст обновления данных. </param>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="updater"/> — <see langword="null"/>. </exception>
		public void UpdateContextDataWithPossibleCreating<TCallContext>(in InstanceId id, CreatingDataUpdater<TCallContext> updater, TCallContext callContext)
		{
			Guard.ThrowIf.Argument.IsNull(updater, nameof(updater));
			UpdateContextDataWithPossibleCreating(in id,
			                                      static (ctx, data) =>
			                                      {
				                                      TData h = ctx.updater(ctx.callContext, data);
				                                      return ((object)null, h);
			                                      },
			                                      (callContext, updater));
		}

		/// <summary> Обновить данные контекста с возможным созданием. </summary>
		/// <typeparam name="TCallContext"> Контекст обновления данных. </typeparam>
		/// <typeparam name="TResult"> Тип результата обработки данных. </typeparam>
		/// <param name="id"> Идентификатор контекста. </param>
		/// <param name="dataUpdater"> Обновитель данных контекста. </param>
		/// <param name="callContext"> Контекст обновления данных. </param>
		/// <returns> Результат выполнения обновителя данных <paramref name="dataUpdater"/>. </returns>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="dataUpdater"/> — <see langword="null"/>. </exception>
		public TResult UpdateContextDataWithPossibleCreating<TCallContext, TResult>(in InstanceId id,
		                                                                            CreatingDataUpdater<TCallContext, TResult> dataUpdater,
		                                                                            TCallContext callContext)
		{
			Guard.ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
			// Path.Backward gives the order from the root downwards that the node walk below
			// consumes.
			var path = Path.Backward(in id);
			return UpdateContextDataWithPossibleCreating(in path, dataUpdater, callContext);
		}

		/// <summary> Обновить данные контекста с возможным созданием. </summary>
		/// <typeparam name="TCallContext"> Контекст обновления данных. </typeparam>
		/// <typeparam name="TResult"> Тип результата обработки данных. </typeparam>
		/// <param name="contextId"> Идентификатор контекста. </param>
		/// <param name="dataUpdater"> Обновитель данных контекста. </param>
		/// <param name="callContext"> Контекст обновления данных. </param>
		/// <returns> Результат выполнения обновителя данных <paramref name="dataUpdater"/>. </returns>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="contextId"/> — <see langword="null"/>. </exception>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="dataUpdater"/> — <see langword="null"/>. </exception>
		public TResult UpdateContextDataWithPossibleCreating<TCallContext, TResult>(InstanceContextId contextId,
		                                                                            CreatingDataUpdater<TCallContext, TResult> dataUpdater,
		                                                                            TCallContext callContext)
		{
			Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));
			Guard.ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
			var path = Path.Backward(contextId);
			return UpdateContextDataWithPossibleCreating(in path, dataUpdater, callContext);
		}

		/// <summary>
		/// Write lock only covers finding or creating the node along the path; the updater runs
		/// after release, under the node's own monitor, so long updaters do not block the whole
		/// tree. Setting IsInUpdate before release keeps a concurrent remover from pruning the
		/// freshly created, still data-less node.
		/// </summary>
		private TResult UpdateContextDataWithPossibleCreating<TNestedEnumerator, TCallContext, TResult>(
			in PathIterator<TNestedEnumerator> pathIterator,
			CreatingDataUpdater<TCallContext, TResult> dataUpdater,
			TCallContext callContext)
			where TNestedEnumerator: struct, IEnumerator<RepositoryObjectId>
		{
			StructContextTreeNode node = _rootNode;
			using (_rwLock.UsingWriteLock())
			{
				using (TNestedEnumerator iter = pathIterator.GetEnumerator())
				{
					while (iter.MoveNext())
					{
						var id = iter.Current;
						node = node.GetOrAddNode(id);
					}
				}
				// Must be set while the write lock is still held; otherwise a remover could take
				// the write lock between release and the update and detach this empty node, and
				// the data would then be written to an orphan.
				node.IsInUpdate = true;
			}
			try
			{
				// Locking the node serialises updaters of the same context with each other and
				// with the removing path; different contexts can update in parallel.
				lock (node)
				{
					(TResult result, TData data) = dataUpdater(callContext, node.NodeData);
					node.NodeData = data;
					return result;
				}
			}
			finally
			{
				// Cleared in finally so an exception thrown by the updater does not leave the node
				// permanently shielded from pruning.
				node.IsInUpdate = false;
			}
		}

		/// <summary> Обновить данные контекста с возможным удалением </summary>
		/// <param name="id"> Идентификатор контекста. </param>
		/// <param name="dataUpdater"> Обновитель данных контекста. </param>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="dataUpdater"/> — <see langword="null"/>. </exception>
		public bool UpdateContextDataWithPossibleRemoving(in InstanceId id, RemovingDataUpdater dataUpdater)
		{
			Guard.ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
			return UpdateContextDataWithPossibleRemoving<RemovingDataUpdater>(in id,
			                                                                  static (ctx, data) => ctx(data),
			                                                                  dataUpdater);
		}

		/// <summary> Обновить данные контекста с возможным удалением </summary>
		/// <param name="contextId"> Идентификатор контекста . </param>
		/// <param name="dataUpdater"> Обновитель данных контекста. </param>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="contextId"/> — <see langword="null"/>. </exception>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="dataUpdater"/> — <see langword="null"/>. </exception>
		public bool UpdateContextDataWithPossibleRemoving(InstanceContextId contextId, RemovingDataUpdater dataUpdater)
		{
			Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));
			Guard.ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
			return UpdateContextDataWithPossibleRemoving<RemovingDataUpdater>(contextId,
			                                                                  static (ctx, data) => ctx(data),
			                                                                  dataUpdater);
		}

		/// <summary> Обновить данные контекста с возможным удалением. </summary>
		/// <typeparam name="TCallContext"> Контекст обновления данных. </typeparam>
		/// <param name="id"> Идентификатор контекста . </param>
		/// <param name="dataUpdater"> Обновитель данных контекста. </param>
		/// <param name="callContext"> Контекст обновления данных. </param>
		/// <returns> Признак, полностью ли контекст удалён. </returns>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="dataUpdater"/> — <see langword="null"/>. </exception>
		public bool UpdateContextDataWithPossibleRemoving<TCallContext>(in InstanceId id,
		                                                                RemovingDataUpdater<TCallContext> dataUpdater,
		                                                                TCallContext callContext)
		{
			Guard.ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
			var path = Path.Backward(in id);
			return UpdateContextDataWithPossibleRemoving(in path, dataUpdater, callContext);
		}

		/// <summary> Обновить данные контекста с возможным удалением. </summary>
		/// <typeparam name="TCallContext"> Контекст обновления данных. </typeparam>
		/// <param name="contextId"> Идентификатор контекста . </param>
		/// <param name="dataUpdater"> Обновитель данных контекста. </param>
		/// <param name="callContext"> Контекст обновления данных. </param>
		/// <returns> Признак, полностью ли контекст удалён. </returns>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="contextId"/> — <see langword="null"/>. </exception>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="dataUpdater"/> — <see langword="null"/>. </exception>
		public bool UpdateContextDataWithPossibleRemoving<TCallContext>(InstanceContextId contextId,
		                                                                RemovingDataUpdater<TCallContext> dataUpdater,
		                                                                TCallContext callContext)
		{
			Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));
			Guard.ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
			var path = Path.Backward(contextId);
			return UpdateContextDataWithPossibleRemoving(in path,dataUpdater, callContext);
		}

		/// <summary>
		/// Walks down the path recording every (child id, parent) pair, so that after the update
		/// empty nodes can be detached bottom-up. Returns false if any step of the path or the
		/// node's data is missing, without calling the updater.
		/// </summary>
		private bool UpdateContextDataWithPossibleRemoving<TNestedEnumerator, TCallContext>(
			in PathIterator<TNestedEnumerator> pathIterator, RemovingDataUpdater<TCallContext> dataUpdater, TCallContext callContext)
			where TNestedEnumerator: struct, IEnumerator<RepositoryObjectId>
		{
			using (_rwLock.UsingWriteLock())
			{
				using PooledObjectHandler<Stack<(RepositoryObjectId, IContextTreeNode)>> handler = StackPool<(RepositoryObjectId, IContextTreeNode)>.Instance.GetHandler(out var traverseStack);
				var currentNode = _rootNode;
				using var pathIter = pathIterator.GetEnumerator();
				while (pathIter.MoveNext())
				{
					RepositoryObjectId nestedContextId = pathIter.Current;
					// The pair is pushed before the lookup, so on a failed lookup the stack holds
					// an entry for a child that does not exist; this is harmless only because the
					// method returns at once.
					traverseStack.Push((nestedContextId, currentNode));
					if (!currentNode.TryGetNestedContext(nestedContextId, out currentNode))
					{
						return false;
					}
				}
				// A node that exists only as an intermediate step has no data; the removing
				// updater takes a non-null value, so such nodes are left alone.
				if (currentNode.NodeData is null)
				{
					return false;
				}
				lock (currentNode)
				{
					currentNode.NodeData = dataUpdater(callContext, currentNode.NodeData.Value);
				}
				// Pruning climbs while the current node has no data and no children and nobody is
				// mid-update on it. Example: path a/b/c where only c had data and the updater
				// returns null: c, then b, then a are removed from their parents if each is left
				// empty; it stops at the first parent that still has data or other children.
				while (currentNode is { IsEmpty: true, IsInUpdate: false } && traverseStack.Count > 0)
				{
					(RepositoryObjectId id, IContextTreeNode parentNode) = traverseStack.Pop();
					// The stack stores IContextTreeNode, but only StructContextTreeNode instances
					// are ever pushed here, so the cast holds.
					currentNode = (StructContextTreeNode)parentNode;
					currentNode.RemoveNode(id);
				}
				// True means the last node reached is empty; when the whole chain was pruned this
				// is the root, so the result reports whether the tree itself became empty.
				return currentNode.IsEmpty;
			}
		}

		/// <summary> Поиск в поддереве. </summary>
		/// <param name="id"> Идентификатор элемента дерева, с которого производится поиск. </param>
		/// <param name="func"> Предикат поиска. </param>
		/// <param name="strategy"> Направление поиска. </param>
		/// <returns> Пара, состоящая из уровня найденного элемента и его данных. </returns>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="func"/> — <see langword="null"/>. </exception>
		public (int Depth, TData? Data) FindInSubtree(in InstanceId id, Func<int, TData, bool> func,
		                                              ContextTree.TraverseStrategy strategy)
		{
			Guard.ThrowIf.Argument.IsNull(func, nameof(func));
			// Path.From is indexed from the end by TraverseSubtree, unlike Path.Backward, which is
			// enumerated forwards.
			var path = Path.From(in id);
			return FindInSubtree(in path, func, strategy);
		}

		/// <summary> Поиск в поддереве. </summary>
		/// <param name="contextId"> Идентификатор контекста, с которого производится поиск. </param>
		/// <param name="func"> Предикат поиска. </param>
		/// <param name="strategy"> Направление поиска. </param>
		/// <returns> Пара, состоящая из уровня найденного элемента и его данных. </returns>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="contextId"/> — <see langword="null"/>. </exception>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="func"/> — <see langword="null"/>. </exception>
		public (int Depth, TData? Data) FindInSubtree(InstanceContextId contextId, Func<int, TData, bool> func,
		                                              ContextTree.TraverseStrategy strategy)
		{
			Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));
			Guard.ThrowIf.Argument.IsNull(func, nameof(func));
			var path = Path.From(contextId);
			return FindInSubtree(in path, func, strategy);
		}

		/// <summary>
		/// Being depth-first with a stack, the first match is not necessarily the shallowest; which
		/// one wins depends on push order.
		/// </summary>
		private (int Depth, TData? Data) FindInSubtree<T>(in Path<T> path, Func<int, TData, bool> func,
		                                                  ContextTree.TraverseStrategy strategy)
		{
			var finderContext = new FinderContext<TData>();
			TraverseSubtree(in path,
			                static (ctx, depth, data) =>
			                {
				                if (ctx.Item2(depth, data))
				                {
					                ctx.Item1.Found = true;
					                ctx.Item1.FoundData = data;
					                ctx.Item1.FoundAtDepth = depth;
				                }
			                },
			                static (ctx, depth) => ctx.Item1.Found || ctx.Item3 == ContextTree.TraverseStrategy.OnlyPath && depth > ctx.Item4,
			                (finderContext, func, strategy, path.Length));
			(int, TData) result = finderContext.Found ? (finderContext.FoundAtDepth, finderContext.FoundData) : (-1, default);
			return (result.Item1, result.Item2);
		}

		/// <summary> Пройти по дереву каждый узел которого содержит данные. Обнаружение узла не содержащего данных прекращает обход поддерева с этим узлом. </summary>
		/// <param name="contextId"> Идентификатор контекста, с которого начинается обход. </param>
		/// <param name="nodeHandler"> Обработчик узла с данными. </param>
		/// <param name="traverseBreaker"> Предикат прекращения обхода поддерева. </param>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="traverseBreaker"/> — <see langword="null"/>. </exception>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="nodeHandler"/> — <see langword="null"/>. </exception>
		public void TraverseSubtreeWithData(in InstanceId contextId, NodeHandler nodeHandler,
		                                    TraverseBreaker traverseBreaker)
		{
			Guard.ThrowIf.Argument.IsNull(traverseBreaker, nameof(traverseBreaker));
			Guard.ThrowIf.Argument.IsNull(nodeHandler, nameof(nodeHandler));
			TraverseSubtreeWithData(in contextId,
			                                     static (ctx, depth, data) => ctx.Item1(depth, data),
			                                     static (ctx, depth) => ctx.Item2(depth),
			                                     (nodeHandler, traverseBreaker));
		}

		/// <summary> Пройти по дереву каждый узел которого содержит данные. Обнаружение узла не содержащего данных прекращает обход поддерева с этим узлом. </summary>
		/// <param name="contextId"> Идентификатор контекста, с которого начинается обход. </param>
		/// <param name="nodeHandler"> Обработчик узла с данными. </param>
		/// <param name="traverseBreaker"> Предикат прекращения обхода поддерева. </param>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="contextId"/> — <see langword="null"/>. </exception>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="traverseBreaker"/> — <see langword="null"/>. </exception>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="nodeHandler"/> — <see langword="null"/>. </exception>
		public void TraverseSubtreeWithData(InstanceContextId contextId, NodeHandler nodeHandler,
		                                    TraverseBreaker traverseBreaker)
		{
			Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));
			Guard.ThrowIf.Argument.IsNull(traverseBreaker, nameof(traverseBreaker));
			Guard.ThrowIf.Argument.IsNull(nodeHandler, nameof(nodeHandler));
			TraverseSubtreeWithData(contextId,
			                                     static (ctx, depth, data) => ctx.Item1(depth, data),
			                                     static (ctx, depth) => ctx.Item2(depth),
			                                     (nodeHandler, traverseBreaker));
		}

		/// <summary> Пройти по дереву каждый узел которого содержит данные. Обнаружение узла не содержащего данных прекращает обход поддерева с этим узлом. </summary>
		/// <typeparam name="TCallContext"> Контекст обработки данных. </typeparam>
		/// <param name="id"> Идентификатор контекста, с которого начинается обход. </param>
		/// <param name="nodeHandler"> Обработчик узла с данными. </param>
		/// <param name="callContext"> Контекст обработки данных. </param>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="nodeHandler"/> — <see langword="null"/>. </exception>
		public void TraverseSubtreeWithData<TCallContext>(in InstanceId id, NodeHandler<TCallContext> nodeHandler,
		                                                  TCallContext callContext)
		{
			Guard.ThrowIf.Argument.IsNull(nodeHandler, nameof(nodeHandler));
			var path = Path.From(in id);
			TraverseSubtree(in path,
			                nodeHandler,
			                null,
			                callContext);
		}

		/// <summary> Пройти по дереву каждый узел которого содержит данные. Обнаружение узла не содержащего данных прекращает обход поддерева с этим узлом. </summary>
		/// <typeparam name="TCallContext"> Контекст обработки данных. </typeparam>
		/// <param name="contextId"> Идентификатор контекста, с которого начинается обход. </param>
		/// <param name="nodeHandler"> Обработчик узла с данными. </param>
		/// <param name="traverseBreaker"> Предикат прекращения обхода поддерева. </param>
		/// <param name="callContext"> Контекст обработки данных. </param>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="contextId"/> — <see langword="null"/>. </exception>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="traverseBreaker"/> — <see langword="null"/>. </exception>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="nodeHandler"/> — <see langword="null"/>. </exception>
		public void TraverseSubtreeWithData<TCallContext>(InstanceContextId contextId, NodeHandler<TCallContext> nodeHandler,
		                                                  TraverseBreaker<TCallContext> traverseBreaker, TCallContext callContext)
		{
			Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));
			Guard.ThrowIf.Argument.IsNull(traverseBreaker, nameof(traverseBreaker));
			Guard.ThrowIf.Argument.IsNull(nodeHandler, nameof(nodeHandler));
			var path = Path.From(contextId);
			TraverseSubtree(in path,
			                nodeHandler,
			                traverseBreaker,
			                callContext);
		}

		/// <summary> Пройти по дереву каждый узел которого содержит данные. Обнаружение узла не содержащего данных прекращает обход поддерева с этим узлом. </summary>
		/// <typeparam name="TCallContext"> Контекст обработки данных. </typeparam>
		/// <param name="id"> Идентификатор контекста, с которого начинается обход. </param>
		/// <param name="nodeHandler"> Обработчик узла с данными. </param>
		/// <param name="traverseBreaker"> Предикат прекращения обхода поддерева. </param>
		/// <param name="callContext"> Контекст обработки данных. </param>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="traverseBreaker"/> — <see langword="null"/>. </exception>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="nodeHandler"/> — <see langword="null"/>. </exception>
		public void TraverseSubtreeWithData<TCallContext>(in InstanceId id, NodeHandler<TCallContext> nodeHandler,
		                                                  TraverseBreaker<TCallContext> traverseBreaker, TCallContext callContext)
		{
			Guard.ThrowIf.Argument.IsNull(traverseBreaker, nameof(traverseBreaker));
			Guard.ThrowIf.Argument.IsNull(nodeHandler, nameof(nodeHandler));
			var path = Path.From(in id);
			TraverseSubtree(in path,
			                nodeHandler,
			                traverseBreaker,
			                callContext);
		}

		/// <summary> Пройти по дереву каждый узел которого содержит данные. Обнаружение узла не содержащего данных прекращает обход поддерева с этим узлом. </summary>
		/// <typeparam name="TCallContext"> Контекст обработки данных. </typeparam>
		/// <param name="contextId"> Идентификатор контекста, с которого начинается обход. </param>
		/// <param name="nodeHandler"> Обработчик узла с данными. </param>
		/// <param name="callContext"> Контекст обработки данных. </param>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="contextId"/> — <see langword="null"/>. </exception>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="nodeHandler"/> — <see langword="null"/>. </exception>
		public void TraverseSubtreeWithData<TCallContext>(InstanceContextId contextId, NodeHandler<TCallContext> nodeHandler,
		                                                  TCallContext callContext)
		{
			Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));
			Guard.ThrowIf.Argument.IsNull(nodeHandler, nameof(nodeHandler));
			var path = Path.From(contextId);
			TraverseSubtree(in path,
			                 nodeHandler,
			                 null,
			                 callContext);
		}

		/// <summary>
		/// Depth-first walk from the root under the read lock. For depth below path.Length only
		/// nodes matching the path element at that level are followed; past the end of the path the
		/// whole subtree is visited. Depth 0 is the root.
		/// </summary>
		private void TraverseSubtree<TCallContext,TPath>(in Path<TPath> path, 
		                                              NodeHandler<TCallContext> nodeHandler,
			                                          TraverseBreaker<TCallContext>? traverseBreaker, TCallContext callContext)
		{
			using PooledObjectHandler<Stack<(IContextTreeNode, int)>> handler = StackPool<(IContextTreeNode, int)>.Instance.GetHandler(out var stack);
			using (_rwLock.UsingReadLock())
			{
				stack.Push((_rootNode, 0));
				while (stack.Count != 0)
				{
					var (node, depth) = stack.Pop();
					// A true result skips this node, its data and its whole subtree, but the other
					// entries already on the stack are still processed.
					if (traverseBreaker != null && traverseBreaker(callContext, depth))
					{
						continue;
					}
					// Nodes without data are still descended into; only the handler call is
					// skipped.
					if (((StructContextTreeNode)node).NodeData is { } data)
					{
						nodeHandler(callContext, depth, data);
					}
					if (depth < path.Length)
					{
						// path[^(depth + 1)] takes elements from the end: for a path of length 3,
						// depth 0 uses path[2], depth 1 uses path[1], depth 2 uses path[0].
						// Path.From therefore has to yield elements in the reverse of the order
						// they are matched.
						node.PushDependentNodesToStack(path[^(depth + 1)], stack, depth + 1);
					}
					else
					{
						node.PushAllNestedNodesToStack(stack, depth + 1);
					}
				}
			}
		}

		/// <summary> Попытаться обновить данные контекста. </summary>
		/// <param name="contextId"> Идентификатор контекста. </param>
		/// <param name="dataUpdater"> Обновитель данных контекста. </param>
		/// <returns> Признак, успешно ли прошло обновление данных. </returns>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="contextId"/> — <see langword="null"/>. </exception>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="dataUpdater"/> — <see langword="null"/>. </exception>
		public bool TryUpdateData(InstanceContextId contextId, Func<TData, (bool Success, TData Data)> dataUpdater)
		{
			Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));
			Guard.ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
			var path = Path.Backward(contextId);
			return TryUpdateData(in path,dataUpdater);
		}

		/// <summary> Попытаться обновить данные контекста. </summary>
		/// <param name="id"> Идентификатор контекста. </param>
		/// <param name="dataUpdater"> Обновитель данных контекста. </param>
		/// <returns> Признак, успешно ли прошло обновление данных. </returns>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="dataUpdater"/> — <see langword="null"/>. </exception>
		public bool TryUpdateData(in InstanceId id, Func<TData, (bool Success, TData Data)> dataUpdater)
		{
			Guard.ThrowIf.Argument.IsNull(dataUpdater, nameof(dataUpdater));
			var path = Path.Backward(in id);
			return TryUpdateData(in path, dataUpdater);
		}

		/// <summary>
		/// Runs under the read lock; the data read and write are serialised through the node's
		/// monitor against other TryUpdateData calls and the node-locked updaters of the creating
		/// and removing paths.
		/// </summary>
		private bool TryUpdateData<TNestedEnumerator>(in PathIterator<TNestedEnumerator> pathIterator, Func<TData, (bool Success, TData Data)> dataUpdater)
			where TNestedEnumerator: struct, IEnumerator<RepositoryObjectId>
		{
			using (_rwLock.UsingReadLock())
			{
				StructContextTreeNode node = _rootNode;
				using (TNestedEnumerator iter = pathIterator.GetEnumerator())
				{
					while (iter.MoveNext())
					{
						RepositoryObjectId addressee = iter.Current;
						if (!node.TryGetNestedContext(addressee, out node))
						{
							return false;
						}
					}
				}
				lock (node)
				{
					// Missing data counts as failure; the updater is never called with an empty node.
					if (node.NodeData is { } meta)
					{
						(bool success, TData data) = dataUpdater(meta);
						if (success)
						{
							node.NodeData = data;
						}
						return success;
					}
				}
			}
			return false;
		}

		/// <summary> Получить данные контекста. </summary>
		/// <param name="contextId"> Идентификатор контекста. </param>
		/// <param name="data"> Данные контекста. </param>
		/// <returns> Признак, был ли получен контекст. </returns>
		/// <exception cref="ArgumentNullException"> Значение <paramref name="contextId"/> — <see langword="null"/>. </exception>
		public bool TryGetData(InstanceContextId contextId, out TData data)
		{
			Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));
			var path = Path.Backward(contextId);
			return TryGetData(in path, out data);
		}

		/// <summary> Получить данные контекста. </summary>
		/// <param name="id"> Идентификатор контекста. </param>
		/// <param name="data"> Данные контекста. </param>
		/// <returns> Признак, был ли получен контекст. </returns>
		public bool TryGetData(in InstanceId id, out TData data)
		{
			var path = Path.Backward(in id);
			return TryGetData(in path, out data);
		}

		/// <summary>
		/// A node present only as an intermediate step, without data, reports false just like a
		/// missing path.
		/// </summary>
		private bool TryGetData<TNestedEnumerator>(in PathIterator<TNestedEnumerator> pathIterator, out TData data)
			where TNestedEnumerator: struct, IEnumerator<RepositoryObjectId>
		{
			using (_rwLock.UsingReadLock())
			{
				StructContextTreeNode node = _rootNode;
				using (TNestedEnumerator iter = pathIterator.GetEnumerator())
				{
					while (iter.MoveNext())
					{
						RepositoryObjectId addressee = iter.Current;
						if (!node.TryGetNestedContext(addressee, out node))
						{
							data = default;
							return false;
						}
					}
				}
				if (node.NodeData is { } meta)
				{
					data = meta;
					return true;
				}
				data = default;
				return false;
			}
		}

		/// <summary>
		/// A node keeps children by exact id and, in parallel, groups them by id with the generated
		/// part ignored, so a lookup by an id without a generated part can reach every child
		/// sharing the rest of the id.
		/// </summary>
		private sealed class StructContextTreeNode : IContextTreeNode
		{
			private Dictionary<RepositoryObjectId, StructContextTreeNode>? _nestedContexts;
			private Dictionary<RepositoryObjectId, HashSet<StructContextTreeNode>>? _descendantContexts;
			private int _updatesInProgress;

			/// <summary>
			/// A node with data or with at least one child is not empty and is never pruned.
			/// </summary>
			public bool IsEmpty => NodeData is null && (_nestedContexts is null || _nestedContexts.Count == 0);

			/// <summary> В данный момент происходит обновление данных узла. </summary>
			/// <remarks>
			/// <para> Сигнализирует, что не следует удалять узлы без данных, вложенные в данный: </para>
			/// <para> - выполняется перемещение данных в найденных контекстах (в рамках внешней операции может переместиться на более высокий уровень с потерей связи со структурой); </para>
			/// <para> - создан узел для контекста, однако данные (которые могут определять нестабильность при отсутствии вложенных узлов, такие как MaxAge) ещё не успели записаться. </para>
			/// </remarks>
			// Setting true counts one more running update, setting false counts one finished;
			// the flag stays raised while any update of this node is still running.
			public bool IsInUpdate
			{
				get => Volatile.Read(ref _updatesInProgress) > 0;
				set
				{
					if (value)
					{
						Interlocked.Increment(ref _updatesInProgress);
					}
					else
					{
						Interlocked.Decrement(ref _updatesInProgress);
					}
				}
			}

			public TData? NodeData { get; set; }

			public StructContextTreeNode GetOrAddNode(RepositoryObjectId id)
			{
				Guard.ThrowIf.Argument.IsNull(id, nameof(id));
				_nestedContexts ??= new Dictionary<RepositoryObjectId, StructContextTreeNode>();
				if (_nestedContexts.TryGetValue(id, out var existingContext))
				{
					return existingContext;
				}
				// The comparer ignores the generated part, so children whose ids differ only in
				// that part land in the same set.
				_descendantContexts ??= new(RepositoryObjectIdWithoutGeneratedPartComparer.Instance);
				var structContextTreeNode = new StructContextTreeNode();
				_nestedContexts.Add(id, structContextTreeNode);
				// Both dictionaries must always be updated together; RemoveNode relies on the
				// child being present in the descendant set for its id.
				_descendantContexts.GetOrAdd(id, static () => new HashSet<StructContextTreeNode>()).Add(structContextTreeNode);
				return structContextTreeNode;
			}

			[SuppressMessage("ReSharper", "ConstantNullCoalescingCondition")]
			public bool TryGetNestedContext(RepositoryObjectId id, [MaybeNullWhen(false)]out StructContextTreeNode structContextTreeNode)
			{
				Guard.ThrowIf.Argument.IsNull(id, nameof(id));
				if (_nestedContexts is null)
				{
					structContextTreeNode = null;
					return false;
				}
				return _nestedContexts.TryGetValue(id, out structContextTreeNode);
			}

			public void RemoveNode(RepositoryObjectId repositoryObjectId)
			{
				Guard.ThrowIf.Argument.IsNull(repositoryObjectId, nameof(repositoryObjectId));
				// Removing an unknown child throws rather than returning, so pruning must only be
				// called with ids taken from the recorded path.
				if (_nestedContexts is null || !_nestedContexts.Remove(repositoryObjectId, out var structContextTreeNode))
				{
					throw new InvalidOperationException($"Unknown descendant {repositoryObjectId}");
				}
				// The emptied HashSet is kept in the dictionary; only the node is taken out of it.
				_descendantContexts![repositoryObjectId].Remove(structContextTreeNode);
			}

			public void PushDependentNodesToStack(RepositoryObjectId id, Stack<(IContextTreeNode, int)> stack, int depth)
			{
				Guard.ThrowIf.Argument.IsNull(id, nameof(id));
				Guard.ThrowIf.Argument.IsNull(stack, nameof(stack));
				// An id without a generated part matches every child that shares the rest of the
				// id, through the comparer-keyed index; an id with one matches only the exact
				// child.
				if (id.GeneratedId is null)
				{
					if (_descendantContexts is not null && _descendantContexts.TryGetValue(id, out var nodes))
					{
						foreach (var node in nodes)
						{
							stack.Push((node, depth));
						}
					}
					return;
				}
				if (_nestedContexts is not null && _nestedContexts.TryGetValue(id, out var structContextTreeNode))
				{
					stack.Push((structContextTreeNode, depth));
				}
			}

			public void PushAllNestedNodesToStack(Stack<(IContextTreeNode, int)> traverseStack, int depth)
			{
				Guard.ThrowIf.Argument.IsNull(traverseStack, nameof(traverseStack));
				if (_nestedContexts is null)
				{
					return;
				}
				// Children are pushed in dictionary order, so the order in which they are later
				// popped is not defined.
				foreach (var (_, structContextTreeNode) in _nestedContexts)
				{
					traverseStack.Push((structContextTreeNode, depth));
				}
			}
		}

		/// <summary> Обновитель данных контекста. </summary>
		/// <param name="data"> Данные контекста. </param>
		/// <returns> Новые данные контекста. </returns>
		/// <remarks> Если контекст ранее отсутствовал, <paramref name="data"/> равен <see langword="null"/>. </remarks>
		public delegate TData CreatingDataUpdater(TData? data);

		/// <summary> Обновитель данных контекста. </summary>
		/// <param name="callContext"> Данные вызывающего контекста обновления. </param>
		/// <param name="data"> Данные контекста. </param>
		/// <returns> Новые данные контекста. </returns>
		/// <remarks> Если контекст ранее отсутствовал, <paramref name="data"/> равен <see langword="null"/>. </remarks>
		public delegate TData CreatingDataUpdater<in TCallContext>(TCallContext callContext, TData? data);
		
		/// <summary> Обновитель данных контекста. </summary>
		/// <param name="callContext"> Данные вызывающего контекста обновления. </param>
		/// <param name="data"> Данные контекста. </param>
		/// <returns> Результат обработки данных контекста и новые данные контекста. </returns>
		/// <remarks> Если контекст ранее отсутствовал, <paramref name="data"/> равен <see langword="null"/>. </remarks>
		public delegate (TResult result, TData data) CreatingDataUpdater<in TCallContext, TResult>(TCallContext callContext, TData? data);

		/// <summary> Обработчик узла, содержащего данные. </summary>
		/// <param name="depth"> Уровень узла, содержащего данные. </param>
		/// <param name="nodeData"> Данные узла. </param>
		public delegate void NodeHandler(int depth, TData nodeData);

		/// <summary> Обработчик узла, содержащего данные. </summary>
		/// <typeparam name="TCallContext"> Данные вызывающего контекста обновления. </typeparam>
		/// <param name="callContext"> Данные вызывающего контекста обновления. </param>
		/// <param name="depth"> Уровень узла, содержащего данные. </param>
		/// <param name="nodeData"> Данные узла. </param>
		public delegate void NodeHandler<in TCallContext>(TCallContext callContext, int depth,
		                                                  TData nodeData);

		/// <summary> Обновитель данных контекста. </summary>
		/// <param name="data"> Данные контекста. </param>
		/// <returns> Новые данные контекста. </returns>
		/// <remarks> <see langword="null"/> вместо данных означает, что все контексты, нужные лишь для указанного, должны быть удалены. </remarks>
		public delegate TData? RemovingDataUpdater(TData data);
		
		/// <summary> Обновитель данных контекста. </summary>
		/// <param name="callContext"> Данные вызывающего контекста обновления. </param>
		/// <param name="data"> Данные контекста. </param>
		/// <returns> Новые данные контекста. </returns>
		/// <remarks> <see langword="null"/> вместо данных означает, что все контексты, нужные лишь для указанного, должны быть удалены. </remarks>
		public delegate TData? RemovingDataUpdater<in TCallContext>(TCallContext callContext, TData data);

		/// <summary> Предикат прекращения обхода поддерева. </summary>
		/// <param name="depth"> Уровень обработки узла, содержащего данные. </param>
		/// <returns> Признак, прекратить ли обработку целого поддерева. </returns>
		public delegate bool TraverseBreaker(int depth);

		/// <summary> Предикат прекращения обхода поддерева. </summary>
		/// <typeparam name="TCallContext"> Данные вызывающего контекста обновления. </typeparam>
		/// <param name="callContext"> Данные вызывающего контекста обновления. </param>
		/// <param name="depth"> Уровень обработки узла, содержащего данные. </param>
		/// <returns> Признак, прекратить ли обработку целого поддерева. </returns>
		public delegate bool TraverseBreaker<in TCallContext>(TCallContext callContext, int depth);
	}
}
