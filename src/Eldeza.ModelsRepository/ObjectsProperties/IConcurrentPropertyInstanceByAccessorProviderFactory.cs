/*
 * Concurrent-marked factory that builds a provider from a predefined family and a set of editable
 * field ids. The provider resolves property instances from facade accessor expressions.
 */
using System.Collections.Generic;
using Eldeza.Interceptors.Enhancement.ConcurrentFoundation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.ObjectsProperties;

[Concurrent]
public interface IConcurrentPropertyInstanceByAccessorProviderFactory
{
	public IPropertyInstanceByAccessorProvider<TFacade> Create<TFacade>(IPredefinedFamily family,
		ISet<DataFieldId> editableFields)
		where TFacade : IPredefinedFamilyFacade;
}
