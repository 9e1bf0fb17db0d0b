/*
 * Declares the fixed set of pipe-kind data files for water supply and sewer networks, each tagged
 * with a pipe material and an inner cover. Water-supply entries load as WSPipeKind and sewer
 * entries as SewerPipeKind, both through the shared IDataFileLoader interface. A caller passes a
 * folder to Load, which reads the file, keeps the result in Data and returns it. GetData then
 * returns that cached value, or null before the first successful load. All entries are static and
 * their properties have public setters, so changes are seen by every user.
 */
using Prisarix.PipingDB.CalcData;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection.ItemSerializer;
using Prisarix.WS.Model;
using OS;

namespace Prisarix.PipingDB
{
  // Компомент, отвечающий за возможность взять список трубопроводов по типу
  internal class WsPipeKindServiceData
  {
    #region Видимые файлы

    // Видимые типы (кроме ИПИ)
    public static readonly DataFileT<WSPipeKind> WsAsbestos = 
      new DataFileT<WSPipeKind>(Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary.Ws_Асбестоцементные_xml.GetLocalizedString(),
      WsPipeMaterial.Asbestos, 
      WsPipeInnerCover.WithoutCover);
    /// <summary>
    /// Each file name is localized once, when the static fields are initialized, so it follows the
    /// language active at that moment.
    /// </summary>
    public static readonly DataFileT<WSPipeKind> WsIronConcreteVibroHydroPressed =
      new DataFileT<WSPipeKind>(Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary.Ws_ЖелезобетонныеВиброгидропрессованные_xml.GetLocalizedString(), 
      WsPipeMaterial.ConcreteVibroHydroPressed,
      WsPipeInnerCover.WithoutCover);
    public static readonly DataFileT<WSPipeKind> WsIronConcreteCentrofuge =
      new DataFileT<WSPipeKind>(PipingDBLocalizationDictionary.Ws_ЖелезобетонныеЦентрифугированные_xml.GetLocalizedString(),
      WsPipeMaterial.ConcreteCentrofuge,
      WsPipeInnerCover.WithoutCover);
    /// <summary>
    /// Recorded as steel without cover, the same pair as the two steel entries below, so material
    /// and cover alone do not single out a file.
    /// </summary>
    public static readonly DataFileT<WSPipeKind> WsUnknown =
      new DataFileT<WSPipeKind>(PipingDBLocalizationDictionary.Ws_НеИзвестен_xml.GetLocalizedString(),
      WsPipeMaterial.Steel,
      WsPipeInnerCover.WithoutCover);
    public static readonly DataFileT<WSPipeKind> WsOldSteelOrCastIronWithoutInner =
      new DataFileT<WSPipeKind>(PipingDBLocalizationDictionary.Ws_НеновыеСтальныеИНеновыеЧугунныеБезВнутреннегоЗащитногоПокрытияИлиСБитумнымЗащитнымПокрытием_xml.GetLocalizedString(),
      WsPipeMaterial.Steel,
      WsPipeInnerCover.WithoutCover);
    public static readonly DataFileT<WSPipeKind> WsNewSteelWithout = 
      new DataFileT<WSPipeKind>(PipingDBLocalizationDictionary.Ws_НовыеСтальныеБезВнутреннегоЗащитногоПокрытияИлиСБитумнымЗащитнымПокрытием_xml.GetLocalizedString(),
      WsPipeMaterial.Steel,
      WsPipeInnerCover.WithoutCover);
    /// <summary>
    /// Cast iron without cover; it matches the cast-iron sewer entry in material and cover and
    /// differs only in its loaded type.
    /// </summary>
    public static readonly DataFileT<WSPipeKind> WsNewCastIronWithout = 
      new DataFileT<WSPipeKind>(PipingDBLocalizationDictionary.Ws_НовыеЧугунныеБезВнутреннегоЗащитногоПокрытияИлиСБитумнымЗащитнымПокрытием_xml.GetLocalizedString(),
      WsPipeMaterial.CastIron,
      WsPipeInnerCover.WithoutCover);
    public static readonly DataFileT<WSPipeKind> WsPlastic =
      new DataFileT<WSPipeKind>(PipingDBLocalizationDictionary.Ws_Пластмассовые_xml.GetLocalizedString(),
      WsPipeMaterial.Plastic,
      WsPipeInnerCover.WithoutCover);
    /// <summary>
    /// This and the next two steel entries differ from each other only in inner cover.
    /// </summary>
    public static readonly DataFileT<WSPipeKind> WsSteelOrCastIronInnerPlastic = 
      new DataFileT<WSPipeKind>(PipingDBLocalizationDictionary.Ws_СтальныеИЧугунныеСВнутреннимПластмассовымИлиПолимерцементнымПокрытием_НанесеннымМетодомЦентрифугирования_xml.GetLocalizedString(),
      WsPipeMaterial.Steel,
      WsPipeInnerCover.PlasticCover);
    public static readonly DataFileT<WSPipeKind> WsSteelOrCastIronInnerConcreteSandCentrefuge = 
      new DataFileT<WSPipeKind>(PipingDBLocalizationDictionary.Ws_СтальныеИЧугунныеСВнутреннимЦементно_песчанымПокрытием_НанесеннымМетодомЦентрифугирования_xml.GetLocalizedString(),
      WsPipeMaterial.Steel,
      WsPipeInnerCover.ConcreteSandCentrifugeCover);
    public static readonly DataFileT<WSPipeKind> WsSteelOrCastIronInnerConcreteSandSpray = 
      new DataFileT<WSPipeKind>(PipingDBLocalizationDictionary.Ws_СтальныеИЧугунныеСВнутреннимЦементно_песчанымПокрытием_НанесеннымМетодомНабрызгаСПоследующимЗаглаживанием_xml.GetLocalizedString(),
      WsPipeMaterial.Steel,
      WsPipeInnerCover.ConcreteSandSprayCover);
    public static readonly DataFileT<WSPipeKind> WsGlass = 
      new DataFileT<WSPipeKind>(PipingDBLocalizationDictionary.Ws_Стеклянные_xml.GetLocalizedString(),
      WsPipeMaterial.Glass,
      WsPipeInnerCover.WithoutCover);
    // Видимые типы ИПИ
    public static readonly DataFileT<SewerPipeKind> SwAsbestos = 
      new DataFileT<SewerPipeKind>(PipingDBLocalizationDictionary.Sw_Асбестоцементные_xml.GetLocalizedString(),
      WsPipeMaterial.Asbestos,
      WsPipeInnerCover.WithoutCover);
    /// <summary>
    /// Sewer concrete shares the ConcreteCentrofuge material with the water-supply centrifuged
    /// entry.
    /// </summary>
    public static readonly DataFileT<SewerPipeKind> SwIronConcrete = 
      new DataFileT<SewerPipeKind>(PipingDBLocalizationDictionary.Sw_БетонныеИЖелезобетонные_xml.GetLocalizedString(),
      WsPipeMaterial.ConcreteCentrofuge,
      WsPipeInnerCover.WithoutCover);
    public static readonly DataFileT<SewerPipeKind> SwCeramic = 
      new DataFileT<SewerPipeKind>(PipingDBLocalizationDictionary.Sw_Керамические_xml.GetLocalizedString(),
      WsPipeMaterial.Ceramic,
      WsPipeInnerCover.WithoutCover);
    /// <summary>
    /// Polymer is a separate material value from the Plastic used in the water-supply list.
    /// </summary>
    public static readonly DataFileT<SewerPipeKind> SwPolymer = 
      new DataFileT<SewerPipeKind>(PipingDBLocalizationDictionary.Sw_Полимерные_xml.GetLocalizedString(),
      WsPipeMaterial.Polymer, 
      WsPipeInnerCover.WithoutCover);
    public static readonly DataFileT<SewerPipeKind> SwSteel = 
      new DataFileT<SewerPipeKind>(PipingDBLocalizationDictionary.Sw_Стальные_xml.GetLocalizedString(),
      WsPipeMaterial.Steel,
      WsPipeInnerCover.WithoutCover);
    public static readonly DataFileT<SewerPipeKind> SwCastIron = 
      new DataFileT<SewerPipeKind>(PipingDBLocalizationDictionary.Sw_Чугунные_xml.GetLocalizedString(),
      WsPipeMaterial.CastIron,
      WsPipeInnerCover.WithoutCover);

