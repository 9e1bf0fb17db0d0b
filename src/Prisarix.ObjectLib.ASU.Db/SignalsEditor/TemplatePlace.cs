using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor
{
  /// <summary>Place on a template unit: the unit and its port.</summary>
  internal readonly record struct TemplatePlace(DbAsuNodeTemplateUnit Device, int PortId);
}
