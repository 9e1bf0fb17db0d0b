/*
 * Finds construction products in a destination tree that could serve as the root of an imported
 * construction tree. FindCandidatesInDestination takes each distinct product whose destination
 * construction has the imported root's kind. It loads that product through the repository access,
 * selects the product's constructions and keeps it only if CanPairWithImportedRoot accepts them.
 * CreateCandidate then tries a partial alignment of the imported root against those constructions
 * and gathers the product's insertion targets from the destination. TryCreateCandidate builds the
 * same kind of candidate for one given product, with the imported root optional.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Constructions;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Import.Constructions;

/// <summary>
/// Provides methods for navigating through contents of some repository providers and searching for relevant
/// constructions matching imported constructions.
/// </summary>
public static class ImportedConstructionRootCandidateFinder
{
	/// <summary>
	/// <inheritdoc cref="TryCreateCandidate"/> <br/><br/>
	/// For each candidate, attempts to match an <see cref="ImportedConstructionTreeAlignment"/> with
	/// <paramref name="importedRoot"/>.
	/// </summary>
	public static ConstantList<ImportedConstructionRootCandidate> FindCandidatesInDestination(
		ImportedConstructionTree.Node importedRoot,
		ConstantList<ConstructionInTree> destinationConstructions,
		IRepositoryReadAccess access)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(importedRoot.IsValid, nameof(importedRoot));
		Guard.ThrowIf.Argument.IsStructNotInitialized(
			destinationConstructions.IsValid, nameof(destinationConstructions));
		Guard.ThrowIf.Argument.IsNull(access, nameof(access));

		// The root kind is used twice: to pick products from the destination and to decide whether
		// a loaded product can pair with the root.
		var rootConstructionKind = importedRoot.Construction.Kind;
		var builder = ConstantList.CreateBuilder<ImportedConstructionRootCandidate>(0);
		
		// ProductsOf yields each product once, in order of first appearance, so a product inserted
		// many times gives a single candidate.
		foreach (var candidateProduct in ProductsOf(destinationConstructions, rootConstructionKind))
		{
			// A product that the repository cannot return, or whose constructions cannot be
			// selected, is skipped without an error.
			if (access.TryGetProduct(candidateProduct, out var product) &&
			    ConstructionNavigation.TrySelectConstructionsOfConstructionProduct(product, out var
				    productConstructions) &&
			    CanPairWithImportedRoot(rootConstructionKind, productConstructions))
			{
				// The imported root is always supplied here, so CreateCandidate always attempts an
				// alignment for these candidates.
				builder.Add(CreateCandidate(product, productConstructions,
					new Optional<ImportedConstructionTree.Node>(importedRoot), destinationConstructions));
			}
		}
		
		// Empty when no destination construction has the root's kind or no product passes the
		// checks.
		return builder.MoveToConstant();
	}
	
	/// <summary>
	/// Attempts to convert specified <paramref name="product"/> to an <see cref="ImportedConstructionRootCandidate"/>,
	/// with its insertion targets selected from
	/// <paramref name="destinationConstructions"/>.
	/// </summary>
	/// <returns>True if the constructions of the product could be selected.</returns>
	public static bool TryCreateCandidate(
		IReadOnlyProduct product,
		Optional<ImportedConstructionTree.Node> importedRoot,
		ConstantList<ConstructionInTree> destinationConstructions,
		[MaybeNullWhen(false)] out ImportedConstructionRootCandidate candidate)
	{
		Guard.ThrowIf.Argument.IsNull(product, nameof(product));
		Guard.ThrowIf.Argument.IsStructNotInitialized(
			destinationConstructions.IsValid, nameof(destinationConstructions));
		
		// On failure the out candidate is null, as the MaybeNullWhen(false) attribute declares.
		if (!ConstructionNavigation.TrySelectConstructionsOfConstructionProduct(product, out var productConstructions))
		{
			candidate = null;
			return false;
		}
		
		candidate = CreateCandidate(product, productConstructions, importedRoot, destinationConstructions);
		return true;
	}
	
	/// <summary>
	/// Returns true if the kind of the imported root is specified, or if the
	/// <paramref name="productConstructions">constructions of the product</paramref>
	/// contain an assembly.
	/// </summary>
	private static bool CanPairWithImportedRoot(
		ConstructionKind importedRootKind, ConstantList<ConstructionInProductTree> productConstructions)
	{
		// A specified kind passes without scanning. An Unspecified root needs an Assembly among
		// the product's constructions: [Wall, Assembly] gives true, while [Wall] gives false.
		if (importedRootKind != ConstructionKind.Unspecified)
		{
			return true;
		}
		
		foreach (var item in productConstructions)
		{
			if (item.ConstructionKind == ConstructionKind.Assembly)
			{
				return true;
			}
		}

		return false;
	}
	
	private static ImportedConstructionRootCandidate CreateCandidate(
		IReadOnlyProduct product,
		ConstantList<ConstructionInProductTree> productConstructions,
		Optional<ImportedConstructionTree.Node> importedRoot,
		ConstantList<ConstructionInTree> destinationConstructions)
	{
		// A failed or skipped alignment still yields a candidate, with Alignment set to None
		// instead of rejecting the product.
		var alignment = importedRoot.HasValue &&
		    ImportedConstructionTreeAligner.TryAlignPartially(importedRoot.Value, productConstructions, out
			    var alignedTree)
			    ? new Optional<ImportedConstructionTreeAlignment>(alignedTree)
			    : Optional<ImportedConstructionTreeAlignment>.None;
		
		// Filtering the targets by product.Id satisfies the candidate constructor's precondition
		// that every insertion target belongs to this product.
		return new ImportedConstructionRootCandidate(product.Id, product.GetProductName(),
			SelectInsertionTargets(destinationConstructions, product.Id), alignment);
	}
			
	private static List<ProductId> ProductsOf(
		ConstantList<ConstructionInTree> constructions, ConstructionKind kind)
	{
		var products = new List<ProductId>();

		foreach (var construction in constructions)
		{
			if (construction.ConstructionKind == kind && !products.Contains(construction.ConstructionProduct))
			{
				products.Add(construction.ConstructionProduct);
			}
		}

		return products;
	}
	
	private static ConstantList<ConstructionInTree> SelectInsertionTargets(
		ConstantList<ConstructionInTree> destinationConstructions,
		ProductId constructionProduct)
	{
		// This can be empty when TryCreateCandidate gets a product absent from the destination.
		// Products reached through FindCandidatesInDestination come from that list, so they have
		// at least one target.
		var builder = ConstantList.CreateBuilder<ConstructionInTree>(0);

		foreach (var construction in destinationConstructions)
		{
			if (construction.ConstructionProduct == constructionProduct)
			{
				builder.Add(construction);
			}
		}

		return builder.MoveToConstant();
	}
}
