namespace Eldeza.Import.Commands.Resources;

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;


/// <summary>
///   Класс с ресурсами, зависящими от выбранного языка интерфейса; локализуемыми.
/// </summary>
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[DebuggerNonUserCode]
public class Strings
{
    private static global::System.Resources.ResourceManager resourceMan;


    private static global::System.Globalization.CultureInfo resourceCulture;


    internal Strings()
    {}


    /// <summary>
    ///   Возвращает кэшированный экземпляр <see cref="System.Resources.ResourceManager"/>, используемый этим классом.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (ReferenceEquals(resourceMan, null))
            {
                resourceMan = new global::System.Resources.ResourceManager("Eldeza.Import.Commands.Resources.Strings", typeof(Strings).Assembly);
            }

            return resourceMan;
        }
    }

    /// <summary>
    ///   For strongly typed resource lookups, overrides the current thread's CurrentUICulture property.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static global::System.Globalization.CultureInfo Culture
    {
        get => resourceCulture;
        set => resourceCulture = value;
    }

    /// <summary>
    ///   Выборка локализованной строки, аналогичной "Элементы для выгрузки".
    /// </summary>
    public static string ElementsForExport
    {
        get
        {
            var result = ResourceManager.GetString(nameof(ElementsForExport), resourceCulture);

            return result ?? throw new NullReferenceException($"Resource string {nameof(ElementsForExport)} is null");
        }
    }


    /// <summary>
    ///   Выборка локализованной строки, аналогичной "Параметры для экспорта".
    /// </summary>
    public static string PropertiesForExport
    {
        get
        {
            var result = ResourceManager.GetString(nameof(PropertiesForExport), resourceCulture);

            return result ?? throw new NullReferenceException($"Resource string {nameof(PropertiesForExport)} is null");
        }
    }


    /// <summary>
    ///   Выборка локализованной строки, аналогичной "Добавление используемого вентиляционного оборудования".
    /// </summary>
    public static string AddVentilationEquipmentCommand
    {
        get
        {
            var result = ResourceManager.GetString(nameof(AddVentilationEquipmentCommand), resourceCulture);

            return result ?? throw new NullReferenceException($"Resource string {nameof(AddVentilationEquipmentCommand)} is null");
        }
    }


    /// <summary>
    ///   Выборка локализованной строки, аналогичной "Создание линейной области наружного воздуха".
    /// </summary>
    public static string CreateLinearVolumeCommand
    {
        get
        {
            var result = ResourceManager.GetString(nameof(CreateLinearVolumeCommand), resourceCulture);

            return result ?? throw new NullReferenceException($"Resource string {nameof(CreateLinearVolumeCommand)} is null");
        }
    }


    /// <summary>
    ///   Выборка локализованной строки, аналогичной "Экспортировать компонент в Ifc".
    /// </summary>
    public static string ExportComponentToIfc
    {
        get
        {
            var result = ResourceManager.GetString(nameof(ExportComponentToIfc), resourceCulture);

            return result ?? throw new NullReferenceException($"Resource string {nameof(ExportComponentToIfc)} is null");
        }
    }

    public static string GetProductInstancesToExport
    {
        get
        {
            var result = ResourceManager.GetString(nameof(GetProductInstancesToExport), resourceCulture);

            return result ?? throw new NullReferenceException($"Resource string {nameof(GetProductInstancesToExport)} is null");
        }
    }


    /// <summary>
    ///   Выборка локализованной строки, аналогичной "Импорт точек соединений из параметрического графического представления компонента".
    /// </summary>
    public static string ImportConnectionPointsFromParametricGraphic
    {
        get
        {
            var result = ResourceManager.GetString(nameof(ImportConnectionPointsFromParametricGraphic), resourceCulture);

            return result ?? throw new NullReferenceException($"Resource string {nameof(ImportConnectionPointsFromParametricGraphic)} is null");
        }
    }


    /// <summary>
    ///   Выборка локализованной строки, аналогичной "Заменить параметрическое представление изделия".
    /// </summary>
    public static string ReplaceParametricGraphicCommand
    {
        get
        {
            var result = ResourceManager.GetString(nameof(ReplaceParametricGraphicCommand), resourceCulture);

            return result ?? throw new NullReferenceException($"Resource string {nameof(ReplaceParametricGraphicCommand)} is null");
        }
    }


    /// <summary>
    ///   Выборка локализованной строки, аналогичной "Получить список имён точек соединений параметрического представления изделия".
    /// </summary>
    public static string GetConnectionPointSketchNamesFromParametricGraphic
    {
        get
        {
            var result = ResourceManager.GetString(nameof(GetConnectionPointSketchNamesFromParametricGraphic), resourceCulture);

            return result ?? throw new NullReferenceException($"Resource string {nameof(GetConnectionPointSketchNamesFromParametricGraphic)} is null");
        }
    }


    /// <summary>
    ///   Выборка локализованной строки, аналогичной "Анализ структуры Ifc-объектов, выполняющих конструктивные функции".
    /// </summary>
    public static string AnalyzeIfcModelConstructionsCommand
    {
        get
        {
            var result = ResourceManager.GetString(nameof(AnalyzeIfcModelConstructionsCommand), resourceCulture);

            return result ?? throw new NullReferenceException($"Resource string {nameof(AnalyzeIfcModelConstructionsCommand)} is null");
        }
    }


}
