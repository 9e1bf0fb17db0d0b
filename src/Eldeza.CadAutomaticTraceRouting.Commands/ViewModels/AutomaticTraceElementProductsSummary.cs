/*
 * Summarizes which products a trace route uses and how many times each one occurs. The constructor
 * calls GetTraceElementProductsAndCountAllProductInstances. That method asks
 * CountInstancesOfDistinctProducts for one counter per distinct ProductId among the selected
 * elements, then copies each counter into an immutable ProductNameWithInstancesCount and sums the
 * counts. Display names come from the straight-section or joint-element catalog of the
 * RouteTraceInfo, and fall back to the product id's text. Everything is computed once in the
 * constructor and exposed through read-only properties.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadAutomaticTraceRouting.Commands.ViewModels
{
	internal sealed class AutomaticTraceElementProductsSummary
	{
		/// <summary>
		/// Mutable tally for one product, used only inside the counting dictionary and copied into
		/// immutable entries afterwards.
		/// </summary>
		private sealed class ProductInstancesCounter
		{
			public ProductInstancesCounter(string productName, int initialCount)
			{
				Guard.ThrowIf.Argument.IsNull(productName);

				ProductName = productName;
				Count       = initialCount;
			}

			public string ProductName { get; }

			public int Count { get; private set; }

			public void Increment() => Count++;
		}

		public AutomaticTraceElementProductsSummary(
			AutomaticTraceRoute traceRoute,
			RouteTraceInfo routeTraceInfo,
			Predicate<AutomaticTraceElement>? elementSelector)
		{
			Guard.ThrowIf.Argument.IsNull(traceRoute);
			Guard.ThrowIf.Argument.IsNull(routeTraceInfo);

			(Products, TotalProductInstancesCount) =
				GetTraceElementProductsAndCountAllProductInstances(traceRoute, routeTraceInfo, elementSelector);
		}

		public ConstantList<ProductNameWithInstancesCount> Products { get; }

		public int TotalProductInstancesCount { get; }


		private static (ConstantList<ProductNameWithInstancesCount>, Int32) GetTraceElementProductsAndCountAllProductInstances(
			AutomaticTraceRoute traceRoute,
			RouteTraceInfo routeTraceInfo,
			Predicate<AutomaticTraceElement>? elementSelector)
		{
			var productInstancesCountingMap =
				CountInstancesOfDistinctProducts(traceRoute, routeTraceInfo, elementSelector);

			var productsListBuilder = ConstantList.CreateBuilder<ProductNameWithInstancesCount>(productInstancesCountingMap.Count);

			var totalProductInstancesCount = 0;

			// For example, counters of 3 and 2 give two entries and a total of 5. With no selected
			// elements the list is empty and the total is zero.
			foreach (var productNameWithInstancesCount in productInstancesCountingMap.Values)
			{
				productsListBuilder.Add(
					new ProductNameWithInstancesCount(
						productNameWithInstancesCount.ProductName,
						productNameWithInstancesCount.Count));

				totalProductInstancesCount += productNameWithInstancesCount.Count;
			}

			return (productsListBuilder.MoveToConstant(), totalProductInstancesCount);
		}

		private static ConstantDictionary<ProductId, ProductInstancesCounter> CountInstancesOfDistinctProducts(
			AutomaticTraceRoute traceRoute,
			RouteTraceInfo routeTraceInfo,
			Predicate<AutomaticTraceElement>? elementSelector)
		{
			var productNamesCounter = ConstantDictionary.CreateBuilder<ProductId, ProductInstancesCounter>(0);
			
			foreach (var traceElement in traceRoute.Elements)
			{
				// A null selector yields null, which is not false, so every element is counted.
				// With a selector, only the elements it rejects are skipped.
				if (elementSelector?.Invoke(traceElement) is not false)
				{
					var productId = traceElement.ProductId;

					// The name is resolved only when a product id is first seen, and later
					// elements with the same id just increment. So the first element's kind,
					// straight or joint, decides which catalog names the product.
					if (!productNamesCounter.ContainsKey(productId))
					{
						var productName = TryGetTraceElementProductName(traceElement, routeTraceInfo, out var productNameFromJointElementsCatalog)
							? productNameFromJointElementsCatalog
							: productId.ToString();

						productNamesCounter[productId] = new ProductInstancesCounter(productName, 1);
					}
					else
					{
						productNamesCounter[productId].Increment();
					}
				}
			}

			return productNamesCounter.MoveToConstant();
		}

		private static bool TryGetTraceElementProductName(
			in AutomaticTraceElement traceElement,
			RouteTraceInfo routeTraceInfo,
			[NotNullWhen(true)] out string? productName)
		{
			// Straight elements are looked up in the traces catalog and joint elements in the
			// joint-elements catalog. An element that is neither, or an id missing from its
			// catalog, returns false, and the caller then uses the id text.
			if (traceElement.TryGetStraightElement(out var straightElement))
			{
				return routeTraceInfo.TraceProductsInfo.TracesCatalog
				                     .TryGetTraceProductName(straightElement.ProductId, out productName);
			}

			if (traceElement.TryGetJointElement(out var jointElement))
			{
				return routeTraceInfo.JointElementsCatalog
				                     .TryGetJointElementProductName(jointElement.ProductId, out productName);
			}

			productName = null;

			return false;
		}
	}
}
