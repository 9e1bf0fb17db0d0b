namespace Eldeza.CadViewEntities;
  
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Services;

/// <summary>
/// Defines a set of basic entity building blocks.
/// </summary>
public readonly ref struct GraphicController
{ 
   /// <summary>
   ///Initializes an instance of the <see cref="GraphicController"/> type.
   /// </summary>
   /// <param name="graphicController">An instance of the <see cref="GraphicController"/> type.</param>
   /// <param name="mTextCreatorBase">An instance of the <see cref="MTextCreatorBase"/> type.</param>
   /// <param name="dwgViewDataEntry">The <see cref="IDataCacheEntry{TDataType}"/> instance
   /// providing access to the data on the drawing container for which setting the scene is performed.</param> 
   /// <param name="detailLevelsProvider">An instance of the <see cref="DetailLevelsProvider"/> type.</param>
   public GraphicController(
      Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController,
      MTextCreatorBase mTextCreatorBase,
      IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry,
      DetailLevelsProvider detailLevelsProvider)
   {
      // The host controller and the detail levels provider are not checked; a default host
      // controller fails when its members are read below.
      Guard.ThrowIf.Argument.IsNull(mTextCreatorBase, nameof(mTextCreatorBase));
      Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry, nameof(dwgViewDataEntry));

      // The text creator and bounding box calculator are built fresh for each controller. The
      // other members are copied from the host controller.
      MTextCreator = new MTextCreator(mTextCreatorBase);
      BoundBoxCalculator = new BoundBoxCalculator(dwgViewDataEntry);
      
      OpenCadObjectService = graphicController.OpenCadObjectService;
      DetailLevelsProvider = detailLevelsProvider;
      // DocManager takes its value from the host DatabaseOpener.
      DocManager= graphicController.DatabaseOpener;
      PartsManipulator = graphicController.PartsManipulator;
      DatabaseProvider = graphicController.DatabaseProvider;
   }
   
   public MTextCreator MTextCreator { get; }
   
   public BoundBoxCalculator BoundBoxCalculator { get; }
   
   public OpenCadObjectService OpenCadObjectService { get; }
   
   public DetailLevelsProvider DetailLevelsProvider { get; }
   
   public DocManager DocManager { get; }
   
   public Mc3DPartsManipulator PartsManipulator { get; }
   
   public CadDatabaseProvider DatabaseProvider { get; }
}
