/*
 * Deserializes the JSON snapshot files that hold IFC standard definitions and the IFC types per
 * value type. Both are keyed by IFC version and read from a Resources folder beside the assembly.
 * Each public method reads its file fresh through the shared generic reader.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using Prisarix.Extensions;

using Newtonsoft.Json;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.StandardDefinitions;

[Localizable(false)]
internal static class IfcSchemaSnapshotFiles
{
	/// <summary>
	/// Resolved once on first use of the class, relative to this assembly's location rather than
	/// the working directory.
	/// </summary>
	private static readonly	String	SnapshotsDirectory = Path.Combine(typeof(IfcSchemaSnapshotFiles).Assembly.GetDirectory(), "Resources");

	public	const	String	StandardDefinitionsFileName = "IfcStandardDefinitions.json";

	public	static	Dictionary<IfcVersion, IfcStandardDefinitionsDto>
			ReadStandardDefinitions ()
	{
		return IfcSchemaSnapshotFiles.Read<Dictionary<IfcVersion, IfcStandardDefinitionsDto>>(IfcSchemaSnapshotFiles.StandardDefinitionsFileName);
	}

	public	const	String	IfcTypesByValueTypeFileName = "IfcTypesByValueType.json";

	public	static	Dictionary<IfcVersion, Dictionary<String, IfcTypesOfValueTypeDto>>
			ReadIfcTypesByValueType ()
	{
		return IfcSchemaSnapshotFiles.Read<Dictionary<IfcVersion, Dictionary<String, IfcTypesOfValueTypeDto>>>
				(IfcSchemaSnapshotFiles.IfcTypesByValueTypeFileName);
	}

	/// <summary>
	/// File.OpenText throws if the file is absent.
	/// </summary>
	private	static	TSnapshot	Read<TSnapshot>	(String fileName)
		where TSnapshot : class
	{
		using ( TextReader textReader = File.OpenText(Path.Combine(IfcSchemaSnapshotFiles.SnapshotsDirectory, fileName)) )
		{
			using JsonReader	jsonReader = new JsonTextReader(textReader);

			// MissingMemberHandling.Error makes deserialization throw when the JSON carries a
			// member the target type lacks, instead of silently ignoring it.
			TSnapshot?	snapshot =
						JsonSerializer.Create
						(	new JsonSerializerSettings
							{
								MissingMemberHandling = MissingMemberHandling.Error
							}
						)
						.Deserialize<TSnapshot>(jsonReader);

			// A file whose content is the JSON literal null deserializes to null; the guard throws
			// rather than returning it.
			Guard.ThrowIf.Variable.IsNull(snapshot);

			return snapshot;
		}
	}
}
