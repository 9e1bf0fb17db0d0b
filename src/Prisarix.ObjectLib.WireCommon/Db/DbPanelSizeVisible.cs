using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;

namespace Prisarix.ObjectLib.WireCommon.Db
{
    /// <summary>
    /// Размер слота виден у панели, которая устанавливается в слот стойки, а не стационарно.
    /// </summary>
    public sealed class DbPanelSizeVisible : IFilterPropertyProvider
    {
        /// <summary>
        /// Создаёт правило для панели.
        /// </summary>
        public DbPanelSizeVisible(IDbScsPanel panel)
        {
            Guard.ThrowIf.Argument.IsNull(panel, nameof(panel));
            this._panel = panel;
        }

        /// <inheritdoc />
        public bool Visible => this._panel.InstallationType != DeviceInstallationType.Stationary;

        private readonly IDbScsPanel _panel;
    }
}
