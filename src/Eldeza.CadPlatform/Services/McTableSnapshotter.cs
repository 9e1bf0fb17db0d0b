using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Prisarix.CadInterop.Collections;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadPlatform.Services;

/// <summary>
/// Reads a table's content as a snapshot and applies one to a table; the text styles a snapshot names
/// are added to the table's database first.
/// </summary>
internal static class McTableSnapshotter
{
	/// <summary>
	/// A table nothing was applied to yet has no content to capture.
	/// </summary>
	public static McTableSnapshot Capture(CadEnvironment cadEnvironment, CadDatabaseCookie database, IMcTable source)
	{
		return source.Content ?? throw new InvalidOperationException($"Table {source.ObjectId} has no content");
	}

	/// <summary>
	/// A text style the database already holds by name is left as it is.
	/// </summary>
	public static void Apply(CadEnvironment cadEnvironment, CadDatabaseCookie database, IMcTable target, McTableSnapshot snapshot)
	{
		using (var textStyleTable = cadEnvironment.OpenCadObjectService.OpenTextStyleTableOrThrow(database, OpenMode.ForWrite))
		{
			var table = textStyleTable.Object;
			foreach (var textStyle in snapshot.TextStyles)
			{
				if (table.Has(textStyle.Name))
				{
					continue;
				}

				using var record = CadPrimitivesFactory.CreateTextStyleTableRecord(table.NewSymbolTableEntry<IDbTextStyleTableRecord>(), textStyle.Name).Append().ToCookie();
				record.Object.FileName = textStyle.FontFileName;
			}
		}

		target.Content = snapshot;
	}
}
