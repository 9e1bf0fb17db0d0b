/*
 * Writes a facade property through the editable facade only when its current value differs from
 * the given one.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using System.Linq.Expressions;
using Prisarix.Common.CodeConventions.Guard.ThrowIf;

namespace Eldeza.ServerUtils;

public static class ProductInstancePredefinedFamilyExtensions
{
	public static void UpdatePropertyIfNeed<TFacade, TProperty>(this ProductInstancePredefinedFamily<TFacade> family,
		Expression<Func<TFacade, TProperty>> accessor, TProperty property)
		where TFacade : class, IPredefinedFamilyFacade
		where TProperty : IEquatable<TProperty>
	{
		Argument.IsNull(property);
		Argument.IsNull(accessor);

		var facade = family.Facade();
		// The expression is compiled on each call to read the current value, and the editable
		// facade is requested only when Equals reports a difference; for example, writing 5 over 5
		// does nothing.
		if (!accessor.Compile().Invoke(facade).Equals(property))
			family.EditableFacade().SetProperty(accessor, property);
	}
}
