/*
 * Holds a view family id, a documentation subtype and the role of each stamp family. Equality and
 * hashing compare the role dictionary by content through ContentEqual and GetContentHashCode, not
 * by reference.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Bim.Reactors.Documentation;

internal sealed class ViewStampRoles : IEquatable<ViewStampRoles>
{
    public ViewStampRoles
    (
        FamilyId viewFamilyId,
        DocumentationSubtype subtype,
        ConstantDictionary<FamilyId, StampRole> roleByStamp
    )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(roleByStamp.IsValid, nameof(roleByStamp));

        ViewFamilyId = viewFamilyId;
        Subtype = subtype;
        RoleByStamp = roleByStamp;
    }

	public FamilyId ViewFamilyId
    {
        get;
    }

    public DocumentationSubtype Subtype
    {
        get;
    }
    
    public ConstantDictionary<FamilyId, StampRole> RoleByStamp
    {
        get;
    }

    /// <summary>
    /// Two instances are equal only when the family id, the subtype and the role dictionary content
    /// all match.
    /// </summary>
    public bool Equals(ViewStampRoles? other)
    {
        if (ReferenceEquals(this, other))
            return true;

        return other != null &&
            ViewFamilyId == other.ViewFamilyId &&
            Subtype == other.Subtype &&
            RoleByStamp.ContentEqual(other.RoleByStamp);
    }

    public override bool Equals(object? obj) =>
        Equals(obj as ViewStampRoles);

    /// <summary>
    /// The hash is built from the same three parts that Equals compares.
    /// </summary>
    public override int GetHashCode() =>
        HashCode.Combine
	    (
	    	ViewFamilyId,
            Subtype,
            RoleByStamp.GetContentHashCode()
        );
}
