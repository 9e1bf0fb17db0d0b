/*
 * Reads the IFC mapping configuration, ifcMap.json in the local application data folder, once
 * during construction. MappingInfo stays null when the file is missing, which is logged as
 * information, or when opening or deserializing it fails, which is logged as an error. The mapping
 * registry treats null as an unreadable configuration.
 */
using Eldeza.Application;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.Logging;
using System.IO;
using System;
using Newtonsoft.Json;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Import.CommandHandlers.Mapping
{
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	public sealed class IfcMapConfigLoader : IIfcMapConfigLoader
	{
		const string MapperInfoFileName = "ifcMap.json";
		public MappingInfoDto MappingInfo { get; private set; }

		public IfcMapConfigLoader(IApplicationInformation applicationInformation, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(logger);
			Guard.ThrowIf.Argument.IsNull(applicationInformation);

			LoadMappingInfo(applicationInformation, logger);
		}

		private void LoadMappingInfo(IApplicationInformation applicationInformation, ILogger logger)
		{
			var path = Path.Combine(applicationInformation.LocalAppDataFolder, MapperInfoFileName);

			if (!File.Exists(path))
			{
				logger.Log(LogEventLevel.Information, Resources.Strings.MappingFileNotFound);
				return;
			}

			try
			{
				using StreamReader sr = File.OpenText(path);
				using JsonTextReader reader = new JsonTextReader(sr);
				JsonSerializer serializer = new JsonSerializer();

				var mappingInfo = serializer.Deserialize<MappingInfoDto>(reader);

				// A file containing only JSON null deserializes to null; throwing here sends it to
				// the error log below.
				Guard.ThrowIf.Variable.IsNull(mappingInfo);

				MappingInfo = mappingInfo;
			}
			catch (Exception exception)
			{
				logger.Error("Error during user data loading {@exception}", exception);
			}
		}
	}
}
