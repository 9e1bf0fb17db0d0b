using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.Platform.Localization;
using System.Collections.Immutable;
using System;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
/// ذ،ذ؟ذ¾رپذ¾ذ± ذ؟ذ¾ذ؛ذ°ذ·ذ°ر‚رŒ ذ´ذ¸ذ°ذ»ذ¾ذ³ ذ½ذ° ذ¼ذ¾ذ´رƒذ»رŒ: ذ؟ذ¸ر†ذ؛ذµر€.
/// </summary>
public sealed class TemplateLinksDialogs : ITemplateLinksDialogs
{
	private readonly IDataSource _dataSource;
	private readonly IMessageBox _messageBox;

	/// <summary>
	/// ذ¡ذ¾ذ·ذ´ذ°ر‘ر‚ ذ´ذ¸ذ°ذ»ذ¾ذ³ ذ½ذ°ذ´ ذ¸رپر‚ذ¾ر‡ذ½ذ¸ذ؛ذ¾ذ¼ ذ¸ ذ¾ذ؛ذ½ذ¾ذ¼ ذ؟ر€ذ¸ذ»ذ¾ذ¶ذµذ½ذ¸رڈ.
	/// </summary>
	public TemplateLinksDialogs(IDataSource dataSource, IMessageBox messageBox)
	{
		Guard.ThrowIf.Argument.IsNull(dataSource);
		Guard.ThrowIf.Argument.IsNull(messageBox);

		_dataSource = dataSource;
		_messageBox = messageBox;
	}

	/// <summary>
	/// ذ”ذ°رپر‚ ذ²ر‹ذ±ر€ذ°ر‚رŒ ذ¼ذ¾ذ´رƒذ»رŒ, رڈذ²ذ»رڈرژر‰ذ¸رپرڈ ر‚ذ¸ذ؟ذ¾ذ¼ ذ؟ذ¾ر€ر‚ذ° ي¤ bâ€¦d-ذک ذ² tables, ذ؟ذ¾ذ´رˆذ¸ذ؛ي„ذ±ذ½ذ½ذ¾ذ¼رƒ fits.
	/// </summary>
	public DbOpsDevice? PickModule(ImmutableArray<Type> tables, Func<DbOpsDevice, bool> fits, Action<DbOpsDevice> prepareNew)
	{
		// tables is a struct array and is passed on as is; only the delegates are null-checked.
		Guard.ThrowIf.Argument.IsNull(fits);
		Guard.ThrowIf.Argument.IsNull(prepareNew);

		return ModulePicker.PickModule(_dataSource, tables, fits, prepareNew);
	}

	/// <summary>
	/// ذ‍رپر‚ذ¾ذ²ذ»رڈذµر‚ رˆذ؛ذ¾ذ¹ ذ¿رƒرپر‚ر‹ذµ رپذ¸ذ³ذ½ذ°ذ»ر‹ رˆذ°ذ±ذ»ذ¾ذ½ذ°.
	/// </summary>
	public void ShowWarning(string message)
	{
		Guard.ThrowIf.Argument.IsNull(message);

		// The caption is always the localized template-signals title; only the message text
		// varies.
		_messageBox.Show(
			message,
			AsuDbLocalizationDictionary.СигналыШаблона.GetLocalizedString(),
			MessageBoxButton.OK,
			MessageBoxImage.Warning);
	}
}
