/*
 * Describes one pipe insulation record whose data-field properties are stored and shown read-only
 * in the property grid, and computes how much insulation volume one measure unit holds. The
 * category path is built from DbCategory and Sort, and both setters bracket the change with
 * OnCategoryChanging and OnCategoryChanged. GetVolumePerMeasureUnit picks a formula by
 * InsulationStructureType and uses GetCylinderVolume for cylinders. SetEmptyObject fills a static
 * reference shared by all instances, which InsulationRef returns as its empty object.
 */
using System;
using System.Linq;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Wpf.PropertyGrid.Editors;

// ReSharper disable CheckNamespace
// ReSharper disable UnusedMember.Global
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable VirtualMemberCallInConstructor
// ReSharper disable UnusedAutoPropertyAccessor.Global
// ReSharper disable UnusedAutoPropertyAccessor.Global
// ReSharper disable UnusedMember.Global

namespace Prisarix.PipingDB;

/// <summary>
/// Изоляция трубопроводов
/// </summary>
[DataType(Name = nameof(Insulation), Text = PipingDBLocalizationDictionary.Изоляция, Category = PipingDBLocalizationDictionary.Устройства_Трубы)]
public sealed class Insulation : DbObject, IUrlProvider, ISpecEquipCountProvider, IDbSeriesCategoryProvider
{
   /// <summary>
   /// Backing fields for DbCategory and Sort; they have no initializer, so they start as null, and
   /// Category treats null like empty.
   /// </summary>
   private string _dbCategory;
   private string _sort;
   /// <summary>
   /// Backing fields for thickness and pipe diameter in millimetres; their setters drop negative
   /// input and keep the previous value.
   /// </summary>
   private double _insulationThickness;
   private double _insulationNominalDiameter;

   /// <summary>
   /// Тип счетчика единиц.
   /// Всегда должно отображаться Количество
   /// </summary>
   public string CountType => PlatformLocalizationDictionary.Количество.GetLocalizedString();

   /// <summary>
   /// Stores the given object in the static EmptyObjRef, so a later call replaces it for every
   /// Insulation and for InsulationRef.EmptyDbRef.
   /// </summary>
   public override void SetEmptyObject(IDbObject emptyObject)
   {
      EmptyObjRef = emptyObject;
   }

   /// <summary>
   /// Пустой объект БД
   /// </summary>
   public static IDbObject EmptyObjRef { get; private set; }

