/*
 * Holds the object ids of a CAD database's line types: a map from LineType to ObjectId, plus a
 * separate id for the continuous line type. Each LineType value's LineTypeSourceAttribute puts it
 * in one of two static sets. One set is loaded from a file. The other is read from the database
 * through a named method on CadDatabaseReadonlyCookie, which is bound once as a delegate. The
 * private constructor stores its arguments as given.
 */
using System.Runtime.CompilerServices;
using Eldeza.Utils;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;

namespace Eldeza.CadPlatform.Drawing;

[SkipLocalsInit]
public sealed partial class DatabaseLineTypeIds
{
	/// <summary>
	/// The file-sourced line types are filtered once, when the type is first initialized.
	/// </summary>
	private static readonly ConstantList<AttributedEnumValue<LineType, LineTypeSourceAttribute>> FileLineTypes =
		EnumUtils.GetValuesWithAttributeOrThrow<LineType, LineTypeSourceAttribute>()
			.Where(value => value.Attribute.LineTypeSource == LineTypeSource.File)
			.ToConstantList();

	/// <summary>
	/// Each Cad-sourced value's attribute Name is bound to a getter here, so a name that cannot be
	/// bound surfaces as a TypeInitializationException on first use of the class.
	/// </summary>
	private static readonly ConstantDictionary<LineType,PredefinedLineTypeIdGetter> PredefinedLineTypeIdGetters =
		EnumUtils.GetValuesWithAttributeOrThrow<LineType, LineTypeSourceAttribute>()
			.Where(value => value.Attribute.LineTypeSource == LineTypeSource.Cad)
			.ToConstantDictionary(value => value.Value, value => CreatePredefinedLineTypeIdGetter(value.Attribute.Name));

	private readonly ConstantDictionary<LineType, ObjectId> _lineTypeIds;
	private readonly ObjectId _continuousId;

	private DatabaseLineTypeIds(ConstantDictionary<LineType, ObjectId> lineTypeIds, ObjectId continuousId)
	{
		_lineTypeIds = lineTypeIds;
		_continuousId = continuousId;
	}

	/// <summary>
	/// GetMethod(string) matches public methods only and throws on overloads. The method must fit
	/// the open delegate: an instance method with no parameters returning ObjectId, where the
	/// cookie becomes the receiver, or a static method taking the cookie.
	/// </summary>
	private static PredefinedLineTypeIdGetter CreatePredefinedLineTypeIdGetter(string databaseMethodName)
	{
		var methodInfo = typeof(CadDatabaseReadonlyCookie).GetMethod(databaseMethodName);
		Guard.ThrowIf.Variable.IsNull(methodInfo, nameof(methodInfo));

		return (PredefinedLineTypeIdGetter)methodInfo.CreateDelegate(typeof(PredefinedLineTypeIdGetter));
	}

	private delegate ObjectId PredefinedLineTypeIdGetter(CadDatabaseReadonlyCookie database);
}
