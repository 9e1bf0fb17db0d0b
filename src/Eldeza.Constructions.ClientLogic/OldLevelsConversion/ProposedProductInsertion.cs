using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;


/// <summary>
/// Describes one instance of a product inserted by a proposed product.
/// </summary>
/// <remarks>
/// For the sake of simplicity, multiple instances of the same product are described separately.
/// </remarks>
internal sealed class ProposedProductInsertion
{
   /// <summary>
   /// Describes the analyzed instance defining the insertion.
   /// </summary>
   private readonly AnalyzedProductInstance _definingInsertion;

   /// <summary>
   /// Initializes a new instance of the <see cref="ProposedProductInsertion"/> class.
   /// </summary>
   /// <param name="product"><see cref="Product"/>.</param>
   /// <param name="definingInsertion"><see cref="_definingInsertion"/>.</param>
   /// <exception cref="ArgumentNullException">
   /// <paramref name="product"/> is <see langword="null" />.
   /// <paramref name="definingInsertion"/> is <see langword="null" />.
   /// </exception>
   internal ProposedProductInsertion(ProposedProduct product, AnalyzedProductInstance definingInsertion)
   {
      // Both arguments are checked before anything is stored, so an instance never holds a null
      // product or defining insertion.
      Guard.ThrowIf.Argument.IsNull(product);
      Guard.ThrowIf.Argument.IsNull(definingInsertion);

      Product = product;
      // Placement and mapping are read from the defining instance on each call, so they follow
      // that instance rather than a copy.
      _definingInsertion = definingInsertion;
   }

   /// <summary>
   /// Gets the product inserted into a new product.
   /// </summary>
   internal ProposedProduct Product { get; }

   /// <summary>
   /// Gets the placement of the product in the parent product.
   /// </summary>
   internal TransformationMatrix Placement => _definingInsertion.Placement;

   /// <summary>
   /// Gets the existing child construction that will be replaced by the defining construction of the child product.
   /// </summary>
   /// <param name="construction">
   /// The construction inserted into the parent product of the child product on which
   /// the insertion of the child product is built. This parameter is passed uninitialized.
   /// </param>
   /// <returns>
   /// <see langword="true" /> if a construction replaced by a new construction is found; otherwise, <see langword="false" />.
   /// </returns>
   /// <remarks>
   /// If the construction is not specified, the defining construction of the child product is inserted into the
   /// root construction of the parent product of the child product.
   /// </remarks>
   internal bool TryGetMappedConstruction(out ProductInstanceId construction)
   {
      // When no construction is mapped, the child is inserted into the root construction of the
      // parent product.
      return _definingInsertion.TryGetMappedConstruction(out construction);
   }
}
