namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Raised when the evaluation state changes.
/// </summary>
public interface IEvaluationStateChanged
{
    event EventHandler? EvaluationStateChanged;
}
