/*
 * Defines the read-only view that registration validators inspect. Each registration gives a
 * component type, a single-instance flag and its dependencies, each marked Single or Multiple. The
 * map adds lookup by type and a map from a type to its derived types.
 */
namespace Eldeza.Core.Container.RegistrationValidation
{
    public enum DependencyType
    {
        Single,
        Multiple
    }

    public interface IDependency
    {
        System.Type Type { get; }
        DependencyType DependencyType { get; }
    }

    public interface IRegistrationInfo
    {
        System.Type ComponentType { get; }
        bool IsSingleInstance { get; }
        System.Collections.Generic.IReadOnlyList<IDependency> Dependencies { get; }
    }

    public interface IRegistrationMap
    {
        System.Collections.Generic.IReadOnlyList<IRegistrationInfo> RegistrationInfos { get; }
        /// <summary>
        /// MaybeNullWhen(false) tells nullable analysis that registrationInfo may be null when the
        /// method returns false.
        /// </summary>
        bool TryGetRegistrationFor(System.Type type, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out IRegistrationInfo registrationInfo);

        System.Collections.Generic.IReadOnlyDictionary<System.Type, System.Collections.Generic.IReadOnlyList<System.Type>> DerivedTypesMap { get; }
    }
}
