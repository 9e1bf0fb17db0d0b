using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Eldeza.Core.Container;
using Eldeza.Infrastructure.Model;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Microsoft.Extensions.ObjectPool;
using Prisarix.Common.Guard;
using Prisarix.Common.StringFormatUtils;
using NonBlocking;
namespace Eldeza.ModelsRepository.DataProvider
{
	/// <summary>
	/// Идентифицирует экземпляр (instance) данных по пути к нему в иерархии 
	/// родительских и дочерних экземпляров. 
	/// </summary>
	/// <remarks>
	/// Предполагается, что у одного объекта будет только один экземпляр 
	/// (instance), содержащийся в одном родительском экземпляре (parent instance).
	/// </remarks>
	public readonly struct ContextPath : IEquatable<ContextPath>
	{
		private const string IdsDelimiter = ", ";

		/// <summary>
		/// The default value has null nodes and zero length. Top and Bottom throw on it, so First,
		/// Last and At fail on an empty path.
		/// </summary>
		public static readonly ContextPath EmptyContextPath = default;

		private static readonly ContextPathsForest Forest = new ContextPathsForest();

		private readonly ContextPathNode _top;

		private readonly ContextPathNode? _bottom;

		private ContextPathNode Top
		{
			get
			{
				ThrowIf.Field.IsNull(_top);

				return _top;
			}
		}

		private ContextPathNode Bottom
		{
			get
			{
				ThrowIf.Field.IsNull(_bottom);

				return _bottom;
			}
		}

		public int Length { get; }

		public bool IsEmpty => Length == 0;

		/// <summary>
		/// All fields are assigned before the check because a struct constructor must set every
		/// field before the method can exit, including by throwing.
		/// </summary>
		public ContextPath(RepositoryObjectId[] path)
		{
			_top = null!;
			_bottom = null!;
			Length = 0;

			ThrowIf.Argument.IsNull(path);

			(ContextPathNode top, ContextPathNode bottom, int length) =
				Forest.CreateContextPath(path);

			_top = top;
			_bottom = bottom;
			Length = length;
		}

		/// <summary>
		/// Only non-empty slices use this constructor. The empty path is always the default value
		/// with null nodes.
		/// </summary>
		private ContextPath(ContextPathNode top, ContextPathNode bottom, int length)
		{
			_top = null!;
			_bottom = null!;
			Length = 0;

			ThrowIf.Argument.NegativeOrZero(length);

			_top = top;
			_bottom = bottom;
			Length = length;
		}

		/// <summary>
		/// Создает новый <see cref="ContextPath"/>, прицепив к вершине текущего
		/// (то есть с сохранением вершины) переданный путь.
		/// </summary>
		/// <param name="path">Путь, который нужно подцепить к вершине текущего.</param>
		/// <returns>
		/// Новый путь, состоящий из переданного и текущего пути, 
		/// склеенных следующим образом:<br/>
		/// Если текущий путь пуст, то возвращает <paramref name="path"/> или 
		/// <see cref="EmptyContextPath"/>, если <paramref name="path"/> тоже пуст.<br/>
		/// Если <paramref name="path"/> является пустым, то возвращает текущий путь.<br/>
		/// В противном случае вершина <paramref name="path"/> становится 
		/// родительским узлом для вершины текущего пути.
		/// </returns>
		public ContextPath AppendToTop(in ContextPath path)
		{
			return Forest.JoinPaths(path, this);
		}

		/// <summary>
		/// Создает новый <see cref="ContextPath"/>, прицепив к вершине текущего
		/// (то есть с сохранением вершины) новый узел.
		/// </summary>
		/// <param name="data">
		/// Данные добавляемого узла.
		/// </param>
		/// <returns>
		/// Новый путь, состоящий из добавленного и текущего пути, 
		/// склеенных следующим образом:<br/>
		/// Если текущий путь пуст, то возвращает путь, состоящий из данного узла.
		/// В противном случае данный узел становится родительским узлом
		/// для вершины текущего пути.
		/// </returns>
		public ContextPath AppendToTop(RepositoryObjectId data)
		{
			ThrowIf.Argument.IsNull(data);

			return Forest.AppendToTop(this, data);
		}

		/// <summary>
		/// Создает новый <see cref="ContextPath"/>, прицепив новый узел в конец 
		/// пути (в начало) без сохранения вершины.
		/// </summary>
		/// <param name="data">
		/// Данные добавляемого узла.
		/// </param>
		/// <returns>
		/// Новый путь, состоящий из добавленного и текущего пути, 
		/// склеенных следующим образом:<br/>
		/// Если текущий путь пуст, то возвращает путь, состоящий из данного узла.
		/// В противном случае данный узел становится дочерним узлом для нижней 
		/// точки данного пути.
		/// </returns>
		public ContextPath PushToTail(RepositoryObjectId data)
		{
			ThrowIf.Argument.IsNull(data);

			return Forest.PushToTail(this, data);
		}

		/// <summary>
		/// Берет указанное число узлов, начиная с вершины.
		/// </summary>
		/// <param name="count">Число узлов.</param>
		/// <returns>
		/// Новый <see cref="ContextPath"/>, содержащий первые 
		/// <paramref name="count"/> узлов.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="count"/> меньше 0 или больше <see cref="Length"/>.
		/// </exception>
		public ContextPath Take(int count)
		{
			// Count 0 gives the empty path. Count equal to Length returns the same nodes as this
			// path.
			ThrowIf.Argument.OutOfRange(count, 0, Length);

			if (count == 0)
			{
				return EmptyContextPath;
			}

			// Keeps the top and uses the node at count-1 as the new bottom. Its parent chain leads
			// back to the same top.
			return new ContextPath(Top, GetNode(count - 1), count);
		}

		/// <summary>
		/// Пропускает вершину(ы) пути.
		/// </summary>
		/// <param name="count">Количество пропускаемых узлов.</param>
		/// <returns>
		/// Новый <see cref="ContextPath"/>, начиная со следующего узла.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="count"/> меньше 0 или больше <see cref="Length"/>.
		/// </exception>
		public ContextPath Skip(int count)
		{
			ThrowIf.Argument.OutOfRange(count, 0, Length);

			// Skipping everything must return the default value, because the private constructor
			// rejects zero length.
			if (count == Length)
			{
				return EmptyContextPath;
			}

			return new ContextPath(GetNode(count), Bottom, Length - count);
		}

		/// <summary>
		/// Возвращает данные вершины пути или ошибку, если путь пуст.
		/// </summary>
		/// <returns>Данные вершины пути.</returns>
		/// <exception cref="InvalidOperationException">Путь пуст.</exception>
		public RepositoryObjectId First() => Top.Data;

		/// <summary>
		/// Возвращает данные последнего в пути datum или ошибку, если путь пуст.
		/// </summary>
		/// <returns>Данные последнего в пути datum.</returns>
		/// <exception cref="InvalidOperationException">Путь пуст.</exception>
		public RepositoryObjectId Last() => Bottom.Data;

		/// <summary>
		/// Возвращает данные узла, находящегося по указанному индексу.
		/// </summary>
		/// <param name="index">Индекс возвращаемого узла.</param>
		/// <returns>Перечень идентификаторов и выбранных свойств.</returns>
		public RepositoryObjectId At(int index) => GetNode(index).Data;

		/// <summary>
		/// Возвращает <see cref="InstanceContextId"/>, соответствующий текущему пути.
		/// </summary>
		/// <returns>
		/// <see cref="InstanceContextId"/>, созданный для текущего пути или
		/// уже существующий.
		/// </returns>
		internal InstanceContextId GetOrAddContextId()
		{
			return Bottom.GetOrAddContextId(this);
		}

		/// <summary>
		/// Compares the data from bottom to top. When both paths point to the same top and bottom
		/// nodes, the result is true without walking the chain. Paths with equal data in different
		/// node chains still compare equal.
		/// </summary>
		public bool Equals(ContextPath other)
		{
			return Backward().EqualRanges(other.Backward());
		}

		private bool EqualNodes(in ContextPath other)
		{
			return ReferenceEquals(_top, other._top) &&
			       ReferenceEquals(_bottom, other._bottom);
		}

		public override bool Equals(object? obj)
		{
			return obj is ContextPath path && Equals(path);
		}

		public static bool operator ==(in ContextPath left, in ContextPath right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(in ContextPath left, in ContextPath right)
		{
			return !left.Equals(right);
		}

		public override int GetHashCode()
		{
			return CalculateHashCode();
		}

		/// <summary>
		/// The hash starts from the length and folds data from the bottom up. It covers the same
		/// data as Equals, so equal paths give equal hashes whatever nodes they use. The empty path
		/// hashes to 0.
		/// </summary>
		private int CalculateHashCode()
		{
			if (IsEmpty)
			{
				return 0;
			}

			int hashCode = Length.GetHashCode();

			ContextPathNode node = Bottom;

			// The loop runs Length-1 times so that it never reads the parent of the top node. That
			// node may have a parent outside this path, and for a root node Parent throws.
			for (int i = 0; i < Length - 1; i++)
			{
				hashCode = HashHelpers.Combine(hashCode, node.Data.GetHashCode());

				node = node.Parent;
			}

			return HashHelpers.Combine(hashCode, node.Data.GetHashCode());
		}

		/// <summary>
		/// Перечисляет иерархию от корня к текущему экземпляру.
		/// </summary>
		/// <returns>Итератор</returns>
		public ForwardIterator Forward() => new ForwardIterator(this);

		/// <summary>
		/// Перечисляет иерархию от текущего экземпляра к корню.
		/// </summary>
		/// <returns>Итератор</returns>
		public BackwardIterator Backward() => new BackwardIterator(this);

		private void CopyTo(Span<RepositoryObjectId> data) =>
			PartialCopyTo(0, Length, data);

		/// <summary>
		/// Nodes are reachable only through parent links, so the copy walks up from the last wanted
		/// node and fills the span from its end. For example, skip 1 and take 2 on a path of length
		/// 4 start at index 2 and write data[1], then data[0].
		/// </summary>
		private void PartialCopyTo(int skip, int take, Span<RepositoryObjectId> data)
		{
			ThrowIf.Argument.OutOfRange(skip, 0, Length);
			ThrowIf.Argument.OutOfRange(take, 0, Length - skip);

			if (take == 0)
			{
				return;
			}

			ThrowIf.Precondition.Failed(
				data.Length >= take,
				$"Not enough space in the Span: {data.Length} is less than {take}");

			int lastIndex = skip + take - 1;
			ContextPathNode node = GetNode(lastIndex);

			// The loop stops one step early. Taking Parent of the node at skip could throw when
			// that node is the path's top with no parent.
			for (int i = lastIndex; i > skip; i--)
			{
				data[i - skip] = node.Data;
				node = node.Parent;
			}

			data[0] = node.Data;
		}

		/// <summary>
		/// Walks up from the bottom, taking Length-1-index steps. The two ends are returned
		/// directly.
		/// </summary>
		private ContextPathNode GetNode(int index)
		{
			ThrowIf.Argument.OutOfRange(index, 0, Length - 1);

			if (index == 0)
			{
				return Top;
			}

			if (index == Length - 1)
			{
				return Bottom;
			}

			ContextPathNode nodeToTake = Bottom;

			for (int i = 0; i < Length - 1 - index; i++)
			{
				nodeToTake = nodeToTake.Parent;
			}

			return nodeToTake;
		}

		/// <summary>
		/// The exact length is measured first, and then the text is written from the end backward
		/// while the path is walked bottom to top. For example, three ids give two delimiters, so
		/// the size is 4 plus the lengths of the three ids.
		/// </summary>
		public override string ToString()
		{
			if (IsEmpty)
			{
				return string.Empty;
			}

			int size = IdsDelimiter.Length * (Length - 1);

			foreach (RepositoryObjectId id in Backward())
			{
				size += RepositoryObjectIdFormatter.CalculateStringLength(id);
			}

			return string.Create(
				size,
				this,
				static (span, path) =>
				{
					// Each id is written at a position counted back from the end of the buffer.
					// The delimiter goes in front of every id except the top one.
					int position = span.Length;
					int remainingIds = path.Length - 1;

					foreach (RepositoryObjectId id in path.Backward())
					{
						position -= RepositoryObjectIdFormatter.CalculateStringLength(id);

						RepositoryObjectIdFormatter.TryFormat(id,
							span[position..]);

						if (remainingIds > 0)
						{
							position -= IdsDelimiter.Length;
							IdsDelimiter.CopyTo(span[position..]);

							remainingIds--;
						}
					}
				});
		}

		/// <summary>
		/// Перечислитель иерархии от корня к текущему экземпляру.
		/// </summary>
		public readonly struct ForwardIterator
		{
			private readonly ContextPath _path;

			private readonly int _skip;

			private readonly int _take;

			internal ForwardIterator(in ContextPath path)
			{
				_path = path;
				_skip = 0;
				_take = path.Length;
			}

			private ForwardIterator(in ContextPath path, int skip, int take)
			{
				_path = path;
				_skip = skip;
				_take = take;
			}

			public ForwardIterator Skip(int count)
			{
				// Skipping shortens the range from the top. Take then limits how many items follow
				// it.
				ThrowIf.Argument.OutOfRange(count, 0, _path.Length - _skip);

				return new ForwardIterator(_path, _skip + count, Math.Max(_take - count, 0));
			}

			public ForwardIterator Take(int count)
			{
				ThrowIf.Argument.OutOfRange(count, 0, _take);

				return new ForwardIterator(_path, _skip, count);
			}

			public ForwardEnumerator GetEnumerator() => new(this);

			/// <summary>
			/// Copies the slice into a pooled array when it is created, so iterating does not walk
			/// parent links for each item. Dispose must be called to return the array. A foreach
			/// loop does this.
			/// </summary>
			public struct ForwardEnumerator : IEnumerator<RepositoryObjectId>
			{
				private static readonly ArrayPool<RepositoryObjectId> ArrayPool =
					ArrayPool<RepositoryObjectId>.Create();

				private readonly int _length;

				private readonly RepositoryObjectId[] _nodesData;

				private int _currentIndex;

				internal ForwardEnumerator(in ForwardIterator iterator)
				{
					_length = iterator._take;
					// The rented array may be longer than requested. Only the first _length items
					// are valid.
					_nodesData = ArrayPool.Rent(_length);

					iterator._path.PartialCopyTo(
						iterator._skip,
						iterator._take,
						_nodesData);

					_currentIndex = -1;
				}

				public bool MoveNext()
				{
					if (_currentIndex == _length)
					{
						return false;
					}

					_currentIndex++;

					return _currentIndex < _length;
				}

				public void Reset() => _currentIndex = -1;

				public readonly RepositoryObjectId Current => _nodesData[_currentIndex];

				readonly object IEnumerator.Current => Current;

				public readonly void Dispose()
				{
					ArrayPool.Return(_nodesData);
				}
			}
		}

		/// <summary>
		/// Перечислитель иерархии от текущего экземпляра к корню.
		/// </summary>
		public readonly struct BackwardIterator
		{
			private readonly ContextPath _path;

			private readonly int _skip;

			private readonly int _take;

			internal BackwardIterator(in ContextPath path)
			{
				_path = path;
				_skip = 0;
				_take = path.Length;
			}

			private BackwardIterator(in ContextPath path, int skip, int take)
			{
				_path = path;
				_skip = skip;
				_take = take;
			}

			/// <summary>
			/// For a backward iterator, skip counts nodes from the bottom upward.
			/// </summary>
			public BackwardIterator Skip(int count)
			{
				ThrowIf.Argument.OutOfRange(count, 0, _take);

				return new BackwardIterator(_path, _skip + count, _take - count);
			}

			public BackwardIterator Take(int count)
			{
				ThrowIf.Argument.OutOfRange(count, 0, _take);

				return new BackwardIterator(_path, _skip, count);
			}

			public BackwardEnumerator GetEnumerator() => new(this);

			/// <summary>
			/// Ranges of different sizes are never equal. Identical node pairs in the underlying
			/// paths with the same skip give true without comparing data.
			/// </summary>
			public bool EqualRanges(in BackwardIterator other)
			{
				if (_take != other._take)
				{
					return false;
				}

				if (_skip == other._skip && _path.EqualNodes(other._path))
				{
					return true;
				}

				return ForEachPairPrivate(
					other,
					(dataFromThis, dataFromOther) => dataFromThis.Equals(dataFromOther));
			}

			public bool ForEachPair(
				in BackwardIterator other,
				Func<RepositoryObjectId, RepositoryObjectId, bool> predicate)
			{
				ThrowIf.Argument.IsNull(predicate);

				return ForEachPairPrivate(other, predicate);
			}

			/// <summary>
			/// Both ranges must have the same size. The pair loop then stops at the end of the
			/// shorter enumerator, which here is the same point for both.
			/// </summary>
			private bool ForEachPairPrivate(
				in BackwardIterator other,
				Func<RepositoryObjectId, RepositoryObjectId, bool> predicate)
			{
				ThrowIf.Precondition.Failed(
					_take == other._take,
					"Iterators have different count of elements.");

				using BackwardEnumerator enumeratorThis = GetEnumerator();
				using BackwardEnumerator enumeratorOther = other.GetEnumerator();

				while (enumeratorThis.MoveNext() && enumeratorOther.MoveNext())
				{
					if (!predicate(
						enumeratorThis.Current,
						enumeratorOther.Current))
					{
						return false;
					}
				}

				return true;
			}

			public struct BackwardEnumerator : IEnumerator<RepositoryObjectId>
			{
				private readonly int _count;

				private readonly ContextPathNode? _startNode;

				private int _currentIndex;

				private ContextPathNode? _currentNode;

				private ContextPathNode CurrentNode
				{
					get
					{
						ThrowIf.Field.IsNull(_currentNode);

						return _currentNode;
					}
				}

				/// <summary>
				/// The start is the node at index Length-1-skip, counted from the top. An empty
				/// range has no start node, and MoveNext then returns false at once.
				/// </summary>
				internal BackwardEnumerator(in BackwardIterator iterator)
				{
					_startNode = iterator._take == 0
						? null
						: iterator._path.GetNode(iterator._path.Length - 1 - iterator._skip);

					_currentNode = null;
					_currentIndex = -1;
					_count = iterator._take;
				}

				public bool MoveNext()
				{
					if (_currentIndex == _count)
					{
						return false;
					}

					// Each step after the first moves to the parent, so the parent of the range's
					// last node is never read.
					if (++_currentIndex == _count)
					{
						return false;
					}

					_currentNode = _currentIndex == 0
						? _startNode
						: CurrentNode.Parent;

					return true;
				}

				public void Reset()
				{
					_currentIndex = -1;
					_currentNode = null;
				}

				public readonly RepositoryObjectId Current => CurrentNode.Data;

				readonly object IEnumerator.Current => Current;

				public readonly void Dispose()
				{
					// do nothing
				}
			}
		}

		/// <summary>
		/// Shared store of nodes for every path. A node has at most one parent, so every chain from
		/// a node upward is fixed once set, and one node can end paths of several lengths.
		/// </summary>
		private sealed class ContextPathsForest
		{
			/// <summary>
			/// Holds the first node created for each datum. When that node already hangs under a
			/// different parent, JoinDataBelow makes a separate node with the same data, so this
			/// map never owns every node for a given datum.
			/// </summary>
			private readonly ConcurrentDictionary<RepositoryObjectId, ContextPathNode>
				_nodeByData = new();

			private static readonly ArrayPool<RepositoryObjectId> ForestArrayPool =
				ArrayPool<RepositoryObjectId>.Shared;

			/// <summary>
			/// An empty array yields null nodes and zero length, which matches the default, empty
			/// path.
			/// </summary>
			public (ContextPathNode? top, ContextPathNode? bottom, int length)
				CreateContextPath(RepositoryObjectId[] path)
			{
				ThrowIf.Argument.IsNull(path);

				if (path.Length == 0)
				{
					return (null, null, 0);
				}

				// The top comes from the map, and each following datum is joined below the
				// previous node. Equal arrays therefore resolve to the same nodes.
				ContextPathNode top = GetOrCreateNode(path[0]);
				ContextPathNode bottom = JoinTail(top, path.AsSpan(1, path.Length - 1));

				return (top, bottom, path.Length);
			}

			public ContextPath JoinPaths(in ContextPath head, in ContextPath tail)
			{
				if (head.IsEmpty)
				{
					return tail;
				}

				if (tail.IsEmpty)
				{
					return head;
				}

				if (PathsJoinedAlready(head, tail))
				{
					return new ContextPath(head.Top, tail.Bottom, tail.Length + head.Length);
				}

				return JoinNonEmptyPathsSlow(head, tail);
			}

			public ContextPath AppendToTop(in ContextPath path, RepositoryObjectId data)
			{
				ThrowIf.Argument.IsNull(data);

				// An empty path has no nodes, so the result is the single node from the map with
				// no link to anything.
				if (path.IsEmpty)
				{
					return CreateSingleNodePath(data);
				}

				if (TopJoinedAlready(data, path))
				{
					return new ContextPath(path.Top.Parent, path.Bottom, path.Length + 1);
				}

				ContextPath singleNodePath = CreateSingleNodePath(data);

				return JoinNonEmptyPathsSlow(singleNodePath, path);
			}

			public ContextPath PushToTail(in ContextPath path, RepositoryObjectId data)
			{
				ThrowIf.Argument.IsNull(data);

				if (path.IsEmpty)
				{
					return CreateSingleNodePath(data);
				}

				// The new bottom keeps the old top, so only the length grows by one.
				ContextPathNode newBottom = JoinDataBelow(path.Bottom, data);

				return new ContextPath(path.Top, newBottom, path.Length + 1);
			}

			private ContextPathNode GetOrCreateNode(RepositoryObjectId data)
			{
				ContextPathNode node = _nodeByData.GetOrAdd(
					data,
					static key => CreateNode(key));

				ThrowIf.Variable.IsNull(node);

				return node;
			}

			private static ContextPathNode CreateNode(RepositoryObjectId data)
			{
				return new ContextPathNode(data);
			}

			private static ContextPathNode CreateNodeWithSameData(ContextPathNode node)
			{
				return new ContextPathNode(node.Data);
			}

			private ContextPath CreateSingleNodePath(RepositoryObjectId data)
			{
				ContextPathNode node = GetOrCreateNode(data);

				return new ContextPath(node, node, 1);
			}

			/// <summary>
			/// Fast check with no lock. If the tail's top is already a child of the head's bottom,
			/// the nodes from head top to tail bottom already form one chain.
			/// </summary>
			private static bool PathsJoinedAlready(in ContextPath head, in ContextPath tail)
			{
				ContextPathNode topOfTail = tail.Top;

				return topOfTail.HasParent &&
				       ReferenceEquals(topOfTail.Parent, head.Bottom);
			}

			/// <summary>
			/// Compares data rather than the node, because the parent may be the map's node or a
			/// same-data copy. Either way, reusing the existing parent gives a path with that data
			/// on top.
			/// </summary>
			private static bool TopJoinedAlready(
				RepositoryObjectId newTopData,
				in ContextPath tail)
			{
				ContextPathNode tailTop = tail.Top;

				return tailTop.HasParent && tailTop.Parent.Data.Equals(newTopData);
			}

			/// <summary>
			/// Returns the child of nodeJoinTo that holds data, creating it if needed. The whole
			/// lookup and adopt happens under nodeJoinTo's lock, so two threads adding the same
			/// datum below one node get the same child.
			/// </summary>
			private ContextPathNode JoinDataBelow(
				ContextPathNode nodeJoinTo,
				RepositoryObjectId data)
			{
				using ContextPathNode.ChildrenLockDisposable _ = nodeJoinTo.UsingChildrenLock();

				if (nodeJoinTo.TryGetChild(data, out ContextPathNode? existingChildUnderLock))
				{
					ThrowIf.Variable.IsNull(existingChildUnderLock);

					return existingChildUnderLock;
				}

				ContextPathNode childToJoin = GetOrCreateNode(data);

				// TryAdopt fails when the shared node from the map already belongs to another
				// parent. In that case a fresh node with the same data is made, because one node
				// can never have two parents.
				if (nodeJoinTo.TryAdopt(childToJoin))
				{
					return childToJoin;
				}

				ContextPathNode childWithSameData = CreateNodeWithSameData(childToJoin);
				nodeJoinTo.Adopt(childWithSameData);

				return childWithSameData;
			}

			private ContextPathNode JoinTail(ContextPathNode node, ReadOnlySpan<RepositoryObjectId> tail)
			{
				ContextPathNode nodeJoinTo = node;

				foreach (RepositoryObjectId data in tail)
				{
					nodeJoinTo = JoinDataBelow(nodeJoinTo, data);
				}

				return nodeJoinTo;
			}

			/// <summary>
			/// Runs when the tail's top is not yet a child of the head's bottom. Under the head
			/// bottom's lock it first checks again, because another thread may have linked them
			/// since the unlocked check. It then tries to reuse the tail chain as is. Failing that,
			/// it rebuilds the tail's data as new children below the head bottom.
			/// </summary>
			private ContextPath JoinNonEmptyPathsSlow(in ContextPath nonEmptyHead, in ContextPath nonEmptyTail)
			{
				ContextPathNode headBottom = nonEmptyHead.Bottom;
				ContextPathNode tailTop = nonEmptyTail.Top;

				using (ContextPathNode.ChildrenLockDisposable _ = headBottom.UsingChildrenLock())
				{
					if (PathsJoinedAlready(nonEmptyHead, nonEmptyTail))
					{
						return new ContextPath(
							nonEmptyHead.Top,
							nonEmptyTail.Bottom,
							nonEmptyHead.Length + nonEmptyTail.Length);
					}

					// The tail top can be adopted only if the head bottom has no child with the
					// same data and the tail top has no parent yet. When this succeeds, the
					// existing tail nodes become part of the joined path without copying.
					if (!headBottom.ContainsChild(tailTop.Data) &&
					    headBottom.TryAdopt(tailTop))
					{
						return new ContextPath(
							nonEmptyHead.Top,
							nonEmptyTail.Bottom,
							nonEmptyHead.Length + nonEmptyTail.Length);
					}
				}

				// The tail is copied out before the walk because JoinTail may create new nodes.
				// The rented array can be longer than requested, so only the first Length items
				// are passed on.
				RepositoryObjectId[] nodesData = ForestArrayPool.Rent(nonEmptyTail.Length);

				try
				{
					nonEmptyTail.CopyTo(nodesData);
					ContextPathNode newBottom = JoinTail(headBottom, nodesData.AsSpan(0, nonEmptyTail.Length));

					return new ContextPath(
						nonEmptyHead.Top,
						newBottom,
						nonEmptyHead.Length + nonEmptyTail.Length);
				}
				finally
				{
					ForestArrayPool.Return(nodesData);
				}
			}
		}
	}
	/// <summary>
	/// Узел пути вложенности.
	/// </summary>
	internal sealed class ContextPathNode
	{
		private readonly Dictionary<RepositoryObjectId, ContextPathNode> _children = new();

		private ContextPathNode? _parent;

		private InstanceContextId[]? _contextIdsByLength;

		public RepositoryObjectId Data { get; }

		public ContextPathNode Parent
		{
			get
			{
				ThrowIf.Field.IsNull(_parent);

				return _parent;
			}
		}

		public bool HasParent => _parent is not null;

		public ContextPathNode(RepositoryObjectId data)
		{
			ThrowIf.Argument.IsNull(data);

			Data = data;
		}

		public void Adopt(ContextPathNode child)
		{
			ThrowIf.Argument.IsNull(child);

			ThrowIf.Precondition.Failed(
				TryAdopt(child),
				"child has parent already.");
		}

		/// <summary>
		/// Links child below this node. Returns true when the link already exists. Returns false
		/// when the child has another parent. Callers hold this node's children lock, which guards
		/// _children. The parent field is set by compare-exchange, because two different parents
		/// lock only themselves and could otherwise both claim the same child.
		/// </summary>
		public bool TryAdopt(ContextPathNode child)
		{
			ThrowIf.Argument.IsNull(child);

			// A different node with equal data under this parent would break the rule that each
			// child datum appears at most once, so it fails the precondition rather than returning
			// false.
			if (_children.TryGetValue(child.Data, out ContextPathNode? existingChild))
			{
				ThrowIf.Precondition.Failed(
					ReferenceEquals(child, existingChild),
					"Another child with the same data" +
					" has been adopted already.");

				return true;
			}

			if (child.HasParent)
			{
				return false;
			}

			ThrowIf.Precondition.Failed(
				!ReferenceEquals(child, this),
				"Node can not adopt itself.");

			// Only the thread whose exchange sees null becomes the parent. The child is added to
			// _children only after this, so _children never lists a node whose parent is someone
			// else.
			ContextPathNode? adopted =
				Interlocked.CompareExchange(ref child._parent, this, null);

			if (adopted is not null)
			{
				return false;
			}

			_children.Add(child.Data, child);

			return true;
		}

		public ChildrenLockDisposable UsingChildrenLock() => new ChildrenLockDisposable(this);

		public bool TryGetChild(
			RepositoryObjectId data,
			[NotNullWhen(true)] out ContextPathNode? child)
		{
			ThrowIf.Argument.IsNull(data);

			return _children.TryGetValue(data, out child);
		}

		public bool ContainsChild(RepositoryObjectId data)
		{
			ThrowIf.Argument.IsNull(data);

			return _children.ContainsKey(data);
		}

		internal int ChildrenCount => _children.Count;

		/// <summary>
		/// The cache lives on the bottom node and is indexed by path length minus one. The bottom
		/// node has exactly one upward chain, so the length alone picks the path. For example, a
		/// path of length 3 ending here uses slot 2, and the array grows to at least 3 items.
		/// </summary>
		internal InstanceContextId GetOrAddContextId(in ContextPath path)
		{
			int lastLength = path.Length - 1;

			// The array is never changed after it is published. Each update builds a copy and
			// swaps it in by compare-exchange, so readers need no lock.
			InstanceContextId[]? oldIds = Volatile.Read(ref _contextIdsByLength);

			if (TryGetContextId(oldIds, lastLength, out InstanceContextId? existingContextId))
			{
				return existingContextId;
			}

			// The id is created before the loop, so a retry reuses it. If another thread stored an
			// id for the same length first, that id is returned instead and this one is discarded.
			InstanceContextId newId = new InstanceContextId(path);

			while (true)
			{
				// The new array keeps every slot of the old one. Its size is the larger of the two
				// lengths, so adding a shorter path never drops ids for longer ones.
				InstanceContextId[] ids = new InstanceContextId[
					Math.Max(path.Length, oldIds?.Length ?? 0)];

				oldIds?.CopyTo(ids, 0);
				ids[lastLength] = newId;

				InstanceContextId[]? cachedIds = Interlocked.CompareExchange(
					ref _contextIdsByLength,
					ids,
					oldIds);

				if (cachedIds == oldIds)
				{
					return newId;
				}

				oldIds = cachedIds;

				if (TryGetContextId(oldIds, lastLength, out InstanceContextId? cachedContextId))
				{
					return cachedContextId;
				}
			}
		}

		private static bool TryGetContextId(
			InstanceContextId[]? ids,
			int index,
			[NotNullWhen(true)] out InstanceContextId? contextId)
		{
			contextId = ids is not null && index < ids.Length
				? ids[index]
				: null;

			return contextId is not null;
		}

		/// <summary>
		/// Блокировка. Блокируются все синхронные продолжения после await. 
		/// Асинхронные продолжения будут возвращены в пул потоков.
		/// </summary>
		public ref struct ChildrenLockDisposable
		{
			private readonly ContextPathNode _node;
			private NonPumpingScope _nonPumpingScope;

			public ChildrenLockDisposable(ContextPathNode node)
			{
				ThrowIf.Argument.IsNull(node);
				_node = node;
				_nonPumpingScope = NonPumpingScope.Enter();

				Monitor.Enter(_node);
			}

			public void Dispose()
			{
				Monitor.Exit(_node);
				_nonPumpingScope.Dispose();
			}
		}
	}
	/// <summary>
	/// Представляет собой идентификатор поля данных.
	/// </summary>
	public abstract class DataFieldId : IComparable<DataFieldId>
	{
		/// <summary>
		/// The string is interned, so equal ids share one string instance. Base Equals relies on
		/// that and compares references.
		/// </summary>
		protected readonly string FieldId;

		private readonly int _hashCode;

		/// <summary>
		/// Инициализирует экземпляр, присваивая строку - в качестве идентификатора
		/// поля данных.
		/// </summary>
		protected DataFieldId(string fieldId)
		{
			ThrowIf.Argument.IsNull(fieldId);

			// Interning gives equal text one shared instance, so the reference check in Equals
			// matches ordinal equality.
			FieldId = string.Intern(fieldId);
			_hashCode = FieldId.GetHashCode(StringComparison.Ordinal);
		}

		public static explicit operator string(DataFieldId fieldId)
		{
			ThrowIf.Argument.IsNull(fieldId);

			return fieldId.FieldId;
		}

		/// <summary>
		/// Отображает строковое представление данного экземпляра.
		/// </summary>
		/// <returns>
		/// Строковое представление данного экземпляра.
		/// </returns>
		public override string ToString()
		{
			return FieldId;
		}

		/// <summary>
		/// Обеспечивает работу по умолчанию с хэш-таблицами, 
		/// например, <see cref="Dictionary{TKey,TValue}"/>
		/// </summary>
		public override int GetHashCode()
		{
			return _hashCode;
		}

		/// <summary>
		/// Обеспечивает сравнение текущего экземпляра с другим экземпляром.
		/// </summary>
		/// <param name="other">Другой экземпляр.</param>
		/// <returns>
		/// Целое число со знаком, которое показывает, 
		/// как данный экземпляр располагается по порядку сравнения 
		/// по отношению к другому экземпляру. 
		/// Выбранные значения возвращаемого значения показаны в следующей таблице.<br/>
		///
		/// Значение	Описание<br/>
		/// Отрицательное	Этот экземпляр предшествует the other.<br/>
		/// Ноль	Этот экземпляр и другой экземпляр находятся в одной и той же позиции в порядке сортировки.<br/>
		/// Положительное	Этот экземпляр следует за the other.<br/>
		/// </returns>
		public int CompareTo(DataFieldId? other)
		{
			// Null sorts before any id, so a non-null id compared with null is greater.
			if (ReferenceEquals(this, other))
			{
				return 0;
			}

			if (other is null)
			{
				return 1;
			}

			return string.Compare(FieldId, other.FieldId, StringComparison.Ordinal);
		}

		/// <summary>
		/// Определяет, равен ли данный экземпляр объекту.
		/// </summary>
		/// <param name="obj">
		/// Объект, который необходимо сравнить с этим экземпляром.
		/// </param>
		/// <returns>
		/// True - если <paramref name="obj"/> является экземпляром
		/// <see cref="DataFieldId"/>, который равен этому экземпляру, иначе - false.
		/// </returns>
		public override bool Equals(object? obj)
		{
			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (obj is null)
			{
				return false;
			}

			if (obj is not DataFieldId other)
			{
				return false;
			}

			return ReferenceEquals(this.FieldId, other.FieldId);
		}

		/// <summary>
		/// Тестирует на равенство два экземпляра <see cref="DataFieldId"/>.
		/// </summary>
		/// <param name="left">Первый экземпляр.</param>
		/// <param name="right">Второй экземпляр.</param>
		/// <returns>
		/// True - если <paramref name="left"/> имеет те же строковые
		/// значения, что и <paramref name="right"/>, иначе - False.
		/// </returns>
		public static bool operator ==(DataFieldId? left, DataFieldId? right)
		{
			if (left is null)
			{
				return right is null;
			}

			return left.Equals(right);
		}

		/// <summary>
		/// Тестирует на неравенство два экземпляра <see cref="DataFieldId"/>.
		/// </summary>
		/// <param name="left">Первый экземпляр.</param>
		/// <param name="right">Второй экземпляр.</param>
		/// <returns>
		/// True - если <paramref name="left"/> имеет другие
		/// строковые значения, чем <paramref name="right"/>, иначе - False.
		/// </returns>
		public static bool operator !=(DataFieldId? left, DataFieldId? right)
		{
			return !(left == right);
		}

		/// <summary>
		/// Определяет, является ли первый экземпляр <see cref="DataFieldId"/> меньшим
		/// чем второй экземпляр.
		/// </summary>
		/// <param name="left">Первый экземпляр.</param>
		/// <param name="right">Второй экземпляр.</param>
		/// <returns>
		/// True - если <paramref name="left"/> меньше <paramref name="right"/>,
		/// иначе - false.
		/// </returns>
		public static bool operator <(DataFieldId? left, DataFieldId? right)
		{
			// Null is less than any non-null id and not less than null, which matches CompareTo.
			if (left is null)
			{
				return !(right is null);
			}

			return left.CompareTo(right) < 0;
		}

		/// <summary>
		/// Определяет, является ли первый экземпляр <see cref="DataFieldId"/> меньшим 
		/// или равным другому экземпляру.
		/// </summary>
		/// <param name="left">Первый экземпляр.</param>
		/// <param name="right">Второй экземпляр.</param>
		/// <returns>
		/// True - если <paramref name="left"/> меньше <paramref name="right"/> 
		/// или равен ему, иначе - false.
		/// </returns>
		public static bool operator <=(DataFieldId? left, DataFieldId? right)
		{
			// Null is less than or equal to anything, including null.
			return left is null || left.CompareTo(right) <= 0;
		}

		/// <summary>
		/// Определяет, является ли первый экземпляр <see cref="DataFieldId"/> большим
		/// чем второй экземпляр.
		/// </summary>
		/// <param name="left">Первый экземпляр.</param>
		/// <param name="right">Второй экземпляр.</param>
		/// <returns>
		/// True - если <paramref name="left"/> больше <paramref name="right"/>,
		/// иначе - false.
		/// </returns>
		public static bool operator >(DataFieldId? left, DataFieldId? right)
		{
			// Null is never greater than anything.
			return left is not null && left.CompareTo(right) > 0;
		}

		/// <summary>
		/// Определяет, является ли первый экземпляр <see cref="DataFieldId"/> большим
		/// или равным другому экземпляру.
		/// </summary>
		/// <param name="left">Первый экземпляр.</param>
		/// <param name="right">Второй экземпляр.</param>
		/// <returns>
		/// True - если <paramref name="left"/> больше <paramref name="right"/>
		/// или равен ему, иначе - false.
		/// </returns>
		public static bool operator >=(DataFieldId? left, DataFieldId? right)
		{
			if (left is null)
			{
				return right is null;
			}

			return left.CompareTo(right) >= 0;
		}
	}
	/// <summary>
	/// Представляет собой идентификатор поля данных типа коллекция ссылок.
	/// </summary>
	public sealed class DataReferenceCollectionFieldId :
		DataFieldId,
		IEquatable<DataReferenceCollectionFieldId>
	{
		/// <summary>
		/// Инициализирует экземпляр, присваивая идентификатор поля данных.
		/// </summary>
		/// <param name="fieldId">Идентификатор поля данных.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="fieldId"/> имеет значение null.
		/// </exception>
		public DataReferenceCollectionFieldId([Localizable(false)] string fieldId)
			: base(fieldId)
		{
			ThrowIf.Argument.IsNull(fieldId);
		}

		public static bool operator ==(
			DataReferenceCollectionFieldId left,
			DataReferenceCollectionFieldId right)
		{
			// Null equals only null. Two non-null ids are compared by string value.
			if (left is null || right is null)
			{
				return ReferenceEquals(left, right);
			}

			return left.FieldId == right.FieldId;
		}

		public static bool operator !=(
			DataReferenceCollectionFieldId left,
			DataReferenceCollectionFieldId right)
		{
			return !(left == right);
		}

		public bool Equals(DataReferenceCollectionFieldId? other)
		{
			return other is not null &&
			       string.Equals(FieldId, other.FieldId, StringComparison.Ordinal);
		}

		public override bool Equals(object? obj)
		{
			if (obj is null)
			{
				return false;
			}

			return obj is DataReferenceCollectionFieldId fieldId && Equals(fieldId);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
	/// <summary>
	/// Представляет собой идентификатор поля данных типа словарь ссылок.
	/// </summary>
	public sealed class DataReferenceDictionaryFieldId :
		DataFieldId,
		IEquatable<DataReferenceDictionaryFieldId>
	{
		/// <summary>
		/// Инициализирует экземпляр, присваивая идентификатор поля данных.
		/// </summary>
		/// <param name="fieldId">Идентификатор поля данных.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="fieldId"/> имеет значение null.
		/// </exception>
		public DataReferenceDictionaryFieldId(string fieldId)
			: base(fieldId)
		{
			ThrowIf.Argument.IsNull(fieldId);
		}

		public static bool operator ==(
			DataReferenceDictionaryFieldId? left,
			DataReferenceDictionaryFieldId? right)
		{
			if (left is null || right is null)
			{
				return ReferenceEquals(left, right);
			}

			return left.FieldId == right.FieldId;
		}

		public static bool operator !=(
			DataReferenceDictionaryFieldId? left,
			DataReferenceDictionaryFieldId? right)
		{
			return !(left == right);
		}

		public bool Equals(DataReferenceDictionaryFieldId? other)
		{
			return other is not null &&
			       string.Equals(FieldId, other.FieldId, StringComparison.Ordinal);
		}

		public override bool Equals(object? obj)
		{
			if (obj is null)
			{
				return false;
			}

			return obj is DataReferenceDictionaryFieldId fieldId && Equals(fieldId);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
	/// <summary>
	/// Представляет собой идентификатор поля данных типа ссылка.
	/// </summary>
	public sealed class DataReferenceFieldId :
		DataFieldId,
		IEquatable<DataReferenceFieldId>
	{
		/// <summary>
		/// Инициализирует экземпляр, присваивая идентификатор поля данных.
		/// </summary>
		/// <param name="fieldId">Идентификатор поля данных.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="fieldId"/> имеет значение null.
		/// </exception>
		public DataReferenceFieldId([Localizable(false)] string fieldId)
			: base(fieldId)
		{
			ThrowIf.Argument.IsNull(fieldId);
		}

		public static bool operator ==(DataReferenceFieldId? left, DataReferenceFieldId? right)
		{
			if (left is null || right is null)
			{
				return ReferenceEquals(left, right);
			}

			return left.FieldId == right.FieldId;
		}

		public static bool operator !=(DataReferenceFieldId? left, DataReferenceFieldId? right)
		{
			return !(left == right);
		}

		public bool Equals(DataReferenceFieldId? other)
		{
			return other is not null &&
			       string.Equals(FieldId, other.FieldId, StringComparison.Ordinal);
		}

		public override bool Equals(object? obj)
		{
			if (obj is null)
			{
				return false;
			}

			return obj is DataReferenceFieldId fieldId && Equals(fieldId);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
	/// <summary>
	/// Представляет собой идентификатор типа данных.
	/// </summary>
	public sealed class DataTypeId
		: IEquatable<DataTypeId>
	{
		/// <summary>
		/// Хэш-код данных типа.
		/// </summary>
		private readonly int _hashCode;

		/// <summary>
		/// Строковое представление идентификатора типа данных.
		/// </summary>
		private readonly string _typeId;

		/// <summary>
		/// Инициализирует экземпляр, присваивая строку - в качестве идентификатора
		/// типа данных.
		/// </summary>
		public DataTypeId(string dataTypeId)
		{
			ThrowIf.Argument.IsNull(dataTypeId);

			_typeId = dataTypeId;
			_hashCode = _typeId.GetHashCode(StringComparison.Ordinal);
		}

		public bool Equals(DataTypeId? other)
		{
			return other != null &&
			       string.Equals(_typeId, other._typeId, StringComparison.Ordinal);
		}

		public static explicit operator string(DataTypeId dataTypeId)
		{
			ThrowIf.Argument.IsNull(dataTypeId);

			return dataTypeId._typeId;
		}

		public override bool Equals(object? obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is DataTypeId typeId && Equals(typeId);
		}

		/// <summary>
		/// Генерирует хэш-код для данного типа.
		/// </summary>
		public override int GetHashCode()
		{
			return _hashCode;
		}

		public override string ToString()
		{
			return _typeId;
		}
	}
	/// <summary>
	/// Представляет собой идентификатор поля данных типа значение.
	/// </summary>
	public sealed class DataValueFieldId :
		DataFieldId,
		IEquatable<DataValueFieldId>
	{
		public static DataValueFieldId Empty { get; } = new(string.Empty);

		/// <summary>
		/// Инициализирует экземпляр, присваивая идентификатор поля данных.
		/// </summary>
		/// <param name="fieldId">Идентификатор поля данных.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="fieldId"/> имеет значение null.
		/// </exception>
		public DataValueFieldId([Localizable(false)] string fieldId)
			: base(fieldId)
		{
			ThrowIf.Argument.IsNull(fieldId);
		}

		public static bool operator ==(DataValueFieldId? left, DataValueFieldId? right)
		{
			if (left is null || right is null)
			{
				return ReferenceEquals(left, right);
			}

			return left.FieldId == right.FieldId;
		}

		public static bool operator !=(DataValueFieldId? left, DataValueFieldId? right)
		{
			return !(left == right);
		}

		public bool Equals(DataValueFieldId? other)
		{
			return other is not null &&
			       string.Equals(FieldId, other.FieldId, StringComparison.Ordinal);
		}

		public override bool Equals(object? obj)
		{
			if (obj is null)
			{
				return false;
			}

			return obj is DataValueFieldId fieldId && Equals(fieldId);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
