using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Record struct: equality compares From, To and TrunkLength by value. The `in` parameters pass the
/// connection points by read-only reference.
/// </summary>
internal readonly record struct JointElementConnectionsAndTrunk
{
    public JointElementConnectionsAndTrunk(
        in ConnectionPointParameters From,
        in ConnectionPointParameters To,
        Distance TrunkLength
    )
    {
        (this.From, this.To, this.TrunkLength) = (From, To, TrunkLength);
    }

    public ConnectionPointParameters From { get; init; }

    public ConnectionPointParameters To { get; init; }

    public Distance TrunkLength { get; init; }

    public void Deconstruct(out ConnectionPointParameters From, out ConnectionPointParameters To, out Distance TrunkLength)
    {
        (From, To, TrunkLength) = (this.From, this.To, this.TrunkLength);
    }
}

/// <summary>
/// Состояние стыкового элемента, соединяющего трассу.
/// </summary>
public readonly record struct JointElementPlacement
{
    /// <summary>
    /// Deconstruct yields values in constructor order: fixed element, victim offset, trace offset.
    /// </summary>
    public JointElementPlacement(
        AxialJointElement FixedJointElement,
        SpaceVector OffsetForVictimTrace,
        SpaceVector OffsetForTrace
    )
    {
        (this.FixedJointElement, this.OffsetForVictimTrace, this.OffsetForTrace) = (FixedJointElement, OffsetForVictimTrace, OffsetForTrace);
    }

    /// <summary>
    /// Совмещённый и зафиксированный стыковой элемент.
    /// </summary>
    /// <remarks>
    /// Одна точка равна его началу. Начало стыкового элемента совмещено с коннектором-соседом трассы-жертвы.
    /// </remarks>
    public AxialJointElement FixedJointElement { get; init; }

    /// <summary>
    /// Смещение начала трассы-жертвы в пространстве, необходимое для соединения со стыковым элементом.
    /// </summary>
    public SpaceVector OffsetForVictimTrace { get; init; }

    /// <summary>
    /// Смещение начала трассы в пространстве, необходимое для соединения со стыковым элементом.
    /// Это смещение после разворота трассы в сторону стыкового элемента.
    /// </summary>
    public SpaceVector OffsetForTrace { get; init; }

    /// <summary>
    /// The placement code uses this element's To connector as the outlet the new segment attaches
    /// to and orients against.
    /// </summary>
    public JointElement JointElement => FixedJointElement.JointElement;

    public void Deconstruct(out AxialJointElement FixedJointElement, out SpaceVector OffsetForVictimTrace,
        out SpaceVector OffsetForTrace)
    {
        (FixedJointElement, OffsetForVictimTrace, OffsetForTrace) =
            (this.FixedJointElement, this.OffsetForVictimTrace, this.OffsetForTrace);
    }
}
