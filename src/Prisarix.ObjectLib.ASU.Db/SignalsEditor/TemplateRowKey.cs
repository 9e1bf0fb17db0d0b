/*
 * Identifies a tree row by its type, unit, id and kind.
 */
#nullable enable

using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

public readonly record struct TemplateRowKey(System.Type? Row, int UnitId, int Id, PortKind? Kind);
