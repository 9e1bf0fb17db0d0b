using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider.Resources;

namespace Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
// Не менять нумерацию, ХАРДКОД в БД
[LocalizeEnum(typeof(Strings), nameof(Strings.TransactionDescription))]
public enum TransactionDescription
{
    /// <summary> Транзакция </summary>
    [LocalizeEnumMember(nameof(Strings.Transaction))]
    Default = 100,

    /// <summary> Добавление изделия в базу </summary>
    [LocalizeEnumMember(nameof(Strings.AddingProduct))]
    AddingProduct = 101,

    /// <summary> Добавление вида </summary>
    [LocalizeEnumMember(nameof(Strings.AddingView))]
    AddingView = 103,

    /// <summary> Удаление вида </summary>
    [LocalizeEnumMember(nameof(Strings.RemovingView))]
    RemovingView = 104,

    /// <summary> Добавление отдельных ссылок на блоки САПРа к спецификации </summary>
    [LocalizeEnumMember(nameof(Strings.AddingSpecification))]
    AddingSpecification = 105,

    /// <summary> Добавление нового экземпляра изделия в базу </summary>
    [LocalizeEnumMember(nameof(Strings.AddingNewProductInstance))]
    AddingNewProductInstance = 106,

    /// <summary> Добавление графического обьекта </summary>
    [LocalizeEnumMember(nameof(Strings.AddingGraphicObject))]
    AddingGraphicObject = 107,

    /// <summary> Клонирование обьекта </summary>
    [LocalizeEnumMember(nameof(Strings.ObjectCloning))]
    ObjectCloning = 108,

    /// <summary> Удаление обьекта </summary>
    [LocalizeEnumMember(nameof(Strings.ObjectErasing))]
    ObjectErasing = 109,

    /// <summary> Перемещение обьекта </summary>
    [LocalizeEnumMember(nameof(Strings.ObjectMoving))]
    ObjectMoving = 110,

    /// <summary> Repeating of objects along a trace axis (Eldeza.Editor.Basic.Reactors's repeat along axis handler) </summary>
    [LocalizeEnumMember(nameof(Strings.RepeatGeometryAlongTrace))]
    RepeatGeometryAlongTrace = 111,

    /// <summary> Увеличение количества сфер </summary>
    [LocalizeEnumMember(nameof(Strings.SpheresIncreasing))]
    SpheresIncreasing = 112,
    /// <summary> Уменьшение количества сфер </summary>
    [LocalizeEnumMember(nameof(Strings.SpheresRemoving))]
    SpheresRemoving = 113,

    /// <summary> Сливание транзакции </summary>
    [LocalizeEnumMember(nameof(Strings.TransactionsMerging))]
    TransactionsMerging = 114,

    /// <summary> Блокировка выбранных объектов </summary>
    [LocalizeEnumMember(nameof(Strings.Checkout))]
    Checkout = 115,

    /// <summary> Разблокировка и запись изменений в БД </summary>
    [LocalizeEnumMember(nameof(Strings.Commit))]
    Commit = 116,

    /// <summary> Захват обьекта </summary>
    [LocalizeEnumMember(nameof(Strings.ObjectGripping))]
    ObjectGripping = 117,

    /// <summary> Изменение прилегающего пространства </summary>
    [LocalizeEnumMember(nameof(Strings.ObjectSpaceAdjusting))]
    ObjectSpaceAdjusting = 118,

    /// <summary> Изменение свойств экземпляра изделия </summary>
    [LocalizeEnumMember(nameof(Strings.ChangeInstanceProperty))]
    ChangeInstanceProperty = 119,

    /// <summary> Добавление параметрического изделия </summary>
    [LocalizeEnumMember(nameof(Strings.AddingFamily))]
    AddingFamily = 120,

    /// <summary> Удаление параметрического изделия </summary>
    [LocalizeEnumMember(nameof(Strings.RemovingFamily))]
    RemovingFamily = 121,

    /// <summary> Редактирование трубы </summary>
    [LocalizeEnumMember(nameof(Strings.EditingPipe))]
    EditingPipe = 122,

    /// <summary> Запуск трассировки трубы </summary>
    [LocalizeEnumMember(nameof(Strings.RoutingPipe))]
    RoutingPipe = 123,

