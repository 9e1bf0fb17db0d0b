/*
 * Builds the product groups offered for trace routing: one group of straight-section products
 * followed by the joint-element groups. Both catalogs are taken from the RouteTraceInfo once at
 * construction. Each call to GetAvailableProductGroups creates fresh view models wired to the
 * given filter and check-changed callback.
 */
using System;
using System.Collections.Generic;
using Eldeza.CadAutomaticTraceRouting.Commands.Resources;
using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.TraceRouting.Controls;
using Eldeza.TraceRouting.DataCache;

namespace Eldeza.CadAutomaticTraceRouting.Commands.ViewModels
{
	internal sealed class AutomaticTraceRoutingProductGroupViewModelsProvider : ITraceRoutingProductGroupViewModelsProvider
	{
		private readonly JointElementsCatalog _jointElementsCatalog;
		private readonly TracesCatalog _straightSectionsCatalog;

		public AutomaticTraceRoutingProductGroupViewModelsProvider(RouteTraceInfo routeTraceInfo)
		{
			Guard.ThrowIf.Argument.IsNull(routeTraceInfo);

			_jointElementsCatalog = routeTraceInfo.JointElementsCatalog;
			_straightSectionsCatalog = routeTraceInfo.TraceProductsInfo.TracesCatalog;
		}

		public IReadOnlyList<TraceRoutingProductGroupViewModel> GetAvailableProductGroups(
			IRoutedProductFilter productFilter,
			Action onProductCheckChanged)
		{
			Guard.ThrowIf.Argument.IsNull(productFilter);
			Guard.ThrowIf.Argument.IsNull(onProductCheckChanged);

		    var jointElementProductGroupViewModels = JointElementProductGroupViewModelCreator.CreateAllJointElementGroups(_jointElementsCatalog, productFilter, onProductCheckChanged);

			var straightSectionProductGroupViewModel =
				CreateStraightSectionGroup(_straightSectionsCatalog, productFilter, onProductCheckChanged);

			// Inserting at index 0 puts the straight-section group ahead of every joint-element
			// group.
			jointElementProductGroupViewModels.Insert(0, straightSectionProductGroupViewModel);

			return jointElementProductGroupViewModels;
		}


		private static TraceRoutingProductGroupViewModel CreateStraightSectionGroup(
			TracesCatalog straightSectionsCatalog,
			IRoutedProductFilter productFilter,
			Action onProductCheckChanged)
		{
			var productViewModels = new List<TraceRoutingProductViewModel>();

			foreach (var (productId, traceInfo) in straightSectionsCatalog.TraceProductInfos)
			{
				var traceGeometry = traceInfo.TraceProductDescription.Geometry;

				// A straight product is listed only if the filter allows it and its begin and end
				// connection points are mirrored. If no product qualifies, the group is still
				// returned, just empty.
				if (productFilter.IsProductAllowed(productId) && traceGeometry.BeginConnectionPoint.ArePointsMirrored(traceGeometry.EndConnectionPoint))
				{
					var productViewModel =
						new TraceRoutingProductViewModel(new TraceRoutingNamedProduct(productId, traceInfo.ProductName), onProductCheckChanged);

					productViewModels.Add(productViewModel);
				}
			}

			// The group title comes from the localized Strings resource, and the same callback is
			// passed to the group and to each product.
			return new TraceRoutingProductGroupViewModel(Strings.StraightSection, productViewModels, onProductCheckChanged);
		}
	}
}
