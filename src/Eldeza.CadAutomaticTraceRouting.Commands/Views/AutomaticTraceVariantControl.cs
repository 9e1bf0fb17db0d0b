using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Eldeza.CadAutomaticTraceRouting.Commands.Views {
	public sealed class AutomaticTraceVariantControl : UserControl, IComponentConnector {
		private bool _contentLoaded;

		public AutomaticTraceVariantControl() {
			InitializeComponent();
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "10.0.14.0")]
		public void InitializeComponent() {
			if(_contentLoaded) {
				return;
			}

			_contentLoaded = true;
			var resourceLocater = new Uri("/Eldeza.CadAutomaticTraceRouting.Commands;component/views/automatictracevariantcontrol.xaml", UriKind.Relative);
			System.Windows.Application.LoadComponent(this, resourceLocater);
		}
		[GeneratedCode("PresentationBuildTasks", "10.0.14.0"), DebuggerNonUserCode]
		internal Delegate _CreateDelegate(Type delegateType, string handler) {
			return Delegate.CreateDelegate(delegateType, this, handler);
		}
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "10.0.14.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target) {
			_contentLoaded = true;
		}
	}
}
