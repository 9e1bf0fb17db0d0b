/*
 * Installs custom write handlers for the sheet number and page number fields of every stamp on a
 * documentation sheet. The router chain selects the ids of the sheet's stamp and table parts.
 * ToStampRoles turns their facades into a ViewStampRoles record holding the sheet family id, the
 * subtype and a role per stamp, and SetValueSetters registers two setters per stamp. Numbering
 * rules are picked from the sheet subtype, so the same stamp role can yield different setters on
 * sheets of different subtypes.
 */
using System.Linq.Expressions;

using Eldeza.Bim.Descriptions;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Services;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Bim.Reactors.Documentation;

/// <summary>
/// Устанавливает обработчики установки значений свойств <see cref="IStamp.SheetNumber"/>
/// и <see cref="IStamp.PageNumber"/> для штампов листов комплекта документации.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentStampNumberCustomPropertySetterReactor : IConcurrentRepositoryDescriptionRouterSubscriber
{
	public ConcurrentStampNumberCustomPropertySetterReactor(
		IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider,
		IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
	{
		Guard.ThrowIf.Argument.IsNull(valueSetterProvider, nameof(valueSetterProvider));
		Guard.ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));

		_valueSetterProvider = valueSetterProvider;
		// Both field ids are resolved once here and combined with each stamp id when the setters
		// are registered.
		_sheetNumberFieldId = fieldIdProvider
			.FromPredefinedFacade((IStamp stamp) => stamp.SheetNumber);
		_pageNumberFieldId = fieldIdProvider
			.FromPredefinedFacade((IStamp stamp) => stamp.PageNumber);
	}

	public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router, nameof(router));

		router.ForProducts<IDocumentationSetDescription>()
			.ForViews<ISheetWithStampsDescription>()
			.WithFamilyFacades<ViewStampRoles>(
				select: static data =>
				{
					var sheet = data.Item2;
					return StampPartId.FamilyIdsOfSheet(
						sheet.Stamps, sheet.TablesInStamps, sheet.Id);
				},
				input: static (data, partFacades) => ToStampRoles(data.Item2, partFacades)
			)
			.Do(SetValueSetters);
	}

	private static ViewStampRoles ToStampRoles(
		ISheetWithStampsDescription view,
		IReadOnlyDictionary<FamilyId, IFamilyFacadeBase> partFacades)
	{
		var pages = SheetStampPages.CollectInPageOrder(
			view.Stamps, view.TablesInStamps, view.Id, partFacades);

		var rolesBuilder = ConstantDictionary.CreateBuilder<FamilyId, StampRole>(pages.Count);
		foreach (var page in pages)
		{
			// Each stamp's role is derived from its current title block form through GetRole, and
			// pages are visited in page order.
			rolesBuilder.Add(page.Id, page.Facade.TitleBlockForm.GetRole());
		}

		return new ViewStampRoles(
			ViewFamilyId: view.DocumentationSheetPresence.Id,
			Subtype: DocumentationSubtypes.FromFamilyType(view.DocumentationSheetPresence.ActualFamilyType),
			RoleByStamp: rolesBuilder.MoveToConstant());
	}

	private void SetValueSetters(ViewStampRoles view)
	{
		// Rules are chosen once per sheet and shared by all of its stamps.
		var rules = ViewNumberingRules.FromSubtype(view.Subtype);

		foreach (var (stampId, role) in view.RoleByStamp)
		{
			// The sheet number setter also receives the stamp's role, while the page number setter
			// below is built from the sheet family id and stamp id only.
			_valueSetterProvider.SetCustomValueSetter(
				new InstanceFieldId(stampId, _sheetNumberFieldId),
				rules.CreateSheetNumberSetter(view.ViewFamilyId, stampId, role));

			_valueSetterProvider.SetCustomValueSetter(
				new InstanceFieldId(stampId, _pageNumberFieldId),
				rules.CreatePageNumberSetter(view.ViewFamilyId, stampId));
		}
	}
}
