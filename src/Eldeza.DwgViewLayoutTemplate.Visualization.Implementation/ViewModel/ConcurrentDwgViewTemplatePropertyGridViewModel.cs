using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.DwgViewLayoutTemplate.Visualization.ViewModel;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.ViewModel;

/// <summary>
/// Представляет многопоточную модель представления контрола редактирующего
/// шаблон вида чертежа.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDwgViewTemplatePropertyGridViewModel
  : ConcurrentPropertyGridViewModel,
    IConcurrentDwgViewTemplatePropertyGridViewModel
{
  /// <summary>
  /// Инициализирует новый экземпляр класса
  /// <see cref="ConcurrentDwgViewTemplatePropertyGridViewModel"/>.
  /// </summary>
  /// <param name="modalWindowService">Используется для создания окна.</param>
  /// <param name="editorResolvers">Перечень резольверов редакторов свойств.</param>
  public
    ConcurrentDwgViewTemplatePropertyGridViewModel(
      IReadOnlyList<IEditorResolver> editorResolvers,
      IModalWindowService modalWindowService)
    : base(editorResolvers, modalWindowService)
  {
    // Both arguments have already been passed to the base constructor by the time these checks
    // run, so a null fails here only if the base constructor itself accepted it.
    Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
    Guard.ThrowIf
      .Argument
      .IsNull(editorResolvers, nameof(editorResolvers));
  }
}
