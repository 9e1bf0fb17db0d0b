using System.IO;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Newtonsoft.Json;

namespace Eldeza.GraphicSymbol;

/// <summary>
/// Менеджер кэша метаданных.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
sealed class GraphicSymbolMetaDataCacheManager : IGraphicSymbolMetaDataCacheManager
{
	/// <summary>
	///  Объект, который используется для синхронизации доступа к файловой системе. 
	/// </summary>
	/// <remarks>
	/// В случае если вдруг придется использовать IGraphicSymbolGlobalFileCache в разных скоупах, возможна ситуация когда SaveMetaData одновременно выполняют 
	/// разные контроллеры, но синхронизация кеша одного экземпляра UGoBase автоматической быть не должна. Все игры с блокировками для записи/чтения метаданных производить тут.
	/// </remarks>
	private readonly object _syncRoot = new object();

	public void SaveMetaData(GraphicSymbolMetaData metaData, string filePath)
	{
		Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));
		Guard.ThrowIf.Argument.IsNull(metaData, nameof(metaData));

		// One lock for all saves and loads in the application scope, so a load never reads a
		// half-written file.
		lock (_syncRoot)
		{
			// CreateText overwrites any existing file, and disposal flushes it inside the lock.
			using var streamWriter = File.CreateText(filePath);
			var serializer = new JsonSerializer();
			serializer.Serialize(streamWriter, metaData);
		}
	}

	public GraphicSymbolMetaData LoadMetaData(string filePath)
	{
		Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));

		lock (_syncRoot)
		{
			using var streamReader = File.OpenText(filePath);
			using var reader = new JsonTextReader(streamReader);
			var serializer = new JsonSerializer();

			var metaData = serializer.Deserialize<GraphicSymbolMetaData>(reader);
			// A file containing only "null" parses to null, and that is turned into an exception
			// here.
			Guard.ThrowIf.Variable.IsNull(metaData, nameof(metaData));

			return metaData;
		}
	}
}
