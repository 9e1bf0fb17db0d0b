/*
 * Keeps the allowed values of a view's current DWG view template field in line with the DWG view
 * template products. Subscribe turns the selected IProductWithDwgViewTemplateDescription products
 * into id-and-name suggestions, sorts them naturally by name and wraps them in a RangeValues that
 * forbids custom values. For each routed view with a current view template, SetRangeValidValues
 * then registers that range on the TemplateProductId field of the view's current template.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.Guard;
using System.Linq.Expressions;


namespace Eldeza.Bim.Reactors;


/// <summary>
/// Runtime singleton подписчик на события со видами.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRangeValidValuesForCurrentDwgViewTemplateSetter : IConcurrentRepositoryDescriptionRouterSubscriber
{
	/// <summary>
	/// Идентификатор поля <see cref="ICurrentDwgViewTemplate.TemplateProductId"/>.
	/// </summary>
	private readonly FamilyFacadeFieldId<ICurrentDwgViewTemplate, ProductId> _currentFieldId;

	/// <summary>
	/// Установщик диапазона допустиымх значений свойств.
	/// </summary>
	private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;


	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="familyFacadeFieldIdProvider">Провайдер фасадов семейств предопределенных обобщенных типов.</param>
	/// <param name="rangeValidValuesProvider">Установщик диапазона допустиымх значений свойств.</param>
	public ConcurrentRangeValidValuesForCurrentDwgViewTemplateSetter(
		IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
		IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider)
	{
		ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);
		ThrowIf.Argument.IsNull(rangeValidValuesProvider);

		// The field id is resolved once and reused as the field half of every InstanceFieldId
		// built in SetRangeValidValues.
		_currentFieldId = familyFacadeFieldIdProvider
			.FromPredefinedFacade<ICurrentDwgViewTemplate, ProductId>(f => f.TemplateProductId);
		_rangeValidValuesProvider = rangeValidValuesProvider;
	}


	/// <inheritdoc cref="IRepositoryDescriptionRouter.Subscribe"/>
	public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
	{
		ThrowIf.Argument.IsNull(router);

		// Each selected product becomes a suggestion of its id and name. The natural comparer
		// orders embedded numbers by value and ignores case, so "Plan 2" comes before "plan 10".
		// Because allowCustomValues is false, the suggestions are the only valid choices. In the
		// Do callback, data.Item2 is the view and data.Item1.Item1 is the built RangeValues.
		router.With(selector => selector.SelectProducts<IProductWithDwgViewTemplateDescription>()
				.SelectLightweight(data => new RepositoryObjectIdSuggestion(data.Id, data.Name.Name)))
			.SelectLightweight(data => new RangeValues(
				data.Item1.OrderBy(d => d.Name, new NaturalSort.Extension.NaturalSortComparer(StringComparison.OrdinalIgnoreCase)).ToArray(),
				allowCustomValues: false))
			.ForProducts<IAnyProductDescription>()
			.ForViews<IViewWithCurrentViewTemplateDescription>()
			.Do(data => SetRangeValidValues(data.Item2, data.Item1.Item1));
	}

	/// <summary>
	/// Установить допустимые варианты значений <paramref name="element"/>.
	/// </summary>
	/// <param name="element">Вид с текущим шаблоном.</param>
	/// <param name="rangeValues">Диапазон допустимых значений.</param>
	private void SetRangeValidValues(IViewWithCurrentViewTemplateDescription element, RangeValues rangeValues)
	{
		// The range is keyed by the id of the view's CurrentDwgViewTemplate together with the
		// TemplateProductId field.
		_rangeValidValuesProvider.SetRangeValidValues(
			new InstanceFieldId(element.CurrentDwgViewTemplate.Id, _currentFieldId),
			rangeValues);
	}
}