    /// <summary> Добавление изменения в вид </summary>
    [LocalizeEnumMember(nameof(Strings.SetTransparentInstanceToView))]
    SetTransparentInstanceToView = 124,

    /// <summary> Добавление точки присоединения </summary>
    [LocalizeEnumMember(nameof(Strings.AddingConnectionPoint))]
    AddingConnectionPoint = 125,

    /// <summary> Созание пользовательской опции </summary>
    [LocalizeEnumMember(nameof(Strings.CreatingCustomOption))]
    CreatingCustomOption = 126,

    /// <summary> Удаление отдельных ссылок на блоки САПРа из спецификации </summary>
    [LocalizeEnumMember(nameof(Strings.RemovingSpecification))]
    RemovingSpecification = 127,

    /// <summary> Добавление модели из формата IFC </summary>
    [LocalizeEnumMember(nameof(Strings.AddingModelFromIFC))]
    AddingModelFromIFC = 128,

    /// <summary> Установка ссылки на путь трассировки </summary>
    [LocalizeEnumMember(nameof(Strings.SettingPipeSegmentReference))]
    SettingPipeSegmentReference = 129,

    /// <summary> Отображение элементов всех этажей, применение общего способа отображения </summary>
    [LocalizeEnumMember(nameof(Strings.ShowingAllLevels))]
    ShowingAllLevels = 130,

    /// <summary> Отображение элементов одного этажа, применение специального способа отображения </summary>
    [LocalizeEnumMember(nameof(Strings.IsolatingLevel))]
    IsolatingLevel = 131,

    /// <summary> Добавление нового этажа </summary>
    [LocalizeEnumMember(nameof(Strings.AddingLevel))]
    AddingLevel = 132,

    /// <summary> Изменение порядка отображения параметров изделия </summary>
    [LocalizeEnumMember(nameof(Strings.SetProductPropertiesOrder))]
    SetProductPropertiesOrder = 133,

    /// <summary>Импорт компонентов в формате ДЕКОД </summary>
    [LocalizeEnumMember(nameof(Strings.ComponentImport))]
    ComponentImport = 134,

    /// <summary>Переименование ветви на диаграмме зависимостей</summary>
    [LocalizeEnumMember(nameof(Strings.RenamingBranch))]
    RenamingBranch = 135,

    /// <summary>Обновление свойства в пользовательской опции </summary>
    [LocalizeEnumMember(nameof(Strings.UpdatingPropertyInCustomOption))]
    UpdatingPropertyInCustomOption = 136,

    /// <summary>Удаление свойства из пользовательской опции </summary>
    [LocalizeEnumMember(nameof(Strings.RemovingPropertyFromCustomOption))]
    RemovingPropertyFromCustomOption = 137,

    /// <summary>Обновление пользовательской опции </summary>
    [LocalizeEnumMember(nameof(Strings.UpdatingCustomOption))]
    UpdatingCustomOption = 138,

    /// <summary>Добавление свойства в пользовательскую опцию </summary>
    [LocalizeEnumMember(nameof(Strings.AddingPropertyToCustomOption))]
    AddingPropertyToCustomOption = 139,

    /// <summary> Изменение точки присоединения </summary>
    [LocalizeEnumMember(nameof(Strings.ChangingConnectionPoint))]
    ChangingConnectionPoint = 140,

    /// <summary> Редактирование графического изображения </summary>
    [LocalizeEnumMember(nameof(Strings.EditingGraphicObject))]
    EditingGraphicObject = 141,

    /// <summary>
    /// Import of custom options. The localized name comes from CustomOptionImport, while the member
    /// is CustomOptionsImport.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.CustomOptionImport))]
    CustomOptionsImport = 142,

    /// <summary>Изменение порядка отображения элемента в спецификации </summary>
    [LocalizeEnumMember(nameof(Strings.SetSpecificationOrder))]
    SetSpecificationOrder = 143,

    /// <summary>Добавление нового помещения </summary>
    [LocalizeEnumMember(nameof(Strings.AddingNewRoom))]
    AddingNewRoom = 144,

    /// <summary>Назначение системы</summary>
    [LocalizeEnumMember(nameof(Strings.SetSystem))]
    SetSystem = 145,

    /// <summary>Добавление нового здания</summary>
    [LocalizeEnumMember(nameof(Strings.AddingNewBuilding))]
    AddingNewBuilding = 146,

