/*
 * Reports a property as visible only when the panel given to the constructor, which must not be
 * null, has a stationary installation type.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.OPS.Db.DbTables.PropertyVisible
{
    public sealed class DbOpsControllerBlockNameVisibility : IFilterPropertyProvider
    {
        private readonly IDbScsPanel _panel;

        public DbOpsControllerBlockNameVisibility(IDbScsPanel panel)
        {
            Guard.ThrowIf.Argument.IsNull(panel, nameof(panel));
            _panel = panel;
        }

        public bool Visible => _panel.InstallationType == DeviceInstallationType.Stationary;
    }
}
