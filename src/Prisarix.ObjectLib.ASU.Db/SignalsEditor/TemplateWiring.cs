#nullable enable

using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Wiring.Drop;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
/// Соединение и отключение сигналов шаблона без привязки к дереву и форме.
/// </summary>
public sealed class TemplateWiring
{
    private readonly TemplateDraft _draft;

    public TemplateWiring(TemplateDraft draft)
    {
        Guard.ThrowIf.Argument.IsNull(draft);
        _draft = draft;
    }

    /// <summary>Куда лягут сигналы, если их навесить на порт устройства.</summary>
    public DropPlan<AsuTemplateConnection, DbAsuNodeTemplateUnit> PreviewConnect(
        ImmutableArray<AsuTemplateConnection> signals,
        DbAsuNodeTemplateUnit device,
        int portId)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        // Builds the plan exactly as Connect does, so the preview matches what will be written.
        return PlanConnect(signals, device, portId);
    }

    /// <summary>
    /// Навешивает сигналы на порт устройства. Возвращает план, по которому
    /// записаны связи, — тот же, что даёт <see cref="PreviewConnect"/>.
    /// </summary>
    public DropPlan<AsuTemplateConnection, DbAsuNodeTemplateUnit> Connect(
        ImmutableArray<AsuTemplateConnection> signals,
        DbAsuNodeTemplateUnit device,
        int portId)
    {
        Guard.ThrowIf.Argument.IsNull(device);

        // If no layout holds the device, the plan is Nowhere and no moves are written.
        var plan = PlanConnect(signals, device, portId);

        // Порядок считают по всем связям шаблона, а не по подключаемым
        // сигналам: иначе первый же сигнал получил бы 0, а прежний нулевой
        // остался бы рядом с ним.
        var orders = new PortOrders(_draft.Links.Select(link => (link.DeviceUnitId, link.PortId, link.SortOrder)));

        foreach (var move in plan.Moves)
        {
            // Links are keyed by train and unit. Setting a link for a signal that is already
            // linked replaces its old link.
            var (trainId, unitId) = TemplateDraft.KeyOf(move.Signal);
            _draft.SetLink(new TemplateLink(
                trainId,
                unitId,
                move.Host.UnitId,
                move.PortId,
                orders.Next(move.Host.UnitId, move.PortId)));
        }

        return plan;
    }

    /// <summary>
    /// Сколько из выделенных сигналов подключено, то есть будет отключено.
    /// </summary>
    public int PreviewDisconnect(ImmutableArray<AsuTemplateConnection> signals) =>
        signals.Select(TemplateDraft.KeyOf).Distinct().Count(_draft.HasLink);

    /// <summary>
    /// Отключает выделенные сигналы и возвращает, сколько связей было снято.
    /// </summary>
    public int Disconnect(ImmutableArray<AsuTemplateConnection> signals) =>
        signals.Select(TemplateDraft.KeyOf).Distinct().Count(_draft.RemoveLink);

    /// <summary>
    /// The layout that holds the device decides the placement. A device no layout holds gets the
    /// Nowhere plan.
    /// </summary>
    private DropPlan<AsuTemplateConnection, DbAsuNodeTemplateUnit> PlanConnect(
        ImmutableArray<AsuTemplateConnection> signals,
        DbAsuNodeTemplateUnit device,
        int portId) =>
        _draft.Layout.Holding(device)?.PlanDrop(signals, device, DropAim.OnPort(portId), TemplateDraft.KeyOf) ??
        DropPlan<AsuTemplateConnection, DbAsuNodeTemplateUnit>.Nowhere(signals, TemplateDraft.KeyOf);
}
