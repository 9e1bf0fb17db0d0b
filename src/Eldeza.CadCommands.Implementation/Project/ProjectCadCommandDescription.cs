/*
 * Describes a project command as the base description plus a ModalCadCommandType, with value
 * equality over group, name, description and modal type. Equals and GetHashCode read the same four
 * values, so equal instances always get equal hash codes and can serve as set or dictionary keys.
 */
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadCommands.Implementation.Project;

public sealed class ProjectCadCommandDescription :
    CadCommandDescription, IEquatable<ProjectCadCommandDescription>
{
    public ProjectCadCommandDescription(
        string group,
        string name,
        Type descriptionProviderType,
        ModalCadCommandType modalCadCommandType)
        : base(group, name, descriptionProviderType)
    {
        // These null checks run only after the base constructor has already received the same
        // three values.
        Guard.ThrowIf.Argument.IsNull(descriptionProviderType);
        Guard.ThrowIf.Argument.IsNull(group);
        Guard.ThrowIf.Argument.IsNull(name);
        ModalCadCommandType = modalCadCommandType;
    }

    public ModalCadCommandType ModalCadCommandType { get; }

    public bool Equals(ProjectCadCommandDescription? other)
    {
        if (other is null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // All three strings compare ordinally and case-sensitively, so the names "Draw" and "draw"
        // give unequal descriptions.
        return
            string.Equals(Group, other.Group, StringComparison.Ordinal) &&
            string.Equals(Name, other.Name, StringComparison.Ordinal) &&
            string.Equals(Description, other.Description, StringComparison.Ordinal) &&
            ModalCadCommandType == other.ModalCadCommandType;
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        return obj is ProjectCadCommandDescription && Equals((ProjectCadCommandDescription)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Multiplying by 397 inside unchecked lets overflow wrap; for example, a group hash of
            // 1 and a name hash of 0 give 1 * 397 ^ 0 = 397 before the description is mixed in.
            var hashCode = Group.GetHashCode(StringComparison.Ordinal);
            hashCode = (hashCode * 397) ^ Name.GetHashCode(StringComparison.Ordinal);
            hashCode = (hashCode * 397) ^ Description.GetHashCode(StringComparison.Ordinal);
            hashCode = (hashCode * 397) ^ (int)ModalCadCommandType;
            return hashCode;
        }
    }
}
