using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.Platform.Localization;
using System;
using System.Collections.Immutable;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor
{
    /// <summary>Строка таблицы связей: сигнал шаблона с порядковым и устройством.</summary>
    /// <remarks>Номер прибора меняется не правкой таблицы, а перетаскиванием сигнала на вкладке
    /// «Порты», поэтому он только видим.</remarks>
    public sealed class TemplateLinkRow : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>Имя сигнала: правится в таблице.</summary>
        private string _name;

        /// <summary>Диапазон сигнала: правится в таблице.</summary>
        private string _range;

        /// <summary>Прибор, на котором сигнал: меняется на вкладке «Порты», в таблице только вид.</summary>
        private string _controller = string.Empty;

        /// <summary>Порт сигнала: меняется на вкладке «Порты», в таблице только вид.</summary>
        private string _port = string.Empty;

        /// <summary>
        /// Создает строку таблицы.
        /// </summary>
        /// <param name="signal">Сигнал шаблона.</param>
        /// <param name="text">Имя и диапазон, выбранные по языку локализации.</param>
        /// <exception cref="ArgumentNullException"/>
        public TemplateLinkRow(AsuTemplateConnection signal, AsuSignalText text)
        {
            ThrowIf.Argument.IsNull(text);

            Signal = signal;
            // Name and range start from the localized text; later edits only change this row.
            _name = text.Name;
            _range = text.Range;
        }

        /// <inheritdoc/>
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        /// <summary>Сигнал шаблона.</summary>
        public AsuTemplateConnection Signal { get; }

        /// <summary>Позиция.</summary>
        public string Position => Signal.Unit.Position;

        /// <summary>Устройство сигнала.</summary>
        public string Device => Signal.Device.DbName;

        /// <summary>Шлейф щита.</summary>
        public string Connection => Signal.Connection.TrainName;

        /// <summary>Тип шлейфа.</summary>
        public string ConnectionType => Signal.Connection.ConnectionType().DisplayTitle();

        /// <summary>Контроллер: пустой, пока сигнал не подключен.</summary>
        public string Controller => _controller;

        /// <summary>Номер порта: пустой, пока сигнал не подключен.</summary>
        public string Port => _port;

        /// <summary>Имя сигнала.</summary>
        /// <exception cref="ArgumentNullException"/>
        public string Name
        {
            get => _name;
            set
            {
                ThrowIf.Argument.IsNull(value);

                // Setting an equal value raises no PropertyChanged, so the table is not redrawn
                // needlessly.
                if (_name == value)
                {
                    return;
                }

                _name = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Name)));
            }
        }

        /// <summary>Диапазон сигнала.</summary>
        /// <exception cref="ArgumentNullException"/>
        public string Range
        {
            get => _range;
            set
            {
                ThrowIf.Argument.IsNull(value);

                // Same rule as Name: an unchanged range raises no event.
                if (_range == value)
                {
                    return;
                }

                _range = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Range)));
            }
        }

        /// <summary>Приписывает строке место сигнала на плане и обновляет таблицу.</summary>
        /// <remarks>Вызывает вкладка «Порты», когда сигнал перетаскивают.</remarks>
        internal void ShowPlace(string controller, string port)
        {
            ThrowIf.Argument.IsNull(controller);
            ThrowIf.Argument.IsNull(port);

            // Controller and port are checked apart, so only the value that changed raises
            // PropertyChanged.
            if (_controller != controller)
            {
                _controller = controller;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Controller)));
            }

            if (_port != port)
            {
                _port = port;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Port)));
            }
        }
    }

    /// <summary>Диалоги редактора связей шаблона: выбор модуля и предупреждения.</summary>
    public sealed class TemplateLinksDialogs : ITemplateLinksDialogs
    {
        /// <summary>Двусторонний источник данных базы.</summary>
        private readonly IDataSource _dataSource;

        /// <summary>Окна сообщений.</summary>
        private readonly IMessageBox _messageBox;

        /// <summary>
        /// Создает фабрику диалогов.
        /// </summary>
        /// <param name="dataSource">Двусторонний источник данных базы.</param>
        /// <param name="messageBox">Окна сообщений.</param>
        /// <exception cref="ArgumentNullException"/>
        public TemplateLinksDialogs(IDataSource dataSource, IMessageBox messageBox)
        {
            ThrowIf.Argument.IsNull(dataSource);
            ThrowIf.Argument.IsNull(messageBox);

            _dataSource = dataSource;
            _messageBox = messageBox;
        }

        /// <inheritdoc/>
        /// <remarks>
        /// Общее с оконным редактором выбор и заготовка; заготовку сохраняет уже редактор:
        /// это вид модуля, одинаковый в наборах шаблона.
        /// </remarks>
        public DbOpsDevice? PickModule(ImmutableArray<Type> tables, Func<DbOpsDevice, bool> fits,
            Action<DbOpsDevice> prepareNew)
        {
            // Both delegates are required; the table list is passed on as it is.
            ThrowIf.Argument.IsNull(fits);
            ThrowIf.Argument.IsNull(prepareNew);

            // The new module is prepared by prepareNew but saved by the editor, not by the picker.
            return ModulePicker.PickModule(_dataSource, tables, fits, prepareNew);
        }

        /// <inheritdoc/>
        public void ShowWarning(string message)
        {
            ThrowIf.Argument.IsNull(message);

            // Every warning uses the same localized caption and only an OK button.
            _messageBox.Show(message, AsuDbLocalizationDictionary.СигналыШаблона.GetLocalizedString(),
                MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
