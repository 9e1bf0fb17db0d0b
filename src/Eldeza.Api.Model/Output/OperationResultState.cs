namespace Eldeza.Api.Model.Output;

/// <summary>
/// How an operation ended.
/// </summary>
public enum OperationResultState
{
    /// <summary>
    /// It succeeded with no warning.
    /// </summary>
    Success,

    /// <summary>
    /// It succeeded with warnings.
    /// </summary>
    SuccessWithWarnings,

    /// <summary>
    /// It reported errors.
    /// </summary>
    Failed,

    /// <summary>
    /// It threw.
    /// </summary>
    Faulted
}