    /// <summary>Добавление новой вершины и ребра к помещению</summary>
    [LocalizeEnumMember(nameof(Strings.AddingNewPointToRoom))]
    AddingNewPointToRoom = 147,

    /// <summary>Удаление точки и границы из помещения</summary>
    [LocalizeEnumMember(nameof(Strings.RemovingPointFromRoom))]
    RemovingPointFromRoom = 148,

    /// <summary>Добавление нового изделия из шаблона</summary>
    [LocalizeEnumMember(nameof(Strings.AddingNewProductFromTemplate))]
    AddingNewProductFromTemplate = 149,

    /// <summary>Добавление копии изделия</summary>
    [LocalizeEnumMember(nameof(Strings.AddingProductCopy))]
    AddingProductCopy = 150,

    /// <summary>Добавление копии вида</summary>
    [LocalizeEnumMember(nameof(Strings.AddingViewCopy))]
    AddingViewCopy = 151,

    /// <summary>Заливка площади сечения</summary>
    [LocalizeEnumMember(nameof(Strings.FillCrossSectionArea))]
    FillCrossSectionArea = 152,

    /// <summary>Добавление параметрического графического объекта</summary>
    [LocalizeEnumMember(nameof(Strings.AddParametricGraphic))]
    AddParametricGraphic = 153,

    /// <summary>Импортирование точек присоединения из параметрического графического объекта</summary>
    [LocalizeEnumMember(nameof(Strings.ImportConnectionPointsFromParametricGraphic))]
    ImportConnectionPointsFromParametricGraphic = 154,

    /// <summary>Замещение параметрического графического объекта</summary>
    [LocalizeEnumMember(nameof(Strings.ReplaceParametricGraphic))]
    ReplaceParametricGraphic = 155,

    /// <summary>
    /// Conversion of connection points. The values are stored in the database, so a new member
    /// takes the next free number.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.ConvertConnectionPoints))] 
    ConvertConnectionPoints = 156,

    /// <summary>
    /// Conversion of graphic objects.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.ConvertGraphics))]
    ConvertGraphics = 157,

    /// <summary>
    /// Reversal of the normal of a connection point.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.ReversingConnectionPointNormal))]
    ReversingConnectionPointNormal = 158,

    /// <summary>Конвертация входа вентиляционной системы</summary>
    [LocalizeEnumMember(nameof(Strings.ConvertVentilationSystemEnter))]
    ConvertVentilationSystemEnter = 159,

    /// <summary>Корректировка линейного объема</summary>
    [LocalizeEnumMember(nameof(Strings.UpdatingLinearVolume))]
    UpdatingLinearVolume = 160,

    /// <summary>Деактивация изделий</summary>
    [LocalizeEnumMember(nameof(Strings.ProductDeprecating))]
    ProductDeprecating = 161,

    /// <summary>Восстановления изделий</summary>
    [LocalizeEnumMember(nameof(Strings.ProductsRestoring))]
    ProductsRestoring = 162,

    /// <summary>Удаление элементов</summary>
    [LocalizeEnumMember(nameof(Strings.Strip))]
    Strip = 163,

    /// <summary>
    /// Update of a table view profile.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.UpdatingTableViewProfile))] 
    UpdatingTableViewProfile = 164,

    /// <summary>
    /// Addition of a table view.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.AddingTableView))] 
    AddingTableView = 165,

    /// <summary>
    /// Removal of a table view.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.RemovingTableView))] 
    RemovingTableView = 166,

    /// <summary>
    /// Building of a projection.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.BuildingOfProjection))]
    BuildingOfProjection = 167,

    /// <summary>Экспорт компонентов в формате ДЕКОД</summary>
    [LocalizeEnumMember(nameof(Strings.ComponentExport))]
    ComponentExport = 168,

    /// <summary>Обновление шаблона DWG вида</summary>
    [LocalizeEnumMember(nameof(Strings.UpdatingDwgViewTemplate))]
    UpdatingDwgViewTemplate = 169,

    /// <summary>Добавление макета</summary>
    [LocalizeEnumMember(nameof(Strings.AddingGraphicalLayout))]
    AddingGraphicalLayout = 170,

    /// <summary>Применение шаблона DWG вида</summary>
    [LocalizeEnumMember(nameof(Strings.ApplyDwgViewTemplate))]
    ApplyDwgViewTemplate = 171,

