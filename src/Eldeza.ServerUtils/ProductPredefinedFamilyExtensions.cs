/*
 * Extension methods that write a property on a predefined family's editable facade only when the
 * new value differs from the value its read-only facade now holds. Each method compiles the
 * accessor expression to read the current value and returns early on a match. Otherwise it passes
 * the same expression to SetProperty.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils;

public static class ProductPredefinedFamilyExtensions
{
	public static void UpdatePropertyIfNeed<TFacade, TProperty>(this ProductPredefinedFamily<TFacade> family, Expression<Func<TFacade,TProperty>> accessor, TProperty property)
	                                                           where TFacade : class, IPredefinedFamilyFacade
	                                                           where TProperty : IEquatable<TProperty>
	{
		Guard.ThrowIf.Argument.IsNull(property);
		Guard.ThrowIf.Argument.IsNull(accessor);
		// The expression is compiled again on every call. For example, a current value of 5 and a
		// new value of 5 return without touching the editable facade.
		if (accessor.Compile().Invoke(family.Facade()).Equals(property))
			return;

		family.EditableFacade().SetProperty(accessor, property);
	}

	public static void UpdateEnumPropertyIfNeed<TFacade, TProperty>(this ProductPredefinedFamily<TFacade> family, Expression<Func<TFacade,TProperty>> accessor, TProperty property)
	                                               where TFacade : class, IPredefinedFamilyFacade
	                                               where TProperty : Enum
	{
		Guard.ThrowIf.Argument.IsNull(property);
		Guard.ThrowIf.Argument.IsNull(accessor);
		if (accessor.Compile().Invoke(family.Facade()).Equals(property))
			return;

		family.EditableFacade().SetProperty(accessor, property);
	}

	public static void UpdateListPropertyIfNeed<TFacade, TProperty>(this ProductPredefinedFamily<TFacade> family, Expression<Func<TFacade, IReadOnlyList<TProperty>>> accessor, ConstantList<TProperty> property)
	                                           where TFacade : class, IPredefinedFamilyFacade
	{
		// A default, uninitialised ConstantList is rejected before any comparison.
		Guard.ThrowIf.Argument.IsStructNotInitialized(property.IsValid);
		Guard.ThrowIf.Argument.IsNull(accessor);
		// SequenceEqual compares elements one by one in order, so the same items in a different
		// order count as a change and are written.
		if (property.SequenceEqual(accessor.Compile().Invoke(family.Facade())))
			return;

		family.EditableFacade().SetProperty(accessor, property.AsReadOnly());
	}
}
