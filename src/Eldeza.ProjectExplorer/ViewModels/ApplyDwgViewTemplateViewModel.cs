using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProductCategorization.Ui;
using Eldeza.ProjectExplorer.Resources;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Модель представления окна <see cref="ApplyDwgViewTemplateViewModel"/>.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ApplyDwgViewTemplateViewModel : IApplyDwgViewTemplateViewModel
{
	/// <summary>
	/// Возвращает или задает выбранный шаблон вида чертежа.
	/// </summary>
	public CategorizedProductWithViews? SelectedTemplate { get; set; }

	/// <summary>
	/// Возвращает список шаблонов вида чертежа.
	/// </summary>
	public IReadOnlyList<CategorizedProductWithViews> Templates { get; }

	/// <summary>
	/// Инициализирует новый экземпляр класса.
	/// </summary>
	/// <param name="clientRepository">Серверный репозиторий данных для получения метаданных семейств.</param>
	/// <exception cref="ArgumentNullException">
	/// Параметр <paramref name="clientRepository"/> содержит пустую ссылку.
	/// </exception>
	public ApplyDwgViewTemplateViewModel(IConcurrentClientRepository clientRepository)
	{
		Guard.ThrowIf.Argument.IsNull(clientRepository);

		var projectTemplatesBuilder = new CategorizedProductsWithViewsBuilder();

		// Only project templates whose space view data has ShowProjection set are kept.
		projectTemplatesBuilder.WithProjectProducts(clientRepository.GetProductsWithDwgViewTemplateOptionData())
			.WithViewFilter(v => v is ISpaceDwgViewData { ShowProjection: true })
			.WithCategoryName(Strings.ProjectTemplates);

		// Standard program templates are filtered the same way, by ShowProjection, and placed in
		// their own category.
		projectTemplatesBuilder.WithProgramProducts<IDwgViewTemplate>(clientRepository)
			.WithViewFilter(v => v.ShowProjection)
			.WithCategoryName(Strings.StandardTemplates);

		// Build combines both categories, project first and standard second, into the read-only
		// template list.
		Templates = projectTemplatesBuilder.Build();
	}
}
