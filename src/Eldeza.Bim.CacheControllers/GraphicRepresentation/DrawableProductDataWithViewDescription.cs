/*
 * Bundles the data needed to draw products in one view: the product instance descriptions, a
 * second collection of top instance descriptions, per-family drawable presence, and the view
 * description.
 */
#pragma warning disable MA0016

using System.Collections.Generic;
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

/// <summary>
/// As a readonly record struct it gets value equality and with-expressions, comparing these four
/// members through their own Equals.
/// </summary>
internal readonly record struct DrawableProductDataWithViewDescription(
	IReadOnlyCollection<IAnyProductInstanceDescription> ProductInstanceDescriptions,
	IReadOnlyCollection<IAnyProductInstanceDescription> TopProductInstanceDescriptions,
	IReadOnlyList<Presence<IDrawable>> ProductDrawableFamilies,
	IViewWithDrawableFamiliesAndBlanketObjectsDescription ViewDescription
);
