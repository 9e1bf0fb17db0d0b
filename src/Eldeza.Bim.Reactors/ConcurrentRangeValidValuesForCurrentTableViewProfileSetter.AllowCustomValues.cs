/*
 * Keeps the allowed values of a table view's current profile field in line with the table view
 * profile products. Subscribe turns the selected IProductWithTableViewProfileDescription products
 * into id-and-name suggestions, sorts them naturally by name with case ignored and wraps them in a
 * RangeValues that forbids custom values. For each routed view with a current table view profile,
 * SetRangeValidValuesForView registers that range on the ProfileProductId field of the view's
 * current profile.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.Guard;
using System.Linq.Expressions;


namespace Eldeza.Bim.Reactors;


/// <summary>
/// Runtime singleton подписчик на события со видами: таблицами.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRangeValidValuesForCurrentTableViewProfileSetter : IConcurrentRepositoryDescriptionRouterSubscriber
{
	/// <summary>
	/// Идентификатор поля <see cref="ICurrentTableViewProfile.ProfileProductId"/>.
	/// </summary>
	private readonly FamilyFacadeFieldId<ICurrentTableViewProfile, ProductId> _currentProfileFieldId;

	/// <summary>
	/// Установщик диапазона допустиымх значений свойств.
	/// </summary>
	private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;


	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="familyFacadeFieldIdProvider">Провайдер фасадов семейств предопределенных обобщенных типов.</param>
	/// <param name="rangeValidValuesProvider">Установщик диапазона допустиымх значений свойств.</param>
	public ConcurrentRangeValidValuesForCurrentTableViewProfileSetter(
		IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
		IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
	{
		ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);
		ThrowIf.Argument.IsNull(rangeValidValuesProvider);

		_rangeValidValuesProvider = rangeValidValuesProvider;
		// The field id comes from the expression selecting ProfileProductId. It is resolved once
		// and reused as the field half of every InstanceFieldId built in
		// SetRangeValidValuesForView.
		_currentProfileFieldId = familyFacadeFieldIdProvider
			.FromPredefinedFacade<ICurrentTableViewProfile, ProductId>(f => f.ProfileProductId);
	}


	/// <inheritdoc cref="IRepositoryDescriptionRouter.Subscribe"/>
	public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
	{
		ThrowIf.Argument.IsNull(router);

		// Each selected product becomes a suggestion of its id and name. The natural comparer
		// orders embedded numbers by value and ignores case, so "Schedule 2" comes before
		// "schedule 10". Because allowCustomValues is false, only these suggestions are valid
		// choices.
		router.With(selector =>
				selector.SelectProducts<IProductWithTableViewProfileDescription>()
					.SelectLightweight(data => new RepositoryObjectIdSuggestion(data.Id, data.Name.Name))
			).SelectLightweight(data => new RangeValues(
				data.Item1.OrderBy(d => d.Name, new NaturalSort.Extension.NaturalSortComparer(StringComparison.OrdinalIgnoreCase)).ToArray(),
				allowCustomValues: false))
			.ForProducts<IAnyProductDescription>()
			.ForViews<IViewWithCurrentTableViewProfileDescription>()
			.Do(data => SetRangeValidValuesForView(data.Item2, data.Item1.Item1));
	}

	/// <summary>
	/// Установить допустимые варианты значений текущего профиля вида-таблицы.
	/// </summary>
	/// <param name="element">Элемент <see cref="IViewWithCurrentTableViewProfileDescription"/>.</param>
	/// <param name="rangeValues">Диапазон допустимых значений.</param>
	private void SetRangeValidValuesForView(IViewWithCurrentTableViewProfileDescription element, RangeValues rangeValues)
	{
		// The key uses the FamilyId of the view's CurrentTableViewProfile together with the
		// ProfileProductId field, so the range is registered per current profile of the view.
		_rangeValidValuesProvider.SetRangeValidValues(
			new InstanceFieldId(element.CurrentTableViewProfile.FamilyId, _currentProfileFieldId),
			rangeValues);
	}
}
