using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.GraphicSymbol;

/// <summary>
/// Глобальный файловый кеш условных графических обозначений.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
sealed class GraphicSymbolGlobalFileCache : IGraphicSymbolGlobalFileCache
{
	private readonly IGraphicSymbolFolderProvider _folderProvider;
	private readonly IGraphicSymbolCacheValidator _validator;
	private readonly IGraphicSymbolMetaDataCacheManager _metaDataManager;
	private readonly IConcurrentAccessor _concurrentAccessor;

	/// <summary>
	/// Создает экземпляр <see cref="GraphicSymbolGlobalFileCache"/>
	/// </summary>
	/// <param name="folderProvider">Поставщик папки с условными графическими обозначениями.</param>
	/// <param name="validator">Валидатор валидности файлов кэша</param>
	/// <param name="metaDataManager">Менеджер работы с метаданными.</param>
	/// <param name="concurrentAccessor"> Потокобезопасный доступ к кешу</param>
	public GraphicSymbolGlobalFileCache(IGraphicSymbolFolderProvider folderProvider,
		IGraphicSymbolCacheValidator validator,
		IGraphicSymbolMetaDataCacheManager metaDataManager,
		IConcurrentAccessor concurrentAccessor)
	{
		Guard.ThrowIf.Argument.IsNull(metaDataManager, nameof(metaDataManager));
		Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
		Guard.ThrowIf.Argument.IsNull(folderProvider, nameof(folderProvider));
		Guard.ThrowIf.Argument.IsNull(concurrentAccessor, nameof(concurrentAccessor));

		_folderProvider = folderProvider;
		_validator = validator;
		_metaDataManager = metaDataManager;
		_concurrentAccessor = concurrentAccessor;
	}

	/// <summary>
	/// Загружает данные о условном графическом обозначении из кэша
	/// </summary>
	public bool TryProvide(string file, [MaybeNullWhen(false)] out GraphicSymbolData data)
	{
		Guard.ThrowIf.Argument.IsNull(file, nameof(file));

		// The metadata folder holds MetaData.json and Preview.bmp for this one symbol.
		var graphicSymbolMetadataFolder = _folderProvider.GetMetadataFolder(file);
		//метаданные
		var metaDataFile = Path.Combine(graphicSymbolMetadataFolder, GraphicSymbolConstants.MetaDataFileName);

		//картинка (кэш)
		var previewFile = Path.Combine(graphicSymbolMetadataFolder, GraphicSymbolConstants.PreviewFileName);

		//если кэш не актуален - выходим
		if (!_validator.IsUpToDate(graphicSymbolPath: file, metaDataFile, previewFile))
		{
			data = null;
			return false;
		}

		// Loading throws if the JSON is missing or parses to null; this happens only after
		// validation has passed.
		var metaData = _metaDataManager.LoadMetaData(metaDataFile);

		// The bytes are copied into memory under the shared read lock, so the Bitmap holds no
		// handle on the preview file.
		var memoryStream = new MemoryStream(_concurrentAccessor.PerformWithReadAccess(() => File.ReadAllBytes(previewFile)));
		var image = new Bitmap(memoryStream);

		// Model symbols are stored by bare file name and program symbols by full path; the
		// in-memory cache resolves the bare name against the model folder.
		var path = _folderProvider.IsModelGraphicSymbol(file)
			? Path.GetFileName(file)
			: file;

		data = new GraphicSymbolData(metaData.Description, metaData.Category, path, image);

		return true;
	}
}
