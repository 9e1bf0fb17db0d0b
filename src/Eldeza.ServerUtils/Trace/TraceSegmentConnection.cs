using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ServerUtils.Trace;

using Eldeza.ModelsRepository.BasicData;

/// <param name="VictimConnection">    Стыкуемое присоединение </param>
/// <param name="JointElementPlacement">Узел типа переход/втулка</param>
public readonly record struct TraceSegmentConnection
{
    /// <summary>
    /// Passing a placement makes DirectConnection null; passing null means the trace joins
    /// VictimConnection directly.
    /// </summary>
    public TraceSegmentConnection(ConnectionForJointElement VictimConnection, JointElementPlacement? JointElementPlacement)
    {
        this.VictimConnection = VictimConnection;
        this.JointElementPlacement = JointElementPlacement;
    }

    /// <summary>
    /// Присоединение в которое вставляется трасса
    /// </summary>
    public ConnectionForJointElement VictimConnection { get; init; }

    /// <summary>
    /// Размещение узла переход/втулка
    /// </summary>
    public JointElementPlacement? JointElementPlacement { get; init; }

    /// <summary>
    /// Присоединение, к которому непосредственно присоединяется трасса, если узел переход/втулка не используется.
    /// </summary>
    public ConnectionForJointElement? DirectConnection => JointElementPlacement.HasValue ? null : VictimConnection;

    /// <summary>
    /// Lets the struct be deconstructed in the same order as the constructor parameters.
    /// </summary>
    public void Deconstruct(out ConnectionForJointElement VictimConnection, out JointElementPlacement? JointElementPlacement)
    {
        VictimConnection = this.VictimConnection;
        JointElementPlacement = this.JointElementPlacement;
    }
}
