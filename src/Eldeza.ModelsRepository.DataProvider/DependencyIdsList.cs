/*
 * Holds the field dependencies of an item in one of three shapes: direct ids only, indirect ids
 * only, or indirect ids together with the direct ids they were converted to. The constructor that
 * is called sets a private kind. Each accessor switches on that kind to decide whether to return a
 * list, return an empty list, or throw. A default-constructed value has kind None. IsValid reports
 * that as false, and every accessor rejects it with ArgumentOutOfRangeException, so callers check
 * IsValid before use.
 */
using System;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataProvider
{
    [StructShouldBeCheckedBeforeUse("IsValid")]
    public readonly struct DependencyIdsList
    {
        /// <summary>
        /// None is the zero value, so it is the kind of default(DependencyIdsList); no constructor
        /// ever sets it.
        /// </summary>
        private enum DependenciesKind
        {
            None = 0,
            Direct,
            Indirect,
            IndirectConvertedToDirect
        }

        private readonly ConstantList<InstanceFieldId> _directDependencies;
        private readonly ConstantList<IndirectInstanceFieldId> _indirectDependencies;
        private readonly DependenciesKind _kind;

        public DependencyIdsList(ConstantList<InstanceFieldId> directDependencies)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(directDependencies.IsValid, nameof(directDependencies));

            _directDependencies = directDependencies;
            // The unused side is set to Empty rather than left at its default, so
            // TryGetIndirectDependencies hands out a usable empty list when it returns false for
            // Direct kind.
            _indirectDependencies = ConstantList<IndirectInstanceFieldId>.Empty;
            _kind = DependenciesKind.Direct;
        }

        public DependencyIdsList(ConstantList<IndirectInstanceFieldId> indirectDependencies)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(indirectDependencies.IsValid, nameof(indirectDependencies));

            _directDependencies = ConstantList<InstanceFieldId>.Empty;
            _indirectDependencies = indirectDependencies;
            _kind = DependenciesKind.Indirect;
        }

        public DependencyIdsList(
            ConstantList<IndirectInstanceFieldId> indirectDependencies,
            ConstantList<InstanceFieldId> directDependencies)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(directDependencies.IsValid, nameof(directDependencies));
            Guard.ThrowIf.Argument.IsStructNotInitialized(indirectDependencies.IsValid, nameof(indirectDependencies));
            // Both lists must have the same length: three indirect ids with three direct ids pass,
            // while three with two make the invariant guard throw.
            Guard.ThrowIf.Invariant.Failed(directDependencies.Count == indirectDependencies.Count,
                $"Direct and indirect dependencies count must be equal");

            _indirectDependencies = indirectDependencies;
            _directDependencies = directDependencies;
            _kind = DependenciesKind.IndirectConvertedToDirect;
        }

        public bool IsValid => _kind != DependenciesKind.None;

        public ConstantList<InstanceFieldId> GetDirectDependenciesOrThrow(bool allowConvertedFromIndirect)
        {
            // A converted list is returned only when the caller opts in. Indirect kind,
            // IndirectConvertedToDirect with allowConvertedFromIndirect false, and None all fall
            // to the throwing arm.
            return _kind switch
            {
                DependenciesKind.Direct => _directDependencies,
                DependenciesKind.IndirectConvertedToDirect when allowConvertedFromIndirect => _directDependencies,
                _ => throw new ArgumentOutOfRangeException(nameof(_kind), _kind, null),
            };
        }

        public ConstantList<InstanceFieldId> GetDirectDependenciesOrEmpty(bool allowConvertedFromIndirect)
        {
            // Here only None throws. Indirect kind, or a converted list the caller did not allow,
            // yields an empty list instead.
            return _kind switch
            {
                DependenciesKind.Direct => _directDependencies,
                DependenciesKind.IndirectConvertedToDirect =>
                    allowConvertedFromIndirect ? _directDependencies : ConstantList<InstanceFieldId>.Empty,
                DependenciesKind.Indirect => ConstantList<InstanceFieldId>.Empty,
                _ => throw new ArgumentOutOfRangeException(nameof(_kind), _kind, null),
            };
        }

        public bool TryGetIndirectDependencies(out ConstantList<IndirectInstanceFieldId> indirectDependencies)
        {
            // The out value is assigned before the switch, so for Direct kind the caller receives
            // the Empty list from the constructor while the method returns false.
            indirectDependencies = _indirectDependencies;
            return _kind switch
            {
                DependenciesKind.Indirect => true,
                DependenciesKind.IndirectConvertedToDirect => true,
                DependenciesKind.Direct => false,
                _ => throw new ArgumentOutOfRangeException(nameof(_kind), _kind, null),
            };
        }
    }
}
