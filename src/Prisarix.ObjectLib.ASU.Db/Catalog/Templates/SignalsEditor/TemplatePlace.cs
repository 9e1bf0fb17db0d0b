namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor;

/// <summary>A place in the links tree to hang a device at: a port of a controller or a module.</summary>
internal readonly record struct TemplatePlace(DbAsuNodeTemplateUnit Device, int PortId);
