/*
 * Resolves a typed property instance from a lambda expression that selects a property on a facade.
 */
using System;
using System.Linq.Expressions;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.ObjectsProperties;

public interface IPropertyInstanceByAccessorProvider<TFacade> where TFacade : IPredefinedFamilyFacade
{
	public IPropertyInstance<TProperty> GetPropertyInstance<TProperty>
	(Expression<Func<TFacade, TProperty>> accessor);
}