    /// <summary>Назначения графических символов с помощью применения шаблонов</summary>
    [LocalizeEnumMember(nameof(Strings.AssignGraphicSymbolsByTemplate))]
    AssignGraphicSymbolByTemplate = 172,

    /// <summary>Назначения выносочных линий с помощью применения шаблонов</summary>
    [LocalizeEnumMember(nameof(Strings.AssignLeadersByTemplate))]
    AssignLeaderByTemplate = 173,

    /// <summary>Преобразования шаблонов выносочных линий</summary>
    [LocalizeEnumMember(nameof(Strings.ConvertLeaderTemplates))]
    ConvertLeaderTemplates = 174,

    /// <summary>Импорт объектов из внешнего хранилища</summary>
    [LocalizeEnumMember(nameof(Strings.ImportObjectsFromExternalRepository))]
    ImportObjectsFromExternalRepository = 175,

    /// <summary>Отмена назначения графических символов с помощью применения шаблонов</summary>
    [LocalizeEnumMember(nameof(Strings.DoNotAssignGraphicSymbolsByTemplate))]
    DoNotAssignGraphicSymbolByTemplate = 176,

    /// <summary>Отмена назначения выносочных линий с помощью применения шаблонов</summary>
    [LocalizeEnumMember(nameof(Strings.DoNotAssignLeadersByTemplate))]
    DoNotAssignLeaderByTemplate = 177,

    /// <summary>Установка слоя экземпляров</summary>
    [LocalizeEnumMember(nameof(Strings.SetInstancesLayer))]
    SetInstancesLayer = 178,

    /// <summary>Сброс слоя экземпляров</summary>
    [LocalizeEnumMember(nameof(Strings.ResetInstancesLayer))]
    ResetInstancesLayer = 179,

    /// <summary>Обновление модели из IFC</summary>
    [LocalizeEnumMember(nameof(Strings.UpdatingModelFromIFC))] 
    UpdatingModelFromIFC = 180,

    /// <summary>Назначения выносочных линий и графических символов с помощью применения шаблонов</summary>
    [LocalizeEnumMember(nameof(Strings.AssignLeadersAndGraphicSymbolsByTemplate))]
    AssignLeadersAndGraphicSymbolByTemplate = 181,

    /// <summary>Отмена назначения выносочных линий и графических символов с помощью применения шаблонов</summary>
    [LocalizeEnumMember(nameof(Strings.DoNotAssignLeadersAndGraphicSymbolsByTemplate))]
    DoNotAssignLeadersAndGraphicSymbolByTemplate = 182,

    /// <summary>Добавление клипа для вида</summary>
    [LocalizeEnumMember(nameof(Strings.AddingViewClipReference))]
    AddingViewClipReference = 183,

    /// <summary>Фиксация мержа</summary>
    [LocalizeEnumMember(nameof(Strings.CommitAmendment))]
    CommitAmendment = 184,

    /// <summary>Решение конфликтов мержа</summary>
    [LocalizeEnumMember(nameof(Strings.MergeConflictsResolving))]
    MergeConflictsResolving = 185,

    /// <summary>Обновление профиля фильтрации объединённых элементов</summary>
    [LocalizeEnumMember(nameof(Strings.UpdatingJointElementsSelectionProfile))]
    UpdatingJointElementsSelectionProfile = 186,

    /// <summary>
    /// Update of an IFC mapping profile.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.UpdatingIfcMappingProfile))]
    UpdatingIfcMappingProfile = 187,

    /// <summary>
    /// Addition of a table reference.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.AddingTableReference))]
    AddingTableReference = 188,

    /// <summary>
    /// Rotation of a connection point around its normal.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.RotatingConnectionPointAroundNormal))]
    RotatingConnectionPointAroundNormal = 189,

    /// <summary>
    /// Addition of a point to a view clip reference.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.AddingPointToViewClipReference))]
    AddingPointToViewClipReference = 190,

    /// <summary>
    /// Removal of a point from a view clip reference.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.RemovingPointFromViewClipReference))]
    RemovingPointFromViewClipReference = 191,

    /// <summary>
    /// Addition of a documentation sheet.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.AddingDocumentationSheet))]
    AddingDocumentationSheet = 192,

