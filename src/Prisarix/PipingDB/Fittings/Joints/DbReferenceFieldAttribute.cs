using System;

namespace Prisarix.PipingDB.Fittings.Joints
{
	/// <summary>
	/// Атрибут поля бд.
	/// </summary>
	public sealed class DbReferenceFieldAttribute : Attribute
	{

	}
}
