using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

using System.Collections.Immutable;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor;

/// <summary>
/// Названия плат, стоящих на портах прибора шаблона, и то, принимает ли прибор платы.
/// </summary>
internal sealed record PortModules
{
    /// <summary>
    /// Нет ни названий, ни плат.
    /// </summary>
    public static PortModules None { get; } = new PortModules(_ => [], false);

    /// <param name="TitlesOn">
    /// Названия плат, стоящих на порту прибора.
    /// </param>
    /// <param name="TakesModules">
    /// Принимает ли прибор платы в составе.
    /// </param>
    public PortModules(Func<DevicePort<AsuTemplateConnection>, ImmutableArray<string>> TitlesOn,
        bool TakesModules)
    {
        this.TitlesOn = TitlesOn;
        this.TakesModules = TakesModules;
    }

    /// <summary>
    /// Названия плат, стоящих на порту прибора.
    /// </summary>
    public Func<DevicePort<AsuTemplateConnection>, ImmutableArray<string>> TitlesOn { get; init; }

    /// <summary>
    /// Принимает ли прибор платы в составе.
    /// </summary>
    public bool TakesModules { get; init; }

    /// <summary>
    /// Названия плат прибора по тем портам, на которых они стоят.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// Если не указан прибор.
    /// </exception>
    public static PortModules Of(ControllerLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit> controller)
    {
        // The returned delegate captures the controller, so titles are read from that layout each
        // time a port is asked.
        Guard.ThrowIf.Argument.IsNull(controller);
        // Titles come in the order ModulesOn yields the modules for the port id, and a port
        // without modules gives an empty list.
        return new PortModules(port => controller.ModulesOn(port.Id)
            .Select(module => module.Unit.Title).ToImmutableArray(), controller.TakesModules);
    }
}
