/*
 * Declares the joint element lookups that the logging wrapper forwards; each one reads through an
 * IRepositoryReadAccess passed in with the call.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.RouteTrace;

public interface IConcurrentJointElementProductProvider
{
	/// <summary>
	/// Produces axial joint elements from the given connection, geometry, axis kind, angle and
	/// whitelist, as a write-protected list.
	/// </summary>
	ConstantList<Eldeza.Geometry.Axes.AxialJointElement> GetCatalogAxialVariations(IRepositoryReadAccess readAccess, ConnectionForJointElement connectionForJointElement, TraceGeometry traceGeometry, TraceAxisKind traceAxisKind, Prisarix.Common.ValueObjects.Common.Angle angle, JointElementProductsWhitelist jointElementProductsWhitelist);
	/// <summary>
	/// The two GetJointElements overloads differ in scope: this one returns a dictionary keyed by
	/// JointElementProduct, while the other yields a sequence for a single product instance.
	/// </summary>
	ConstantDictionary<Eldeza.Geometry.Axes.JointElementProduct, IReadOnlyList<Eldeza.Geometry.Axes.JointElement>> GetJointElements(IRepositoryReadAccess readAccess);
	IEnumerable<Eldeza.Geometry.Axes.JointElement> GetJointElements(IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance);
}
