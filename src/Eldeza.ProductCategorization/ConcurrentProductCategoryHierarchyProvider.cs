using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Bim.Descriptions;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.JointElementsSelectionProfile;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ObjectsClassification;
using Eldeza.ProductCategorization.Data;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;

namespace Eldeza.ProductCategorization
{
	/// <summary>
	/// Конкурентный поставщик иерархии категорий изделий по данным их классификации и категоризации.
	/// </summary>
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed partial class ConcurrentProductCategoryHierarchyProvider : IConcurrentProductCategoryHierarchyProvider
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="disciplineConverter">Конвертер дисциплин.</param>
		/// <param name="classificationConverter">Конвертер классификаций.</param>
		/// <param name="familyFacadeSchema">
		/// Схема маппинга идентификаторов фасадов предопределённых семейств на типы этих фасадов.
		/// </param>
		public ConcurrentProductCategoryHierarchyProvider(
			IConcurrentLocalizeConverter<Discipline> disciplineConverter,
			IConcurrentLocalizeConverter<Classification> classificationConverter,
			IConcurrentFamilyFacadeSchema familyFacadeSchema)
		{
			ThrowIf.Argument.IsNull(disciplineConverter, nameof(disciplineConverter));
			ThrowIf.Argument.IsNull(classificationConverter, nameof(classificationConverter));
			ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));

			_disciplineConverter = disciplineConverter;
			_classificationConverter = classificationConverter;
			// The facade-type map is built once per instance from the schema, because the concrete
			// family types are known only through the injected schema and not from the static
			// base-type list.
			_templateProductsSubCategories = CreateSubCategoriesByFacadeType(familyFacadeSchema);
		}

		/// <summary>
		/// Предоставляет иерархию категорий изделия по данным его классификации и категоризации.
		/// </summary>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <param name="nestedInstancesCount">Количество вложенных в изделие экземпляров.</param>
		/// <returns>Иерархия категорий изделия.</returns>
		public CategoryHierarchy GetProductHierarchy(IProductDescriptionForCategorization categorizationData, int nestedInstancesCount)
		{
			ThrowIf.Argument.IsNull(categorizationData, nameof(categorizationData));
			// A negative nested count is rejected here; zero is allowed and simply prevents the
			// repeater category.
			ThrowIf.Argument.Negative(nestedInstancesCount, nameof(nestedInstancesCount));

			// Сначала идут категории, которые не могут содержать изделия-наследники других категорий:

			if (categorizationData.HiddenProductPresence is not null)
			{
				// A hidden product is checked first, so it is never classified as a documentation
				// set, template, construction or component even if those presences are also set.
				return GetHiddenProductHierarchy(categorizationData);
			}

			if (categorizationData.DocumentationSetPresence is not null)
			{
				return DocumentationSetHierarchy;
			}

			var templateProductPresence = categorizationData.TemplateProductPresence;

			// Template products take precedence over constructions and over the product's own
			// categorization, so a product that has both gets the template hierarchy; the order of
			// these checks decides the result when several presences are set at once.
			if (templateProductPresence.Count > 0)
			{
				return GetHierarchyBasedOnTemplateComponentPresence(templateProductPresence, categorizationData.Categorization);
			}

			var constructionPresence = categorizationData.ConstructionPresence;

			if (constructionPresence is not null)
			{
				return GetHierarchyForConstruction(constructionPresence, categorizationData.Categorization);
			}

			var productCategorization = categorizationData.Categorization;

			// Without categorization data the product falls back to the single Components level.
			if (productCategorization is null)
			{
				return DefaultHierarchy;
			}

			// Компоненты из каталога могут содержать изделия-наследники других категорий:

			var catalog = productCategorization.Catalog;

			// A non-empty catalog string overrides the product kind; the hierarchy is Components
			// followed by whatever categories the parser extracts from the catalog.
			if (catalog.Length > 0)
			{
				return GetHierarchyBasedOnCatalog(BuiltInCategories.Components, catalog);
			}

			// An unknown product kind raises ArgumentOutOfRangeException from the switch instead
			// of producing a default hierarchy.
			return GetHierarchyBasedOnProductKind(productCategorization.ProductKind, categorizationData, nestedInstancesCount);
		}

		/// <summary>
		/// Создаёт словарь, отображающий идентификаторы фасадов подкатегорий шаблонов изделий на их категории.
		/// </summary>
		/// <param name="familyFacadeSchema">
		/// Схема маппинга идентификаторов фасадов предопределённых семейств на типы этих фасадов.
		/// </param>
		/// <returns>Словарь, отображающий идентификаторы фасадов подкатегорий шаблонов изделий на их категории.</returns>
		private static ConstantDictionary<Type, CategoryName> CreateSubCategoriesByFacadeType(
			IConcurrentFamilyFacadeSchema familyFacadeSchema)
		{
			// Each facade id returned for a base type is mapped to its concrete family type; if
			// two ids resolve to the same type, or one type is listed under two base types, Add
			// receives a duplicate key.
			var builder = ConstantDictionary.CreateBuilder<Type, CategoryName>(0);

			foreach (var (type, category) in TemplateProductsSubCategoriesByBaseType)
			{
				foreach (var id in familyFacadeSchema.GetFacadeIdsByBaseType(type))
				{
					builder.Add(familyFacadeSchema.GetTypeByFamilyId(id), category);
				}
			}

			return builder.MoveToConstant();
		}

		/// <summary>
		/// Метод возвращает записанную в БД иерархию категорий скрытого изделия на основе его категоризации.
		/// </summary>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <returns>Иерархия категорий изделия.</returns>
		private static CategoryHierarchy GetHiddenProductHierarchy(IProductDescriptionForCategorization categorizationData)
		{
			// Capacity 2 fits the longest hidden hierarchy: Hidden plus at most one subcategory.
			var categoriesBuilder = ConstantList.CreateBuilder<CategoryName>(2);

			categoriesBuilder.Add(BuiltInCategories.Hidden);

			var templateProductPresence = categorizationData.TemplateProductPresence;

			// The graphical layout subcategory is used only when there is exactly one template
			// presence and its actual family type is exactly IDwgViewTemplateGraphicalLayout; with
			// several presences the code falls through to the documentation project check, and
			// otherwise the hierarchy is just Hidden.
			if (templateProductPresence.Count == 1 &&
				templateProductPresence[0].ActualFamilyType == typeof(IDwgViewTemplateGraphicalLayout))
			{
				categoriesBuilder.Add(BuiltInCategories.DwgViewTemplateGraphicalLayout);
			}
			else if (categorizationData.DocumentationProjectPresence is not null)
			{
				categoriesBuilder.Add(BuiltInCategories.DocumentationProjects);
			}

			return new CategoryHierarchy(categoriesBuilder.MoveToConstant());
		}

		/// <summary>
		/// Создаёт иерархию категорий конструкции.
		/// </summary>
		/// <param name="kindSubCategory">Категория вида конструкции.</param>
		/// <returns>Иерархия категорий конструкции.</returns>
		private static CategoryHierarchy CreateConstructionHierarchy(CategoryName kindSubCategory)
		{
			return new CategoryHierarchy(
				ConstantList.Create(
					BuiltInCategories.Constructions,
					kindSubCategory));
		}

		/// <summary>
		/// Метод возвращает записанную в БД иерархию категорий изделия, представленного компонентом из выбранного каталога.
		/// </summary>
		/// <param name="topCategory">Категория самого верхнего уровня иерархии.</param>
		/// <param name="catalog">Каталог, в котором компонент используется.</param>
		/// <returns>Иерархия категорий изделия.</returns>
		private static CategoryHierarchy GetHierarchyBasedOnCatalog(CategoryName topCategory, string catalog)
		{
			var categoriesBuilder = ConstantList.CreateBuilder<CategoryName>(0);

			categoriesBuilder.Add(topCategory);

			var catalogCategories = CatalogCategoryParser.ExtractCategories(catalog);

			categoriesBuilder.AddRange(catalogCategories);

			return new CategoryHierarchy(categoriesBuilder.MoveToConstant());
		}

		/// <summary>
		/// Метод возвращает записанную в БД иерархию категорий изделия на основе его вида производства.
		/// </summary>
		/// <param name="productKind">Вид производства категорируемого изделия.</param>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <param name="nestedInstancesCount">Количество вложенных в изделие экземпляров.</param>
		/// <returns>Иерархия категорий изделия.</returns>
		private CategoryHierarchy GetHierarchyBasedOnProductKind(
			ProductKind productKind,
			IProductDescriptionForCategorization categorizationData,
			int nestedInstancesCount)
		{
			return productKind switch
			{
				ProductKind.Designed => GetHierarchyForDesignedComponent(categorizationData, nestedInstancesCount),
				ProductKind.Cataloged => GetHierarchyForCatalogedComponent(categorizationData, nestedInstancesCount),
				ProductKind.Imported => GetHierarchyForImportedFromIFCComponent(categorizationData,
					_disciplineConverter, _classificationConverter),
				ProductKind.Graphic => GetHierarchyForGraphicComponent(categorizationData),
				_ => throw new ArgumentOutOfRangeException(),
			};
		}


		/// <summary>
		/// Метод возвращает записанную в БД иерархию категорий компонента, перенесённого в проект из каталога.
		/// </summary>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <param name="nestedInstancesCount">Количество вложенных в изделие экземпляров.</param>
		/// <returns>Иерархия категорий компонента.</returns>
		private static CategoryHierarchy GetHierarchyForCatalogedComponent(
			IProductDescriptionForCategorization categorizationData,
			int nestedInstancesCount)
		{
			var categoriesBuilder = ConstantList.CreateBuilder<CategoryName>(0);

			categoriesBuilder.Add(BuiltInCategories.Components);
			categoriesBuilder.Add(BuiltInCategories.Cataloged);

			// Обработка уровня видимости компонента

			if (TrySetCategoryForRoom(categorizationData, categoriesBuilder) ||
				TrySetCategoryForSystem(categorizationData, categoriesBuilder) ||
				TrySetCategoryForRepeater(categorizationData, nestedInstancesCount, categoriesBuilder) ||
				TrySetCategoryForConnectionPoint(categorizationData, categoriesBuilder))
			{
				return new CategoryHierarchy(categoriesBuilder.MoveToConstant());
			}

			categoriesBuilder.Add(BuiltInCategories.Products);

			// Здесь далее уровень категоризации

			TrySetCategoryForManufacturer(categorizationData, categoriesBuilder);
			TrySetCategoryForSpecification(categorizationData, categoriesBuilder);
			TrySetCategoryForSeries(categorizationData, categoriesBuilder);

			return new CategoryHierarchy(categoriesBuilder.MoveToConstant());
		}

		/// <summary>
		/// Метод возвращает записанную в БД иерархию категорий компонента, перенесённого в проект из IFC-файла.
		/// </summary>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <param name="disciplineConverter">Конвертер дисциплин.</param>
		/// <param name="classificationConverter">Конвертер классификаций.</param>
		/// <returns>Иерархия категорий компонента.</returns>
		private static CategoryHierarchy GetHierarchyForImportedFromIFCComponent(
			IProductDescriptionForCategorization categorizationData,
			IConcurrentLocalizeConverter<Discipline> disciplineConverter,
			IConcurrentLocalizeConverter<Classification> classificationConverter)
		{
			var categoriesBuilder = ConstantList.CreateBuilder<CategoryName>(0);

			categoriesBuilder.Add(BuiltInCategories.Components);
			categoriesBuilder.Add(BuiltInCategories.ImportedFromIFC);

			// A product that aggregates an IFC model stops at its own subcategory and ignores any
			// classification data.
			if (categorizationData.IfcModelAggregatingProductPresence is not null)
			{
				categoriesBuilder.Add(BuiltInCategories.IfcModelAggregatingProducts);
				return new CategoryHierarchy(categoriesBuilder.MoveToConstant());
			}

			var classificationData = categorizationData.Classification;

			// Without classification data the hierarchy ends at Components, ImportedFromIFC.
			if (classificationData is null)
			{
				return new CategoryHierarchy(categoriesBuilder.MoveToConstant());
			}

			// Discipline comes before classification, so the classification becomes the deepest
			// level; both are turned into localized names through the converters.
			categoriesBuilder.Add(new CategoryName(disciplineConverter.Convert(classificationData.Discipline)));
			categoriesBuilder.Add(new CategoryName(classificationConverter.Convert(classificationData.Classification)));


			return new CategoryHierarchy(categoriesBuilder.MoveToConstant());
		}

		/// <summary>
		/// Метод возвращает записанную в БД иерархию категорий спроектированного компонента.
		/// </summary>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <param name="nestedInstancesCount">Количество вложенных в изделие экземпляров.</param>
		/// <returns>Иерархия категорий компонента.</returns>
		private static CategoryHierarchy GetHierarchyForDesignedComponent(
			IProductDescriptionForCategorization categorizationData,
			int nestedInstancesCount)
		{
			var categoriesBuilder = ConstantList.CreateBuilder<CategoryName>(0);

			categoriesBuilder.Add(BuiltInCategories.Components);
			categoriesBuilder.Add(BuiltInCategories.Designed);

			// Only the first matching visibility category is added, because || stops at the first
			// true result: a product that is both a room and a system gets only the room category.
			// The result is discarded because the designed hierarchy ends here whether or not a
			// category was added.
			_ = TrySetCategoryForRoom(categorizationData, categoriesBuilder) ||
				TrySetCategoryForSystem(categorizationData, categoriesBuilder) ||
				TrySetCategoryForRepeater(categorizationData, nestedInstancesCount, categoriesBuilder) ||
				TrySetCategoryForConnectionPoint(categorizationData, categoriesBuilder);

			return new CategoryHierarchy(categoriesBuilder.MoveToConstant());
		}

		/// <summary>
		/// Метод возвращает записанную в БД иерархию категорий графического компонента.
		/// </summary>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <returns>Иерархия категорий компонента.</returns>
		private static CategoryHierarchy GetHierarchyForGraphicComponent(
			IProductDescriptionForCategorization categorizationData)
		{
			var categoriesBuilder = ConstantList.CreateBuilder<CategoryName>(0);

			categoriesBuilder.Add(BuiltInCategories.Components);
			categoriesBuilder.Add(BuiltInCategories.Graphics);

			// Static and parametric graphic categories are not exclusive: when both are present,
			// both are appended, static first.
			if (categorizationData.StaticGraphicBasePresence.Any())
			{
				categoriesBuilder.Add(BuiltInCategories.StaticGraphic);
			}

			if (categorizationData.ParametricGraphicPresence is not null)
			{
				categoriesBuilder.Add(BuiltInCategories.ParametricGraphic);
			}

			return new CategoryHierarchy(categoriesBuilder.MoveToConstant());
		}

		/// <summary>
		/// Метод добавляет категорию помещения в список категорий, если у изделия есть данное свойство.
		/// </summary>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <param name="categoriesBuilder">Список категорий.</param>
		/// <returns>Истина, если категория определена, иначе ложь.</returns>
		private static bool TrySetCategoryForRoom(
			IProductDescriptionForCategorization categorizationData,
			ConstantList<CategoryName>.Builder categoriesBuilder)
		{
			if (categorizationData.RoomPresence is null)
			{
				return false;
			}

			categoriesBuilder.Add(BuiltInCategories.Rooms);

			return true;
		}

		/// <summary>
		/// Метод добавляет категорию системы в список категорий, если у изделия есть данное свойство.
		/// </summary>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <param name="categoriesBuilder">Список категорий.</param>
		/// <returns>Истина, если категория определена, иначе ложь.</returns>
		private static bool TrySetCategoryForSystem(
			IProductDescriptionForCategorization categorizationData,
			ConstantList<CategoryName>.Builder categoriesBuilder)
		{
			if (categorizationData.SystemPresence is null)
			{
				return false;
			}

			categoriesBuilder.Add(BuiltInCategories.Systems);

			return true;
		}

		/// <summary>
		/// Метод добавляет категорию точки соединения в список категорий, если у изделия есть данное свойство.
		/// </summary>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <param name="categoriesBuilder">Список категорий.</param>
		/// <returns>Истина, если категория определена, иначе ложь.</returns>
		private static bool TrySetCategoryForConnectionPoint(
			IProductDescriptionForCategorization categorizationData,
			ConstantList<CategoryName>.Builder categoriesBuilder)
		{
			if (categorizationData.ConnectionPointPresence is null)
			{
				return false;
			}

			categoriesBuilder.Add(BuiltInCategories.ConnectionPoints);

			return true;
		}

		/// <summary>
		/// Метод добавляет категорию репитера в список категорий, если экземпляр данного изделия является репитером.
		/// </summary>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <param name="nestedInstancesCount">Количество вложенных в изделие экземпляров.</param>
		/// <param name="categoriesBuilder">Список категорий.</param>
		/// <returns>Истина, если категория определена, иначе ложь.</returns>
		private static bool TrySetCategoryForRepeater(
			IProductDescriptionForCategorization categorizationData,
			int nestedInstancesCount,
			ConstantList<CategoryName>.Builder categoriesBuilder)
		{
			if (!IsRepeater(categorizationData, nestedInstancesCount))
			{
				return false;
			}

			categoriesBuilder.Add(BuiltInCategories.Repeater);

			return true;
		}

		/// <summary>
		/// Метод добавляет категорию производителя в список категорий, если у изделия есть данное свойство.
		/// </summary>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <param name="categoriesBuilder">Список категорий.</param>
		/// <returns>Истина, если категория определена, иначе ложь.</returns>
		private static bool TrySetCategoryForManufacturer(
			IProductDescriptionForCategorization categorizationData,
			ConstantList<CategoryName>.Builder categoriesBuilder)
		{
			var manufacturerData = categorizationData.ProductManufacturer;

			// A null record and an empty manufacturer name are treated the same, so no empty
			// category name is ever added.
			if (manufacturerData is null || manufacturerData.Manufacturer.IsEmpty())
			{
				return false;
			}

			categoriesBuilder.Add(new CategoryName(manufacturerData.Manufacturer));

			return true;
		}

		/// <summary>
		/// Метод добавляет категорию раздела спецификации в список категорий, если у изделия есть данное свойство.
		/// </summary>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <param name="categoriesBuilder">Список категорий.</param>
		/// <returns>Истина, если категория определена, иначе ложь.</returns>
		private static bool TrySetCategoryForSpecification(
			IProductDescriptionForCategorization categorizationData,
			ConstantList<CategoryName>.Builder categoriesBuilder)
		{
			var specificationData = categorizationData.SpecificationCatalog;

			// The chapter value is checked for emptiness, not only the record for null, which
			// avoids an empty category level.
			if (specificationData is null || specificationData.SpecificationChapter.Value.IsEmpty())
			{
				return false;
			}

			categoriesBuilder.Add(new CategoryName(specificationData.SpecificationChapter.Value));

			return true;
		}

		/// <summary>
		/// Метод добавляет категорию серии изделия в список категорий, если у изделия есть данное свойство.
		/// </summary>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <param name="categoriesBuilder">Список категорий.</param>
		/// <returns>Истина, если категория определена, иначе ложь.</returns>
		private static bool TrySetCategoryForSeries(
			IProductDescriptionForCategorization categorizationData,
			ConstantList<CategoryName>.Builder categoriesBuilder)
		{
			var productInformationData = categorizationData.ProductInformation;

			// An empty series is skipped in the same way as a missing product information record.
			if (productInformationData is null || productInformationData.Series.IsEmpty())
			{
				return false;
			}

			categoriesBuilder.Add(new CategoryName(productInformationData.Series));

			return true;
		}

		/// <summary>
		/// Метод возвращает истину, если изделие является репитером.
		/// </summary>
		/// <param name="categorizationData">Данные категоризации изделия.</param>
		/// <param name="nestedInstancesCount">Количество вложенных в изделие экземпляров.</param>
		/// <returns>Истина, если изделие является репитером.</returns>
		private static bool IsRepeater(IProductDescriptionForCategorization categorizationData, int nestedInstancesCount)
		{
			// A repeater must have a prototype, an axis, a space graphic model and
			// repeat-along-axis parameters, and must contain exactly one nested instance; with
			// zero or two or more nested instances it is not treated as a repeater even when all
			// four presences are set.
			return categorizationData.PrototypePresence is not null &&
				categorizationData.AxisPresence is not null &&
				categorizationData.SpaceGraphicModelPresence is not null &&
				categorizationData.RepeatAlongAxisParametersPresence is not null &&
				nestedInstancesCount == 1;
		}

		/// <summary>
		/// Shared immutable hierarchies are static because they do not depend on the project and
		/// can be reused across instances and threads.
		/// </summary>
		private static readonly CategoryHierarchy DefaultHierarchy =
			new(ConstantList.Create(BuiltInCategories.Components));

		private static readonly CategoryHierarchy ConstructionsHierarchy =
			new(ConstantList.Create(BuiltInCategories.Constructions));

		/// <summary>
		/// Each construction family type maps to a two-level hierarchy: Constructions followed by
		/// the kind subcategory.
		/// </summary>
		private static readonly ConstantDictionary<Type, CategoryHierarchy> ConstructionHierarchiesByFamilyType =
			ConstantDictionary.Create(
				(typeof(INewBuilding),
					CreateConstructionHierarchy(BuiltInCategories.BuildingConstructions)),
				(typeof(INewLevel),
					CreateConstructionHierarchy(BuiltInCategories.LevelConstructions)),
				(typeof(ICustomConstruction),
					CreateConstructionHierarchy(BuiltInCategories.CustomConstructions)));

		private static readonly CategoryHierarchy DocumentationSetHierarchy =
			new(ConstantList.Create(BuiltInCategories.DocumentationSets));

		/// <summary>
		/// This list holds base types; the per-instance dictionary expands each one into concrete
		/// family types through the facade schema.
		/// </summary>
		private static readonly ConstantList<(Type Type, CategoryName Category)>
			TemplateProductsSubCategoriesByBaseType = ConstantList.Create(
				(typeof(IDwgViewTemplate), BuiltInCategories.DwgViewTemplates),
				(typeof(ITableViewProfile), BuiltInCategories.TableViewsProfiles),
				(typeof(IDocumentationRegisterTemplate), BuiltInCategories.DocumentationRegisterTemplates),
				(typeof(IStampTemplate), BuiltInCategories.StampTemplates),
				(typeof(ILeaderTemplate), BuiltInCategories.LeaderTemplates),
				(typeof(IJointElementsSelectionProfile), BuiltInCategories.JointElementsSelectionProfiles),
				(typeof(IIfcMappingProfileFacade), BuiltInCategories.IfcMappingProfiles));

		private readonly IConcurrentLocalizeConverter<Discipline> _disciplineConverter;
		private readonly IConcurrentLocalizeConverter<Classification> _classificationConverter;

		private readonly ConstantDictionary<Type, CategoryName> _templateProductsSubCategories;
	}
}
