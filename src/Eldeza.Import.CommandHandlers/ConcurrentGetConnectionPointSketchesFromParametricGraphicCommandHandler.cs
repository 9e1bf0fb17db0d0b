/*
 * Returns the names of the connection-point sketches, those starting with "CP." in any letter
 * case, found in the parametric graphic of a product instance. The graphic is evaluated with the
 * instance's own variable values before its planar sketch names are extracted. TryHandle returns
 * true on every path; a missing instance, a missing graphic facade or an empty result is reported
 * through a failed FallibleCommandOutput rather than a false return.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Extensions;
using ReactorsResources = Eldeza.Editor.Basic.Reactors.Resources.Strings;

namespace Eldeza.Import.CommandHandlers;

[InstancePerMatchingLifetimeScopeAttribute(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetConnectionPointSketchesFromParametricGraphicCommandHandler :
    IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<IReadOnlyList<string>>,
        GetConnectionPointSketchesFromParametricGraphicCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly Eldeza.ParametricModeling.IConcurrentParametricModelExtractor _parametricModelExtractor;
    
    public ConcurrentGetConnectionPointSketchesFromParametricGraphicCommandHandler(
        IConcurrentRepository repository, Eldeza.ParametricModeling.IConcurrentParametricModelExtractor parametricModelExtractor)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(parametricModelExtractor);

        _repository = repository;
        _parametricModelExtractor = parametricModelExtractor;
    }

    public bool TryHandle(GetConnectionPointSketchesFromParametricGraphicCommand input,
        [MaybeNullWhen(false)] out IFallibleCommandOutput<IReadOnlyList<string>> output)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        
        // The connection stays open until the method returns, covering the facade data read during
        // sketch extraction.
        using var readConnection = _repository.ReadConnection();
        if (!readConnection.TryGetProductInstance(input.ParametricGraphicProductInstanceId, out var parentProduct))
        {
            output = FallibleCommandOutput.Fail<IReadOnlyList<string>>(ReactorsResources.SourceParametricGraphicNotFound);

            return true;
        }

        // A missing instance and an instance without this facade produce the same message.
        if (!parentProduct.TryGetPredefinedFacade<IParametricGraphic>(out var parametricGraphicFacade))
        {
            output = FallibleCommandOutput.Fail<IReadOnlyList<string>>(ReactorsResources.SourceParametricGraphicNotFound);

            return true;
        }

        // Evaluated variable values are passed to the extractor, so the sketch names found can
        // depend on this instance's parameters.
        var variablesValues = parentProduct.AsFamilyComposition().EvaluateParametricGraphicVariables();
        IReadOnlyList<string> sketchNames = GetConnectionPointSketchNames(parametricGraphicFacade, variablesValues);

        // Sketches exist but none start with the prefix, or no sketches exist; either way the
        // message names the "CP." prefix.
        if (sketchNames.IsEmpty())
        {
            output = FallibleCommandOutput.Fail<IReadOnlyList<string>>(ReactorsResources.NoMatchingSketchesFoundInParametricGraphic("CP."));

            return true;
        }

        output = FallibleCommandOutput.Success(sketchNames);

        return true;
    }

    private IReadOnlyList<string> GetConnectionPointSketchNames(IParametricGraphic parametricGraphic, IReadOnlyDictionary<string, string> variablesValues)
    {
        var parametricGraphicData = parametricGraphic.Data;

        // Extraction cannot be cancelled here; ToList fixes the filtered result before the
        // connection is disposed.
        return _parametricModelExtractor.ExtractPlanarSketchesNames(CancellationToken.None, parametricGraphicData, variablesValues).Where(ValidSketchName).ToList();
    }

    /// <summary>
    /// Upper-cases with the current culture, then compares ordinally; "cp.Left" becomes "CP.LEFT"
    /// and matches, while "CPLeft" does not.
    /// </summary>
    private static bool ValidSketchName(string name) => name.ToUpper().StartsWith("CP.", StringComparison.Ordinal);
}
