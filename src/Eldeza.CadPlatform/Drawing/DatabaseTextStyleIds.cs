/*
 * Captures a database's text style ids into an immutable object. Read opens the text style table
 * for reading and looks up each TextStyle value by the name in its TextStyleNameAttribute. It
 * keeps the ids of the names that exist and pairs them with the database's current text style id.
 * The table cookie is disposed when Read returns.
 */
using System.Runtime.CompilerServices;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.Utils;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;

namespace Eldeza.CadPlatform.Drawing;

[SkipLocalsInit]
public sealed partial class DatabaseTextStyleIds
{
	/// <summary>
	/// Each enum value is paired with its style name once per type, so Read does not reflect over
	/// attributes on every call.
	/// </summary>
	private static readonly ConstantList<AttributedEnumValue<TextStyle, TextStyleNameAttribute>> TextStyles =
		EnumUtils.GetValuesWithAttributeOrThrow<TextStyle, TextStyleNameAttribute>().ToConstantList();

	private readonly ConstantDictionary<TextStyle, ObjectId> _textStyleIds;
	private readonly ObjectId _currentTextStyleId;

	private DatabaseTextStyleIds(ConstantDictionary<TextStyle, ObjectId> textStyleIds, ObjectId currentTextStyleId)
	{
		_textStyleIds = textStyleIds;
		_currentTextStyleId = currentTextStyleId;
	}

	public static DatabaseTextStyleIds Read(OpenCadObjectService openObjectService, CadDatabaseCookie database)
	{
		Guard.ThrowIf.Argument.IsNull(database, nameof(database));

		using var textStyleTableCookie = openObjectService.OpenTextStyleTableOrThrow(database, OpenMode.ForRead);

		var textStyleTable = textStyleTableCookie.Object;
		var builder = ConstantDictionary.CreateBuilder<TextStyle, ObjectId>();

		// A name missing from the table is skipped, not treated as an error, so the dictionary may
		// hold fewer entries than the enum has values.
		foreach (var (textStyle, textStyleName) in TextStyles)
		{
			if (textStyleTable.Has(textStyleName.TextStyleName))
			{
				builder.Add(textStyle, textStyleTable.GetAt(textStyleName.TextStyleName));
			}
		}

		return new DatabaseTextStyleIds(builder.MoveToConstant(), database.GetCurrentTextStyleId());
	}
}
