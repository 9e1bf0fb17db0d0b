/*
 * Bundles three lookup delegates: one for templates by product id, one for view state by view id,
 * and one for instance data by product instance id. Each Try method invokes its delegate and
 * returns that delegate's success flag. As a readonly ref struct it lives only on the stack; it
 * cannot be boxed, stored in a class field or captured by a lambda or async method.
 */
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

internal readonly ref struct DataForViewWithDwgTemplateUpdateProvider
{
	private readonly DwgViewTemplateProvider _dwgViewTemplateProvider;
	private readonly ViewWithCurrentDwgTemplateStateProvider _viewWithCurrentDwgTemplateStateProvider;
	private readonly InstanceWithEveryFamilyProvider _instanceWithEveryFamilyProvider;

	/// <summary>
	/// Each delegate is checked for null here. A default instance skips this check and would throw
	/// NullReferenceException on its first Try call.
	/// </summary>
	public DataForViewWithDwgTemplateUpdateProvider(
		DwgViewTemplateProvider dwgViewTemplateProvider,
		ViewWithCurrentDwgTemplateStateProvider viewWithCurrentDwgTemplateStateProvider,
		InstanceWithEveryFamilyProvider instanceWithEveryFamilyProvider)
	{
		Guard.ThrowIf.Argument.IsNull( instanceWithEveryFamilyProvider );
		Guard.ThrowIf.Argument.IsNull( viewWithCurrentDwgTemplateStateProvider );
		Guard.ThrowIf.Argument.IsNull( dwgViewTemplateProvider );
		_dwgViewTemplateProvider = dwgViewTemplateProvider;
		_viewWithCurrentDwgTemplateStateProvider = viewWithCurrentDwgTemplateStateProvider;
		_instanceWithEveryFamilyProvider = instanceWithEveryFamilyProvider;
	}

	/// <summary>
	/// Both outputs are cleared before the delegate runs. Under MaybeNullWhen(false), callers may
	/// rely on them only when the result is true.
	/// </summary>
	public bool TryGetTemplate( ProductId dwgTemplateProductId, [MaybeNullWhen( false )] out ViewDesignTemplate viewDesignTemplate, [MaybeNullWhen( false )] out DwgTemplateProductState dwgTemplateProductState )
	{
		viewDesignTemplate = null;
		dwgTemplateProductState = null;
		return _dwgViewTemplateProvider( dwgTemplateProductId, out viewDesignTemplate, out dwgTemplateProductState );
	}

	public bool TryGetViewState( ViewId viewId, [MaybeNullWhen( false )] out ViewWithCurrentDwgTemplateState viewWithCurrentDwgTemplateState )
		=> _viewWithCurrentDwgTemplateStateProvider( viewId, out viewWithCurrentDwgTemplateState );

	public bool TryGetInstanceWithEveryFamily( ProductInstanceId productInstanceId, [MaybeNullWhen( false )] out IInstanceWithEveryFamily instanceWithEveryFamily )
		=> _instanceWithEveryFamilyProvider( productInstanceId, out instanceWithEveryFamily );
}
