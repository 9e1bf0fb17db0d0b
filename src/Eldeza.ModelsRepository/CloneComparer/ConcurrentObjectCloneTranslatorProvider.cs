/*
 * Builds, once per application lifetime scope, a lookup from root object type to clone translator
 * out of every translator the container supplies, and answers TryGetTranslator from it; a type
 * with no registered translator just yields false.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.CloneComparer;

/// <summary>
/// Hands out the registered clone translators by the read interface of the root objects they translate into.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentObjectCloneTranslatorProvider : IConcurrentObjectCloneTranslatorProvider
{
    private readonly ConstantDictionary<Type, IConcurrentObjectCloneTranslator> _translators;

    public ConcurrentObjectCloneTranslatorProvider(IReadOnlyList<IConcurrentObjectCloneTranslator> translators)
    {
        Guard.ThrowIf.Argument.IsNull(translators);
        // Each translator is keyed by its ObjectType, the TRootObject of
        // ConcurrentObjectCloneTranslator, so a query must name that same root read interface.
        _translators = translators.ToConstantDictionary(translator => translator.ObjectType);
    }

    public bool TryGetTranslator(Type objectType, [MaybeNullWhen(false)] out IConcurrentObjectCloneTranslator translator)
    {
        Guard.ThrowIf.Argument.IsNull(objectType);
        return _translators.TryGetValue(objectType, out translator);
    }
}
