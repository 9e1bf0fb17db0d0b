using System.Collections.Generic;
using System.Windows;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ImportToProject.Visualization.Resources;
using Prisarix.Common.Guard;
using Import = Eldeza.Import.Commands.IfcModelConstructions.IfcModelImportedConstructionTree;
namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;
 
/// <summary>Результат выбора расположения строений в считанной IFC модели.
/// View-model block of the result step: one-line summary of the resolved
/// placement, the rows of the file's buildings with their elevations, the spatial
/// plan when it can be collected and the notes about the resolved outcome.</summary>
internal sealed class IfcModelConstructionResultViewModel
{
  /// <summary>Последний переданный/применённый размер области плана.</summary>
  private IfcModelConstructionPlanAvailableSize   _availablePlanSize;

  /// <summary>Построить итог по смоделированному результату выбора.</summary>
  /// <param name="model">Смоделированный выбор; результат (выбранный вариант) уже
  /// посчитан моделью.</param>
  /// <param name="availablePlanSize">Размер области плана, в котором прокладывается
  /// проекция.</param>
  internal IfcModelConstructionResultViewModel(IfcModelConstructionChoiceModel model, IfcModelConstructionPlanAvailableSize availablePlanSize)
  {
    Guard.ThrowIf.Argument.IsNull(model, nameof(model));
    // Stored before the plan is built so that later FitPlanInto calls compare against the size the
    // plan was first projected into.
    _availablePlanSize  = availablePlanSize;
    IfcModelConstructionChoiceOption chosenOption   = model.ChosenOption;
    ChosenText                                      = DescribeOption(chosenOption);
    Notes                                           = DescribeNotes(model);
    Rows                                            = IfcModelConstructionRowsBuilder.Build(model);
    HasElevations                                   = HasAnyElevation(Rows);
    // The construction column is shown only for a place option; creation from the file and import
    // without constructions hide it.
    ShowsConstructionColumn                         = chosenOption.TryGetPlace(out _);
    // The plan is optional. When the buildings cannot be collected, Plan stays null and every
    // zoom, pan and fit call below becomes a no-op.
    if (IfcModelConstructionPlanBuildings.TryCollect(model, out List<IfcModelConstructionPlanBuilding>? planBuildings))
    {
      Plan = new IfcModelConstructionPlanViewModel(planBuildings, availablePlanSize);
    }
  }

  /// <summary>Текст сводки по выбранному решению.</summary>
  public string                                                 ChosenText  { get; }

  /// <summary>Подробности по результату выбора; пустой список — заметок нет.</summary>
  public IReadOnlyList<string>                                  Notes       { get; }

  /// <summary>Строки иерархии строений файла и привязанных частей проекта.</summary>
  public IReadOnlyList<IfcModelConstructionRowViewModel>        Rows        { get; }

  /// <summary>Есть ли хотя бы у одной строки высота привязки.</summary>
  public bool                                                   HasElevations { get; }

  /// <summary>Показывать ли колонку построек проекта: только когда выбрано
  /// размещение модели.</summary>
  public bool                                                   ShowsConstructionColumn { get; }

  /// <summary>Спатиальный план модели; <see langword="null"/>, когда строения плана
  /// собрать не удалось.
  /// <para>Spatial plan of the model; <see langword="null"/> when the plan buildings
  /// could not be collected.</para></summary>
  public IfcModelConstructionPlanViewModel?                     Plan        { get; }

  /// <summary>Есть ли спатиальный план модели.</summary>
  public bool                                                   HasPlan     => Plan is not null;

  /// <summary>Подсветить строки и строения плана, относящиеся к строению файла.</summary>
  /// <param name="fileBuildingNumber">Номер строения файла.</param>
  internal void HighlightFileBuilding(IfcModelImportedConstructionTree.NodeNumber fileBuildingNumber)
  {
    // A concrete number marks only the rows and plan buildings whose file building number equals
    // it.
    Highlight(fileBuildingNumber);
  }

  /// <summary>Обнулить подсветку строк и строений плана.</summary>
  internal void ClearHighlight()
  {
    // Passing null clears every row and plan building, because the comparison is guarded by the
    // null check.
    Highlight(null);
  }

  /// <summary>Приблизить или отдалить план относительно точки области плана (в логических
  /// пикселях) на величину «дельты» колёсика мыши.
  /// <para>Zooms the plan in or out around the point of the plan area (in
  /// device-independent pixels) by the mouse wheel delta.</para></summary>
  /// <param name="fieldPoint">Точка области плана, к которой подтягивается кадр.</param>
  /// <param name="wheelDelta">«Дельта» колёсика мыши; ноль — без изменений.</param>
  internal void ZoomPlan(Point fieldPoint, int wheelDelta)
  {
    // A zero delta returns early, so the zoom state and the projection stay as they are.
    if (Plan is null || wheelDelta == 0)
    {
      return;
    }
    // The zoom state is kept here so that a later resize or reset can reproject with the same
    // frame.
    _planZoom = Plan.ZoomAt(fieldPoint, wheelDelta);
    Plan.Reproject(_availablePlanSize, _planZoom);
  }

  /// <summary>Сдвинуть кадр спатиального плана на заданный вектор (логические пиксели).
  /// <para>Shifts the frame of the spatial plan by the given vector
  /// (device-independent pixels).</para></summary>
  /// <param name="shift">Сдвиг кадра; нулевой — без изменений.</param>
  internal void PanPlan(Vector shift)
  {
    // A zero vector is the default of Vector, so an empty drag skips reprojection.
    if (Plan is null || shift == default)
    {
      return;
    }
    // Panning also returns a zoom state, so after a pan _planZoom is non-null even if the user
    // never zoomed.
    _planZoom = Plan.PanBy(shift);
    Plan.Reproject(_availablePlanSize, _planZoom);
  }

