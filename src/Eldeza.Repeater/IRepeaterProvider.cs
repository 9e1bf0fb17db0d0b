using System.Collections.Generic;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Repeater;

/// <summary>
/// Finds or makes the repeater product of a repeated product or instance: a product whose first nested instance is the
/// repeated one, with an axis and repeat-along-axis parameters.
/// </summary>
public interface IRepeaterProvider
{
	/// <summary>
	/// The first repeater whose nested instance equals the given instance, else a new one (newRepeaterCreated tells which).
	/// </summary>
	IProduct FindOrCreateRepeater(RepositoryWriteAccess access, IProductInstance repetitiveProduct, bool forceToBeSegment, out bool newRepeaterCreated);

	/// <summary>
	/// The first repeater of the given product, else a new one (newRepeaterCreated tells which).
	/// </summary>
	IProduct FindOrCreateRepeater(RepositoryWriteAccess access, IProduct repetitiveProduct, bool forceToBeSegment, out bool newRepeaterCreated);

	/// <summary>
	/// The first repeater whose nested instance equals the given instance, else a new one repeating it as a point object
	/// (unless it has a linear volume); the form Eldeza.Editor.Basic.Reactors's repeat along axis handler calls.
	/// </summary>
	IProduct FindOrCreateRepeater(RepositoryWriteAccess access, IProductInstance repetitiveProduct, out bool newRepeaterCreated)
		=> FindOrCreateRepeater(access, repetitiveProduct, false, out newRepeaterCreated);

	/// <summary>
	/// The first repeater of the given product, else a new one repeating it as a point object (unless it has a linear
	/// volume); the form Eldeza.Api.Repository's repeater factory calls.
	/// </summary>
	IProduct FindOrCreateRepeater(RepositoryWriteAccess access, IProduct repetitiveProduct, out bool newRepeaterCreated)
		=> FindOrCreateRepeater(access, repetitiveProduct, false, out newRepeaterCreated);

	/// <summary>
	/// A new repeater of the given product.
	/// </summary>
	IProduct CreateRepeater(RepositoryWriteAccess access, IProduct repetitiveProduct, bool forceToBeSegment);

	/// <summary>
	/// The repository's repeaters of the given product.
	/// </summary>
	IEnumerable<IProduct> FindRepeaters(RepositoryWriteAccess access, IProduct repetitiveProduct);
}
