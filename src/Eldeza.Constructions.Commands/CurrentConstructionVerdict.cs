using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// How the current construction sets the outcome of choosing a construction among candidates.
/// </summary>
/// <typeparam name="TCandidate">The type of the candidates being judged.</typeparam>
public readonly record struct CurrentConstructionVerdict<TCandidate>
where TCandidate : IConstructionMappingCandidate
{
    public static CurrentConstructionVerdict<TCandidate> None
    {
        // Carries a default candidate, which is null for reference types. TryGetConstruction
        // returns false for this kind, so that value is never meant to be used.
        get => new(Kind.None, construction: default!);
    }

    public static CurrentConstructionVerdict<TCandidate> ChoiceAmongInnerCandidates
    {
        get => new(Kind.ChoiceAmongInnerCandidates, construction: default!);
    }

    /// <summary>
    /// True both when there are several inner candidates and when the current construction already
    /// holds the product. In both cases no candidate is applied automatically.
    /// </summary>
    public bool IsChoiceOnly => _kind is Kind.ChoiceAmongInnerCandidates or Kind.CurrentConstructionHoldsSameProduct;

    public bool IsChoiceAmongInnerCandidates => _kind == Kind.ChoiceAmongInnerCandidates;

    public static CurrentConstructionVerdict<TCandidate> Construction(TCandidate construction)
    {
        Guard.ThrowIf.Argument.IsNull(construction, nameof(construction));
        return new(Kind.Construction, construction);
    }

    public static CurrentConstructionVerdict<TCandidate> CurrentConstructionHoldsSameProduct(TCandidate currentConstruction)
    {
        Guard.ThrowIf.Argument.IsNull(currentConstruction, nameof(currentConstruction));
        return new(Kind.CurrentConstructionHoldsSameProduct, currentConstruction);
    }

    /// <summary>
    /// The out value is assigned even when the method returns false. A
    /// CurrentConstructionHoldsSameProduct verdict also stores a candidate, but only the other
    /// getter exposes it.
    /// </summary>
    public bool TryGetConstruction([MaybeNullWhen(false)] out TCandidate construction)
    {
        construction = _construction;
        return _kind == Kind.Construction;
    }

    public bool TryGetConstructionHoldingSameProduct([MaybeNullWhen(false)] out TCandidate currentConstruction)
    {
        currentConstruction = _construction;
        return _kind == Kind.CurrentConstructionHoldsSameProduct;
    }

    private enum Kind
    {
        /// <summary>The current construction forces no candidate.</summary>
        None,

        /// <summary>The current construction resolves to a single candidate.</summary>
        Construction,

        /// <summary>
        /// The current construction is a candidate that already holds an instance of the product being mapped.
        /// </summary>
        CurrentConstructionHoldsSameProduct,

        /// <summary>The current construction leaves a choice among the inner candidates.</summary>
        ChoiceAmongInnerCandidates,
    }

    private readonly Kind _kind;

    private readonly TCandidate _construction;

    private CurrentConstructionVerdict(Kind kind, TCandidate construction)
    {
        _kind = kind;
        _construction = construction;
    }
}