    /// <summary>
    /// Addition of a documentation set.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.AddingDocumentationSet))]
    AddingDocumentationSet = 193,

    /// <summary>
    /// Addition of a documentation project.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.AddingDocumentationProject))]
    AddingDocumentationProject = 194,

    /// <summary>
    /// Addition of a reference document.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.AddingReferenceDocument))]
    AddingReferenceDocument = 195,

    /// <summary>
    /// Addition of a copy of a reference document.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.AddingReferenceDocumentCopy))]
    AddingReferenceDocumentCopy = 196,

    /// <summary>
    /// Removal of a reference document.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.RemovingReferenceDocument))]
    RemovingReferenceDocument = 197,

    /// <summary>
    /// Setting of a table template.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.SettingTableTemplate))]
    SettingTableTemplate = 198,

    /// <summary>
    /// Moving of a view within a documentation set.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.MovingDocumentationSetView))]
    MovingDocumentationSetView = 199,

    /// <summary>
    /// Creation of a construction product.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.CreateConstruction))]
    CreateConstruction = 200,

    /// <summary>
    /// Insertion of a root construction into a product.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.InsertRootConstruction))]
    InsertRootConstruction = 201,

    /// <summary>
    /// Insertion of a construction into another construction.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.InsertConstructionAsStructureChild))]
    InsertConstructionAsStructureChild = 202,

    /// <summary>
    /// Creation of a product's content from an IFC model (Eldeza.Import.CommandHandlers's import handler).
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.CreateProductForIfcModelCommandHandler))]
    CreateProductForIfcModelCommandHandler = 203,

    /// <summary>
    /// Binding of objects to a construction.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.BindObjectsToConstruction))]
    BindObjectsToConstruction = 204,

    /// <summary>
    /// Change of the objects bound to a construction.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.ChangeConstructionBindings))]
    ChangeConstructionBindings = 205,

    /// <summary>
    /// Unbinding of objects from their construction.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.UnbindObjectFromConstruction))]
    UnbindObjectFromConstruction = 206,

    /// <summary>
    /// An IFC mapping profile written from its edited data (Eldeza.IfcMapping.CommandHandlers's update handler).
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.UpdateIfcMappingProfile))]
    UpdateIfcMappingProfile = 207,

    /// <summary>
    /// Mapping of an object to a host construction (Eldeza.Constructions.CommandHandlers's map handler).
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.MapToHostConstruction))]
    MapToHostConstruction = 208,

    /// <summary>
    /// Fixing of the objects' mappings to host constructions (Eldeza.Constructions.CommandHandlers's fix handler).
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.FixConstructionMappings))]
    FixConstructionMappings = 209,

    /// <summary>
    /// Update of the products of an imported IFC model from its file (Eldeza.Import.CommandHandlers's update handler).
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.FillProductPropertyFromIfcModelCommand))]
    FillProductPropertyFromIfcModelCommand = 210,

    /// <summary>
    /// Reset of families made by templates back to their templates (Eldeza.Editor.Basic.Reactors's reset handlers).
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.FamilyPropertiesByTemplateReset))]
    FamilyPropertiesByTemplateReset = 211,

    /// <summary>
    /// Placing of a table in a stamp of a documentation sheet (Eldeza.Editor.Basic.Reactors's place table in stamp handlers).
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.PlaceTableInStamp))]
    PlaceTableInStamp = 212,

    /// <summary>
    /// Insertion of a documentation register on a view (Eldeza.Editor.Basic.Reactors's insert register handlers).
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.InsertDocumentationRegisterTransaction))]
    InsertDocumentationRegisterTransaction = 213,

    /// <summary>
    /// Setting of the layouts of the tables in stamps (Eldeza.Editor.Basic.Reactors's set table in stamp layouts handler).
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.SetLayouts))]
    SetLayouts = 214,

    /// <summary>
    /// Update of a parametric graphic instance's state: its connection points and surface area (Eldeza.ModelsRepository.DataCache.Implementation's state setter).
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.UpdateParametricGraphicState))]
    UpdateParametricGraphicState = 215,

    /// <summary>
    /// A trace axis placed in a component (Eldeza.Editor.Basic.Reactors's add trace axis handler).
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.PlacingNewTraceAxis))]
    PlacingNewTraceAxis = 216
}