  /// <summary>Сбросить приближение плана, вернув кадр на весь план.
  /// <para>Resets the zoom of the plan, returning the frame to the entire plan.</para></summary>
  internal void ShowWholePlan()
  {
    // When no zoom is active, the whole plan is already shown, so the method returns without
    // reprojecting.
    if (Plan is null || _planZoom is null)
    {
      return;
    }
    // Null means the whole plan, so reprojecting with null returns the frame to the full extent.
    _planZoom = null;
    Plan.Reproject(_availablePlanSize, _planZoom);
  }

  /// <summary>Подогнать план под отведённую ему область; приближение пользователя
  /// сохраняется. Тот же размер, что и прежний, игнорируется.
  /// <para>Fits the plan to the given area keeping the user's zoom; a size equal
  /// to the previous one is ignored.</para></summary>
  /// <param name="availableSize">Логические пиксели, выделенные области плана.</param>
  internal void FitPlanInto(IfcModelConstructionPlanAvailableSize availableSize)
  {
    // An equal size returns early. Layout can report the same size repeatedly, and this avoids
    // redundant reprojection.
    if (availableSize == _availablePlanSize)
    {
      return;
    }
    _availablePlanSize = availableSize;
    // The current zoom is passed on, so resizing keeps the user's frame instead of resetting it.
    Plan?.Reproject(_availablePlanSize, _planZoom);
  }

  /// <summary>Подпись для сводки по выбранному варианту разместить модель.</summary>
  private static string DescribeOption(IfcModelConstructionChoiceOption option)
  {
    if (option.TryGetPlace(out IfcModelConstructionChoicePlace? place))
    {
      return place.Title;
    }
    if (option.TryGetCreationRoot(out _))
    {
      return Strings.IfcModelConstructionCreateFromFile;
    }
    // By this point the option is neither a place nor a creation root, so it must be the
    // without-constructions variant. Anything else throws.
    Guard.ThrowIf.Invariant.Failed(option.IsWithoutConstructions, "The option must be a place, the creation from the file or the import without constructions");
    return Strings.IfcModelConstructionChoiceWithoutConstructions;
  }

  /// <summary>Заметки по результату выбора: где модель встанет при импорте или что
  /// изменится в проекте.</summary>
  private static IReadOnlyList<string> DescribeNotes(IfcModelConstructionChoiceModel model)
  {
    IfcModelConstructionChoiceOption chosenOption   = model.ChosenOption;
    bool                             isImport       = model.Mode == IfcModelConstructionChoiceMode.Import;
    // For creation from the file, the note depends only on the mode: one text for import and
    // another for update.
    if (chosenOption.TryGetCreationRoot(out _))
    {
      return [isImport ? Strings.IfcModelConstructionCreatedOnImportNote : Strings.IfcModelConstructionCreatedOnUpdateNote];
    }
    if (!chosenOption.TryGetPlace(out IfcModelConstructionChoicePlace? place))
    {
      Guard.ThrowIf.Invariant.Failed(chosenOption.IsWithoutConstructions, "The option must be a place, the creation from the file or the import without constructions");
      // Without constructions, a note appears only when the project already has a root that will
      // be dropped. Otherwise the list is empty.
      return model.ExistingRoot is not null
        ? [Strings.IfcModelConstructionRemovedNote]
        : [];
    }
    // A missing alignment takes priority over the insertion check, so a place yields at most one
    // note.
    if (place.Candidate.Alignment is null)
    {
      return [Strings.IfcModelConstructionNotAlignedNote];
    }
    // The missing-target note applies only in import mode. In update mode, a null target produces
    // no note.
    if (isImport && place.InsertionTarget is null)
    {
      return [Strings.IfcModelConstructionNotInsertedNote];
    }
    return [];
  }

  /// <summary>Подсветить (или снять с подсветки) строки и строения плана, которым
  /// отвечает строение файла.</summary>
  /// <param name="fileBuildingNumber">Номер строения файла; <see langword="null" /> —
  /// без выделения.</param>
  private void Highlight(IfcModelImportedConstructionTree.NodeNumber? fileBuildingNumber)
  {
    if (Plan is null)
    {
      return;
    }
    foreach (IfcModelConstructionRowViewModel row in Rows)
    {
      // The null check keeps a null argument from matching rows whose own number is null.
      row.IsHighlighted = fileBuildingNumber is not null && row.FileBuildingNumber == fileBuildingNumber;
    }
    foreach (IfcModelConstructionPlanBuildingViewModel planBuilding in Plan.Buildings)
    {
      planBuilding.IsHighlighted = fileBuildingNumber is not null && planBuilding.FileBuildingNumber == fileBuildingNumber;
    }
  }

  /// <summary>Есть ли у какой-нибудь строки высота привязки.</summary>
  private static bool HasAnyElevation(IReadOnlyList<IfcModelConstructionRowViewModel> rows)
  {
    foreach (IfcModelConstructionRowViewModel row in rows)
    {
      // An empty elevation text means the row has no elevation. A single non-empty row is enough
      // to show the column.
      if (row.ElevationText.Length > 0)
      {
        return true;
      }
    }
    return false;
  }

  /// <summary>Состояние приближения; <see langword="null"/> — показан весь план.</summary>
  private IfcModelConstructionPlanViewModel.PlanZoom?           _planZoom;
}
