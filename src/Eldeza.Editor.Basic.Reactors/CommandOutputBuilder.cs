using System;
using System.Collections.Generic;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.RepositoryCommands.Base;



namespace Eldeza.Editor.Basic.Reactors;

/// <summary>Builds fallible command output from the accumulated errors.</summary>
/// <seealso cref="CommandOutputBuilder" />
internal struct CommandOutputBuilder
{
    // Accumulates errors

    private List<String> _errors;


    #region methods

    /// <summary>Adds an error if the transformation is invalid.</summary>
    /// <param name="hasError">
    /// Flag that indicates whether source string could not be evaluated into transformation matrix.
    /// </param>
    /// <returns>This instance with builder modifications.</returns>
    public CommandOutputBuilder WithInvalidTransformation(Boolean hasError)
    {
        // The builder is a struct, so the caller must use the returned copy; the original is not
        // changed through a temporary. The list is created only when the first error is added.
        if (hasError)
        {
            (_errors ??= new ()).Add(Resources.Strings.InvalidTransformation);
        }

        return this;
    }

    /// <summary>Adds an error if some objects were not found.</summary>
    /// <param name="hasError">Flag that indicates whether some ID is invalid.</param>
    /// <returns>This instance with builder modifications.</returns>
    public CommandOutputBuilder WithInvalidIds(Boolean hasError)
    {
        if (hasError)
        {
            (_errors ??= new ()).Add(Resources.Strings.OneOrMoreSelectedObjectsNotFound);
        }

        return this;
    }

    /// <summary>Adds an error if some objects are not editable.</summary>
    /// <param name="hasError">Flag that indicates whether some objects are not editable.</param>
    /// <returns>This instance with builder modifications.</returns>
    public CommandOutputBuilder WithNotEditableObjects(Boolean hasError)
    {
        if (hasError)
        {
            (_errors ??= new ()).Add(Resources.Strings.OneOrMoreSelectedObjectsAreNotEditable);
        }

        return this;
    }


    /// <summary>Finalizes command output.</summary>
    /// <param name="commandName">Name of command. Is used in error message.</param>
    /// <returns>Command output.</returns>
    public IFallibleCommandOutput<EmptyOutput> Build(String commandName)
    {
        // This check runs even when there are no errors, so a null name fails on success too.
        Guard.ThrowIf.Argument.IsNull(commandName, nameof(commandName));

        // A null list means no error was ever added, so null is the success signal; the error
        // messages are joined in the order they were added, for example "A, B".
        return _errors is null
            ? FallibleCommandOutput.Success()
            : FallibleCommandOutput.Fail(Resources.Strings.CommandWasNotExecutedForAllObjects(commandName, String.Join(", ", _errors)));
    }
    #endregion
}