   /// <inheritdoc />
   [PropertyOrder(100)]
   [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Наименование, Category = PlatformLocalizationDictionary.Общее, Name = "Name", Main = true)]
   [Property(Text = PlatformLocalizationDictionary.Наименование, Category = PlatformLocalizationDictionary.Общее, ReadOnly = true)]
   public override string DbName { get; set; } = string.Empty;

   /// <inheritdoc />
   [PropertyOrder(109)]
   [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КатегорияИзДрайвера, Category = PlatformLocalizationDictionary.Общее)]
   public string DbCategory
   {
      // Returns the raw field, which is null until it is set.
      get => _dbCategory;
      set
      {
         OnCategoryChanging();
         _dbCategory = value;
         // The old value is not compared, unlike in Sort; OnCategoryChanging is raised before the
         // field changes.
         OnCategoryChanged();
      }
   }

   /// <inheritdoc />
   [PropertyOrder(110)]
   [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КатегорияДополнительная, Category = PlatformLocalizationDictionary.Общее)]
   public string Sort
   {
      get => _sort;
      set
      {
         // Assigning the same value returns early, so no category notifications are raised.
         if (_sort == value)
            return;

         // Category is computed from this field, so OnCategoryChanging runs while the old Sort is
         // in place and OnCategoryChanged runs after the new one is stored.
         OnCategoryChanging();
         _sort = value;
         OnCategoryChanged();
      }
   }

   /// <summary>
   /// Stored as a data field and shown read-only in the property grid; PropertyOrder sets its
   /// position among the general fields.
   /// </summary>
   [PropertyOrder(140)]
   [DataFieldPrimitive(Text = PlatformLocalizationDictionary.СтандартГОСТ, Category = PlatformLocalizationDictionary.Общее)]
   [Property(Text = PlatformLocalizationDictionary.СтандартГОСТ, Category = PlatformLocalizationDictionary.Общее, ReadOnly = true)]
   public string Standart { get; set; } = string.Empty;

   [PropertyOrder(150)]
   [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Артикул, Category = PlatformLocalizationDictionary.Общее)]
   [Property(Text = PlatformLocalizationDictionary.Артикул, Category = PlatformLocalizationDictionary.Общее, ReadOnly = true)]
   public string Code { get; set; } = string.Empty;

   /// <summary>
   /// Ссылка на документацию с сайта
   /// </summary>
   [PropertyOrder(165)]
   [DataFieldPrimitive(Text = PlatformLocalizationDictionary.URLДокументации, Category = PlatformLocalizationDictionary.Общее,
                       Name = nameof(Url), Description = PlatformLocalizationDictionary.ВебАдресСДокументациейПоToURL,
                       EditorType = typeof(UrlEditor))]
   [Property(Text = PlatformLocalizationDictionary.URLДокументации, Category = PlatformLocalizationDictionary.Общее,
             ReadOnly = true)]
   public string Url { get; set; }

   /// <summary>
   /// Масса издыея
   /// </summary>
   [PropertyOrder(290)]
   [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса, Category = PlatformLocalizationDictionary.СтатистикаИРасчеты)]
   [Property(Text = PipingDBLocalizationDictionary.Масса_Кг_м_3, Category = PlatformLocalizationDictionary.СтатистикаИРасчеты, ReadOnly = true)]
   public string Mass { get; set; } = string.Empty;

   [PropertyOrder(160)]
   [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Производитель, Category = PlatformLocalizationDictionary.Общее)]
   [Property(Text = PlatformLocalizationDictionary.Производитель, Category = PlatformLocalizationDictionary.Общее, ReadOnly = true)]
   public string Manufacturer { get; set; } = string.Empty;

   /// <summary>
   /// Multiline text limited to 4096 characters by the data field; the grid shows it read-only.
   /// </summary>
   [PropertyOrder(120)]
   [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Примечание, Category = PlatformLocalizationDictionary.Общее,
                       EditorType = typeof(MultilineEditor), MaxLength = 4096)]
   [Property(Text = PlatformLocalizationDictionary.Примечание, Category = PlatformLocalizationDictionary.Общее, ReadOnly = true)]
   public string Description { get; set; } = string.Empty;

   /// <summary>
   /// Has a data field but no Property attribute; when it is null or empty,
   /// DbSpecDescriptionOrDbName falls back to DbName.
   /// </summary>
   [PropertyOrder(130)]
   [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ОписаниеВСпецификации, Category = PlatformLocalizationDictionary.Общее)]
   public string DbSpecDescription { get; set; } = string.Empty;

   /// <summary>
   /// Описание объекта в спецификации или его наименованеи, если описание не указано
   /// </summary>
   [SpecField(Text = PipingDBLocalizationDictionary.ОписаниеВСпецификацииИлиКороткоеИмя)]
   public string DbSpecDescriptionOrDbName => string.IsNullOrEmpty(DbSpecDescription) ? DbName : DbSpecDescription;

   /// <summary>
   /// Stored under the specification category; PropertyOrder 500 places it after every other field
   /// here, whose orders run up to 290.
   /// </summary>
   [PropertyOrder(500)]
   [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодПоКлассификатору, Category = PlatformLocalizationDictionary.Спецификация)]
   public string DbClassificatorCode { get; set; } = string.Empty;

   /// <inheritdoc />
   public sealed override string Category
   {
      // Joins DbCategory and Sort with a backslash and skips either one when it is null or empty:
      // "A" and "B" give A\B, Sort "B" alone gives B, and neither gives an empty string.
      get
      {
         var result = string.Empty;
         if (!string.IsNullOrEmpty(DbCategory))
            result += DbCategory;
         if (!string.IsNullOrEmpty(Sort))
         {
            // The separator is added only when DbCategory text was already appended, so a
            // Sort-only path has no leading backslash.
            if (!result.IsEmpty()) result += "\\";
            result += Sort;
         }
         return result;
      }
      // Assignments are discarded because the value is always derived from DbCategory and Sort.
      set { }
   }

   /// <summary>
   /// Тип изоляции смотреть
   /// </summary>
   [PropertyOrder(100)]
   [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТипИзоляции, Category = PipingDBLocalizationDictionary.Изоляция)]
   public InsulationType InsulationStructureType { get; set; }

   /// <summary>
   /// Толщина изоляции в мм.
   /// </summary>
   [PropertyOrder(101)]
   [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТолщинаИзоляции, Category = PipingDBLocalizationDictionary.Изоляция)]
   [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsInsulationThickness))]
   public double InsulationThickness
   {
      get => _insulationThickness;
      set
      {
         // Negative thickness is ignored and the previous value is kept. Zero is accepted, and
         // InsulationRef then treats the record as not thickness-based.
         if (value < 0)
            return;
         _insulationThickness = value;
      }
   }

   /// <summary>
   /// Внешний диаметр трубопровода в мм
   /// </summary>
   [PropertyOrder(102)]
   [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ВнешнийДиаметрТрубопровода, Category = PipingDBLocalizationDictionary.Изоляция)]
   [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsInsulationCylinderType))]
   public double InsulationNominalDiameter
   {
      get => _insulationNominalDiameter;
      set
      {
         // Negative diameters are ignored in the same way, and the previous value is kept.
         if (value < 0)
            return;
         _insulationNominalDiameter = value;
      }
   }

   /// <summary>
   /// Размер в длину для мата (мм)
   /// </summary>
   [PropertyOrder(103)]
   [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ДлинаЛ, Category = PipingDBLocalizationDictionary.Изоляция)]
   [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsInsulationMatType))]
   public double SizeL { get; set; }

   /// <summary>
   /// Размер в ширину для мата (мм)
   /// </summary>
   [PropertyOrder(104)]
   [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ШиринаШ, Category = PipingDBLocalizationDictionary.Изоляция)]
   [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsInsulationMatType))]
   public double SizeW { get; set; }

   /// <summary>
   /// Предусмотрено ли использование для теплоизоляции
   /// </summary>
   public bool IsInsulationThickness => InsulationStructureType switch
   {
      InsulationType.Mat or InsulationType.Cylinder => true,
      InsulationType.Volume => false,
      _ => throw new ArgumentOutOfRangeException()
   };

   /// <summary>
   /// Возвращает объем теплоизоляции приходящийся на единицу измерения
   /// </summary>
   /// <param name="outDiameter">Внешний диаметр трубопровода</param>
   /// <returns>Объем</returns>
   public double GetVolumePerMeasureUnit(double outDiameter)
   {
      // Uses the larger of the caller's pipe diameter and the stored diameter, so an InsulationRef
      // built with 0 falls back to InsulationNominalDiameter: outDiameter 0 and stored 57 give 57.
      var maxOutDiameter = Math.Max(outDiameter, _insulationNominalDiameter);

      // Mat converts the millimetre thickness to metres, which is the volume per square metre.
      // Cylinder computes the shell volume of one metre of pipe. Volume yields 0, and an undefined
      // enum value throws.
      return InsulationStructureType switch
      {
         InsulationType.Mat => InsulationThickness / 1000d,
         InsulationType.Cylinder => GetCylinderVolume(maxOutDiameter, InsulationThickness, 1000d),
         InsulationType.Volume => default,
         _ => throw new ArgumentOutOfRangeException()
      };
   }

   /// <summary>
   /// Computes a cylindrical shell volume in cubic metres from diameter, wall thickness and length,
   /// all in millimetres. Diameter 100 and thickness 50 give radii 0.05 and 0.1 m, and with length
   /// 1000 the result is π × (0.01 − 0.0025) × 1 ≈ 0.02356.
   /// </summary>
   public static double GetCylinderVolume(double outDiameter, double wallThickness, double length)
   {
      // Half the diameter converted to metres gives the inner radius; adding the wall thickness in
      // metres gives the outer radius.
      var innerOuterDiameter = 0.001d * outDiameter * 0.5d;
      var externalOuterDiameter = innerOuterDiameter + (0.001d * wallThickness);
      // Dividing by 1000 turns the length from millimetres into metres.
      var result = (Math.PI * ((externalOuterDiameter * externalOuterDiameter) - (innerOuterDiameter * innerOuterDiameter)) * length) / 1000d;

      // A zero or negative result, such as one from zero thickness or a negative length, is
      // reported as 0.
      if (result <= 0)
         return default;
      return result;
   }

   /// <summary>
   /// The text form is just DbName, which is empty by default.
   /// </summary>
   public override string ToString() => DbName;
}
