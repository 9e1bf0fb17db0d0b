/*
 * Walks the clip-reference graph in the structure cache, where a view's cached edges lead to the
 * source views it shows. CollectReferencesIncludingNested walks depth first from one target view
 * and composes viewport geometry along each edge. It records a placement for every edge reached
 * and uses a path list and set to stop descent into views already on the current path.
 * CollectSourceViewsReachableFrom walks breadth first from a set of hosts and returns the source
 * views reached.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.CadViewDocuments;

internal static class ClipReferenceTraversal
{
	/// <summary>
	/// One pending node of the depth-first walk: its view, its depth (0 for the target), geometry
	/// composed from the target down, and the family ids of the clip references followed.
	/// </summary>
	private readonly struct TraverseItem
	{
		public ViewId ViewId { get; }

		public int Depth { get; }

		public ViewportGeometry Geometry { get; }

		public ConstantList<FamilyId> PathToNode { get; }

		public TraverseItem(ViewId viewId, int depth, in ViewportGeometry geometry, ConstantList<FamilyId> pathToNode)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(pathToNode.IsValid, "pathToNode");
			ViewId = viewId;
			Depth = depth;
			Geometry = geometry;
			PathToNode = pathToNode;
		}

		/// <summary>
		/// The edge's transformation is applied first, then its content transformation, then the
		/// content scale. The child gets a new path list, so this item's path is untouched.
		/// </summary>
		public TraverseItem Descend(ViewClipReferenceEdge edge, PositiveScalar contentScale)
		{
			ViewId sourceViewId = edge.SourceViewId;
			int depth = Depth + 1;
			ViewportGeometry geometry = Geometry.ForContent((TransformationMatrixStruct)edge.Transformation);
			geometry = geometry.ForContent((TransformationMatrixStruct)edge.ContentTransformation);
			geometry = geometry.ForScaledContent(contentScale);
			return new TraverseItem(sourceViewId, depth, geometry, Append(PathToNode, edge.ClipReferenceFamilyId));
		}
	}

	public static ConstantList<ClipReferenceViewportPlacement> CollectReferencesIncludingNested(ViewId targetViewId, CadViewport targetViewport, IConcurrentDataCache<IViewClipReferenceStructureData> structureCache, IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache)
	{
		Guard.ThrowIf.Argument.IsNull(structureCache, "structureCache");
		Guard.ThrowIf.Argument.IsNull(dwgViewDataCache, "dwgViewDataCache");
		ConstantList<ClipReferenceViewportPlacement>.Builder builder = ConstantList.CreateBuilder<ClipReferenceViewportPlacement>(0);
		Stack<TraverseItem> stack = new Stack<TraverseItem>();
		stack.Push(new TraverseItem(targetViewId, 0, targetViewport.Geometry, ConstantList<FamilyId>.Empty));
		List<ViewId> list = new List<ViewId>();
		HashSet<ViewId> hashSet = new HashSet<ViewId>();
		while (stack.Count != 0)
		{
			TraverseItem current = stack.Pop();
			// list holds the current path, with the view at depth i at index i, and hashSet
			// mirrors it. Popping an item at depth d drops entries from index d up; for example,
			// path [A, B, C] and an item at depth 1 leaves [A] before the new view takes index 1.
			for (int num = list.Count - 1; num >= current.Depth; num--)
			{
				hashSet.Remove(list[num]);
				list.RemoveAt(num);
			}
			// A view without cached structure is neither put on the path nor expanded, though
			// VisitNode already recorded its placement if it is a child.
			if (structureCache.TryGetCachedData(current.ViewId.AsUntyped(), out IViewClipReferenceStructureData cachedData))
			{
				hashSet.Add(current.ViewId);
				list.Add(current.ViewId);
				VisitNode(current, cachedData.Edges, targetViewport.CadViewportId, dwgViewDataCache, stack, (ReadOnlySet<ViewId>)hashSet, builder);
			}
		}
		return builder.MoveToConstant();
	}

	public static ConstantSet<ViewId> CollectSourceViewsReachableFrom(ReadOnlySet<ViewId> hosts, IConcurrentDataCache<IViewClipReferenceStructureData> structureCache)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(hosts.IsValid, "hosts");
		Guard.ThrowIf.Argument.IsNull(structureCache, "structureCache");
		ConstantSet<ViewId>.Builder builder = ConstantSet.CreateBuilder<ViewId>(0);
		HashSet<ViewId> hashSet = new HashSet<ViewId>();
		Queue<ViewId> queue = new Queue<ViewId>();
		// Duplicate hosts are queued once; a host enters the result only if some edge reaches it.
		foreach (ViewId host in hosts)
		{
			if (hashSet.Add(host))
			{
				queue.Enqueue(host);
			}
		}
		while (queue.Count > 0)
		{
			ViewId viewId = queue.Dequeue();
			if (!structureCache.TryGetCachedData(viewId.AsUntyped(), out IViewClipReferenceStructureData cachedData))
			{
				continue;
			}
			foreach (ViewClipReferenceEdge edge in cachedData.Edges)
			{
				builder.Add(edge.SourceViewId);
				// The visited set ends cycles, so each view's edges are read at most once.
				if (hashSet.Add(edge.SourceViewId))
				{
					queue.Enqueue(edge.SourceViewId);
				}
			}
		}
		return builder.MoveToConstant();
	}

	/// <summary>
	/// Every edge yields a placement, even one leading back to a view on the current path, but such
	/// a child is not pushed. So A → B → A records A again at depth 2 and stops. Children are
	/// popped in reverse edge order.
	/// </summary>
	private static void VisitNode(TraverseItem current, ConstantList<ViewClipReferenceEdge> edges, nuint targetCadViewportId, IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache, Stack<TraverseItem> stack, ReadOnlySet<ViewId> pathViewIds, ConstantList<ClipReferenceViewportPlacement>.Builder placements)
	{
		foreach (ViewClipReferenceEdge edge in edges)
		{
			PositiveScalar contentScale = ClipContentScale.FromDocumentScale(dwgViewDataCache.GetDocumentScaleOrDefault(edge.SourceViewId));
			TraverseItem traverseItem = current.Descend(edge, contentScale);
			CollectPlacement(targetCadViewportId, traverseItem, placements);
			if (!pathViewIds.Contains(traverseItem.ViewId))
			{
				stack.Push(traverseItem);
			}
		}
	}

	private static void CollectPlacement(nuint targetCadViewportId, TraverseItem child, ConstantList<ClipReferenceViewportPlacement>.Builder placements)
	{
		// The key pairs the target viewport id with the family-id path, so one source view reached
		// by different paths gets distinct viewports.
		ClipReferenceViewportKey key = new ClipReferenceViewportKey(targetCadViewportId, new ClipReferencePath(child.PathToNode));
		ClipReferenceViewport viewport = new ClipReferenceViewport(key, child.Geometry);
		placements.Add(new ClipReferenceViewportPlacement(viewport, child.ViewId));
	}

	private static ConstantList<FamilyId> Append(ConstantList<FamilyId> prefix, FamilyId last)
	{
		// A new list is built each time, so siblings sharing a prefix each get their own path.
		ConstantList<FamilyId>.Builder builder = ConstantList.CreateBuilder<FamilyId>(prefix.Count + 1);
		builder.AddRange(prefix.AsEnumerable());
		builder.Add(last);
		return builder.MoveToConstant();
	}
}
