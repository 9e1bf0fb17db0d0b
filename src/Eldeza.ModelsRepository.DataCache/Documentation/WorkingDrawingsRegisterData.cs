/*
 * Specialises the generic register cache data for working drawings: the grips, content, templates
 * and facade go straight to the base class, and the template entries cover this register's sheets
 * and documents tables.
 */
namespace Eldeza.ModelsRepository.DataCache.Documentation;

using System.Collections.Generic;

using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Grips;

/// <summary>
/// Cache data of a table of working drawings during editing.
/// </summary>
public sealed class WorkingDrawingsRegisterData
		: DocumentationRegisterData<IWorkingDrawingsRegister, WorkingDrawingsRegisterTemplateEntries>
		, IWorkingDrawingsRegisterData
{
	/// <summary/>
	public WorkingDrawingsRegisterData(IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
		IDataCacheEntry<DocumentationRegisterContent> content,
		IDataCacheEntry<WorkingDrawingsRegisterTemplateEntries> templates,
		IWorkingDrawingsRegister facade) : base(grips, content, templates, facade)
	{
		// Grips and facade are checked here. This body does not check content or templates.
		Guard.ThrowIf.Argument.IsNull(grips, nameof(grips));
		Guard.ThrowIf.Argument.IsNull(facade, nameof(facade));
	}
}
