namespace Eldeza.CadViewEntities;

using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;
   
/// <summary>
/// Provides access to the names and identifiers defined for the primitive CAD geometry.
/// </summary>
internal sealed class IdReader : IIdReader
{
	#region Construction

	/// <summary>
	/// Initializes an instance of the <see cref="IdReader"/>.
	/// </summary>
	/// <param name="hardPointerIds">A set of hard pointer identifiers defined for primitive CAD geometry.</param>
	/// <param name="objectIds">The set of object identifiers defined for primitive CAD geometry.</param>
	internal IdReader(        
		IReadOnlyDictionary<string, ObjectId> hardPointerIds,
		IReadOnlyDictionary<string, ObjectId> objectIds)
	{
		Guard.ThrowIf.Argument.IsNull(hardPointerIds, nameof(hardPointerIds));
		Guard.ThrowIf.Argument.IsNull(objectIds, nameof(objectIds));

		_hardPointerIds = hardPointerIds;
		_objectIds = objectIds;	   
	}	

	#endregion

	#region IIdReader realization

	public bool TryGetHardPointer(string name, out ObjectId id)
	{
		// A null name throws here rather than inside the dictionary. A missing name returns false
		// with a default id.
		Guard.ThrowIf.Argument.IsNull(name, nameof(name));

		return _hardPointerIds.TryGetValue(name, out id);
	}

	public bool TryGetObjectId(string name, out ObjectId id)
	{
		Guard.ThrowIf.Argument.IsNull(name, nameof(name));

		return _objectIds.TryGetValue(name, out id);
	}

	#endregion

	#region Private

	private readonly IReadOnlyDictionary<string, ObjectId> _hardPointerIds;
	private readonly IReadOnlyDictionary<string, ObjectId> _objectIds;

	#endregion
}
