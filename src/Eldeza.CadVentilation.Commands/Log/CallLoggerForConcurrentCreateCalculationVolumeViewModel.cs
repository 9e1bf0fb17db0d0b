/*
 * Logging decorator for the calculation-volume view model. Each property access logs the call at
 * debug level, forwards it to the wrapped instance, and logs the result with the elapsed
 * milliseconds. If the wrapped call throws, the decorator logs a warning carrying the exception
 * and rethrows it. Only the setter has an argument, and it records that argument's text form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using Eldeza.CadVentilation.Commands.CalculationVolumes;
using Eldeza.CadVentilation.Commands.CalculationVolumes.CalculatedVolumeViewModels;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadVentilation.Commands.Log
	{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentCreateCalculationVolumeViewModel: IConcurrentCreateCalculationVolumeViewModel
		{
		/// <summary>
		/// The wrapped view model; every member delegates to it.
		/// </summary>
		private readonly IConcurrentCreateCalculationVolumeViewModel __item0;
		private readonly ILogger _logger;

		internal CallLoggerForConcurrentCreateCalculationVolumeViewModel(IConcurrentCreateCalculationVolumeViewModel __value,ILogger logger)
			{
			Guard.ThrowIf.Argument.IsNull(__value);
			Guard.ThrowIf.Argument.IsNull(logger);

			_logger=logger;
			__item0=__value;
			}

		public IReadOnlyList<ICalculationVolumeViewModel> ViewModels
			{
			get
				{
				// The logged name is that of the wrapped concrete type, not this proxy.
				const string methodName="Eldeza.CadVentilation.Commands.CalculationVolumes.ConcurrentCreateCalculationVolumeViewModel.get_ViewModels";
				// Getters take no arguments, so the Arguments field is logged as an empty string.
				StringBuilder sb=new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}",methodName,sb.ToString());
				Stopwatch stopwatch=Stopwatch.StartNew();
				try
					{
					IReadOnlyList<Eldeza.CadVentilation.Commands.CalculationVolumes.CalculatedVolumeViewModels.ICalculationVolumeViewModel> result=__item0.ViewModels;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,stopwatch.ElapsedMilliseconds);
					return result;
					}
				catch(Exception exc)
					{
					_logger.Warning("{MethodName} throws {@Exception}",methodName,exc);
					// A bare throw rethrows the original exception with its stack trace after the
					// warning is logged.
					throw;
					}
				}
			}

		public ICalculationVolumeViewModel? SelectedViewModel
			{
			get
				{
				const string methodName="Eldeza.CadVentilation.Commands.CalculationVolumes.ConcurrentCreateCalculationVolumeViewModel.get_SelectedViewModel";
				StringBuilder sb=new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}",methodName,sb.ToString());
				Stopwatch stopwatch=Stopwatch.StartNew();
				try
					{
					Eldeza.CadVentilation.Commands.CalculationVolumes.CalculatedVolumeViewModels.ICalculationVolumeViewModel? result=__item0.SelectedViewModel;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,stopwatch.ElapsedMilliseconds);
					return result;
					}
				catch(Exception exc)
					{
					_logger.Warning("{MethodName} throws {@Exception}",methodName,exc);
					throw;
					}
				}
			set
				{
				const string methodName="Eldeza.CadVentilation.Commands.CalculationVolumes.ConcurrentCreateCalculationVolumeViewModel.set_SelectedViewModel";
				StringBuilder sb=new StringBuilder();
				// The value is interpolated through its ToString; a null selection appears as
				// nothing after the equals sign.
				sb.Append($"Eldeza.CadVentilation.Commands.CalculationVolumes.CalculatedVolumeViewModels.ICalculationVolumeViewModel? value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}",methodName,sb.ToString());
				Stopwatch stopwatch=Stopwatch.StartNew();
				try
					{
					__item0.SelectedViewModel=value;
					stopwatch.Stop();
					// The setter returns no value, so only the elapsed time is logged.
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms",methodName,stopwatch.ElapsedMilliseconds);
					}
				catch(Exception exc)
					{
					_logger.Warning("{MethodName} throws {@Exception}",methodName,exc);
					throw;
					}
				}
			}
		}
	}
