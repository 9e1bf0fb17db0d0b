using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Markup;
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Eldeza.Core;
using Eldeza.WPF.Controls.CadInteractiveWindowBase;

namespace Eldeza.CadAutomaticTraceRouting.Commands.Views {
    /// <summary>
    ///     Логика взаимодействия для AutomaticTraceRoutingSettingsWindow.xaml
    /// </summary>
    public sealed class AutomaticTraceRoutingSettingsWindow : CadInteractiveWindowBase, IComponentConnector {
        #region Constructors

        internal AutomaticTraceRoutingSettingsWindow(
                IConcurrentAutomaticTraceRoutingViewModel automaticTraceRoutingViewModel,
                IConcurrentRootWindowHandleProvider handleProvide)
                : base(handleProvide) {
            Guard.ThrowIf.Argument.IsNull(automaticTraceRoutingViewModel, nameof(automaticTraceRoutingViewModel));
            Guard.ThrowIf.Argument.IsNull(handleProvide, nameof(handleProvide));

            InitializeComponent();

            DataContext = automaticTraceRoutingViewModel;
        }

        #endregion

        #region Methods

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "10.0.14.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }

            _contentLoaded = true;
            var resourceLocater = new Uri("/Eldeza.CadAutomaticTraceRouting.Commands;component/views/automatictraceroutingsettingswindow.xaml", UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "10.0.14.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target) {
            _contentLoaded = true;
        }

        #endregion

        #region Private Fields

        private bool _contentLoaded;

        #endregion
    }
}
