/*
 * Builds the cached data of a placed working drawings register. The constructor hands the grip
 * group controller and the content and template cache accesses to its base class.
 * CreateRegisterData combines the grip group entries, the content entry, the template entries
 * entry and the register into one WorkingDrawingsRegisterData.
 */
using System.Collections.Generic;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.CacheControllers.Documentation;

/// <summary>
/// Cache controller for placed working drawings registers; grip, content and template lookup is left to the base class.
/// </summary>
[FamilyDataCacheController]
internal sealed class ConcurrentWorkingDrawingsRegisterDataCacheController
	: ConcurrentDocumentationRegisterDataCacheControllerBase<IWorkingDrawingsRegister, WorkingDrawingsRegisterTemplateEntries,
		IWorkingDrawingsRegisterData>
{
	#region Constructors

	public ConcurrentWorkingDrawingsRegisterDataCacheController(IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
		IConcurrentCacheAccess<DocumentationRegisterContent> contentCacheAccess,
		IConcurrentCacheAccess<WorkingDrawingsRegisterTemplateEntries> templatesCacheAccess)
		: base(gripGroupDataCacheController, contentCacheAccess, templatesCacheAccess)
	{
		// These checks run only after the base constructor has already received the same
		// arguments, because a constructor initializer is executed before the body.
		ThrowIf.Argument.IsNull(gripGroupDataCacheController);
		ThrowIf.Argument.IsNull(contentCacheAccess);
		ThrowIf.Argument.IsNull(templatesCacheAccess);
	}

	#endregion

	protected override IWorkingDrawingsRegisterData CreateRegisterData(IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
		IDataCacheEntry<DocumentationRegisterContent> content, IDataCacheEntry<WorkingDrawingsRegisterTemplateEntries> templates,
		IWorkingDrawingsRegister register)
	{
		// Only the grips list and the register are checked here; the content and template entries
		// are passed to the new data exactly as received.
		ThrowIf.Argument.IsNull(grips);
		ThrowIf.Argument.IsNull(register);

		return new WorkingDrawingsRegisterData(grips, content, templates, register);
	}
}
