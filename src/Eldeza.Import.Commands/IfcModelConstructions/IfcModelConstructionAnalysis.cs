namespace Eldeza.Import.Commands.IfcModelConstructions;

using Eldeza.Functional;
using Prisarix.Collections.WriteProtected.Constant.List;


/// <summary>
///   Представляет результат анализа структуры импортированной файловой структуры <see cref="IfcModelImportedConstructionTree"/>
///   и структуры модели <see cref="IfcModelConstructionProductTree"/>.
/// </summary>
public sealed class IfcModelConstructionAnalysis
{
    /// <summary>
    /// Only WithMinimalRoot carries a meaningful minimal root; the other two outcomes store a
    /// default node.
    /// </summary>
    private enum AnalysisOutcome
    {
        WithoutObjectsInConstructions,
        UnsupportedStructure,
        WithMinimalRoot
    }

    
    private readonly AnalysisOutcome _outcome;
    private readonly IfcModelImportedConstructionTree.Node _minimalRoot;


    private IfcModelConstructionAnalysis (AnalysisOutcome outcome, IfcModelImportedConstructionTree.Node minimalRoot, Optional<IfcModelConstructionCandidate> existingRoot, ConstantList<IfcModelConstructionCandidate> rootCandidates)
    {
        _outcome = outcome;
        _minimalRoot = minimalRoot;
        ExistingRoot = existingRoot;
        RootCandidates = rootCandidates;
    }


    /// <summary>
    ///   Указание, что анализ невозможен из-за неподдерживаемых свойств в объекте <see cref="IfcModelImportedConstructionTree"/> или <see cref="IfcModelConstructionProductTree"/>.
    /// </summary>
    public bool IsStructureUnsupported => _outcome == AnalysisOutcome.UnsupportedStructure;


    /// <summary>
    ///   Ранее заполненный корень структуры.
    /// </summary>
    public Optional<IfcModelConstructionCandidate> ExistingRoot { get; }


    /// <summary>
    ///   Кандидаты на роль корня структуры, отсортированные по наименьшему количеству несопоставленных узлов.
    /// </summary>
    public ConstantList<IfcModelConstructionCandidate> RootCandidates { get; }


    /// <summary>
    ///   Создать анализ, указывающий на отсутствие конструктивных объектов в импортированной структуре <see cref="IfcModelImportedConstructionTree"/>.
    /// </summary>
    /// <returns> Объект анализа. </returns>
    public static IfcModelConstructionAnalysis WithoutObjectsInConstructions ()
    {
        return new IfcModelConstructionAnalysis(
            AnalysisOutcome.WithoutObjectsInConstructions,
            minimalRoot: default,
            existingRoot: Optional<IfcModelConstructionCandidate>.None,
            rootCandidates: ConstantList<IfcModelConstructionCandidate>.Empty);
    }


    /// <summary>
    ///   Создать анализ, указывающий на наличие в структуре <see cref="IfcModelImportedConstructionTree"/> или
    ///   <see cref="IfcModelConstructionProductTree"/> неподдерживаемых свойств.
    /// </summary>
    /// <returns> Объект анализа. </returns>
    public static IfcModelConstructionAnalysis UnsupportedStructure ()
    {
        return new IfcModelConstructionAnalysis(
            AnalysisOutcome.UnsupportedStructure,
            minimalRoot: default,
            existingRoot: Optional<IfcModelConstructionCandidate>.None,
            rootCandidates: ConstantList<IfcModelConstructionCandidate>.Empty);
    }


    /// <summary>
    ///   Создать анализ, содержащий в качестве минимального корня структуру справа от <see cref="IfcModelImportedConstructionTree"/> определённой
    ///   структурой обеих иерархий: <see cref="IfcModelConstructionProductTree"/> и <see cref="IfcModelImportedConstructionTree"/>.
    /// </summary>
    /// <param name="minimalRoot"> Минимальный корень структуры. </param>
    /// <param name="existingRoot"> Ранее заполненный корень структуры. </param>
    /// <param name="rootCandidates"> Кандидаты на роль корня структуры, отсортированные по наименьшему количеству несопоставленных узлов. </param>
    /// <returns> Объект анализа. </returns>
    public static IfcModelConstructionAnalysis WithMinimalRoot (IfcModelImportedConstructionTree.Node minimalRoot, Optional<IfcModelConstructionCandidate> existingRoot, ConstantList<IfcModelConstructionCandidate> rootCandidates)
    {
        #region Предусловия

        Guard.ThrowIf.Argument.IsStructNotInitialized(minimalRoot.IsValid, nameof(minimalRoot));
        Guard.ThrowIf.Argument.IsStructNotInitialized(rootCandidates.IsValid, nameof(rootCandidates));
        // An existing root without an alignment is accepted; one with an alignment must lie in the
        // same imported tree as the minimal root.
        Guard.ThrowIf.Precondition.Failed(!existingRoot.HasValue || HasAlignmentOnlyOverTreeOf(minimalRoot, existingRoot.Value), $"The alignment of the existing root goes over the file tree of the minimal root");

        foreach (var candidate in rootCandidates)
        {
            // Each candidate is held to the same tree rule, so every alignment in the result
            // refers to a single imported file tree.
            Guard.ThrowIf.Precondition.Failed(HasAlignmentOnlyOverTreeOf(minimalRoot, candidate), $"The alignment of a root candidate goes over the file tree of the minimal root");
        }

        #endregion

        return new IfcModelConstructionAnalysis(
            AnalysisOutcome.WithMinimalRoot,
            minimalRoot,
            existingRoot,
            rootCandidates);
    }


    /// <summary>
    ///   Выполняет попытку взять корень, определённый в минимальной структуре.
    /// </summary>
    /// <param name="minimalRoot">
    ///   Корень, определённый в минимальной структуре.
    ///   При ручной установке может содержать не только результат анализа.
    /// </param>
    /// <returns>
    ///   <see langword="true" /> если анализ структуры выполнен успешно и в минимальной структуре содержится <see cref="IfcModelImportedConstructionTree"/>>,
    ///   определённая структурой обеих иерархий: <see cref="IfcModelConstructionProductTree"/> и <see cref="IfcModelImportedConstructionTree"/>; иначе
    ///   <see langword="false" />,
    ///   в этом случае <paramref name="minimalRoot"/> содержит неконструктивный корень.
    /// </returns>
    public bool TryGetMinimalRoot (out IfcModelImportedConstructionTree.Node minimalRoot)
    {
        // The out value is always written, but it is a default node unless the outcome is
        // WithMinimalRoot, so it should only be used when this returns true.
        minimalRoot = _minimalRoot;
        return _outcome == AnalysisOutcome.WithMinimalRoot;
    }


    /// <summary>
    /// Checks same-tree membership only, not whether the alignment root lies inside the minimal
    /// root's subtree. A candidate without an alignment passes.
    /// </summary>
    private static bool HasAlignmentOnlyOverTreeOf (IfcModelImportedConstructionTree.Node minimalRoot, IfcModelConstructionCandidate candidate)
    {
        if (candidate.Alignment.HasValue)
        {
            return candidate.Alignment.Value.ImportedRoot.IsInSameTreeAs(minimalRoot);
        }

        return true;
    }
}