    #endregion

    #region Классы

    /// <summary>
    /// Lets callers load and read both pipe-kind types without knowing T.
    /// </summary>
    internal interface IDataFileLoader
    {
      object GetData();
      object Load(string path);
      /// <summary>
      /// Material and cover are settable, so matching on them reflects any later change.
      /// </summary>
      WsPipeMaterial Material { get; set; }
      WsPipeInnerCover InnerCover { get; set; }
    }

    /// <summary>
    /// T is a reference type so the loaded object can be cast with as.
    /// </summary>
    internal sealed class DataFileT<T> : IDataFileLoader where T : class
    {
      public DataFileT(string fName, WsPipeMaterial material, WsPipeInnerCover innerCover)
      {
        FileName = fName;
        Material = material;
        InnerCover = innerCover;
      }

      public WsPipeMaterial Material { get; set; }
      public WsPipeInnerCover InnerCover { get; set; }

      public object GetData()
      {
        return Data;
      }

      /// <summary>
      /// The folder is combined with FileName to form the full path.
      /// </summary>
      public object Load(string folder)
      {
        // If the file holds another type, the cast yields null, which replaces any earlier Data
        // and is returned.
        return Data = Serializer.Load(PathCombiner.Combine(folder, FileName)) as T;
      }


      public string FileName { get; set; }
      /// <summary>
      /// Set by Load and returned untyped by GetData.
      /// </summary>
      public T Data { get; set; }
    }

    #endregion
  }
}
