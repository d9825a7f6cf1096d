/*
 * Runs a delegate and passes any exception to Handle instead of letting it escape. There are sync
 * and async versions, with or without a result.
 */
using System;
using System.Threading.Tasks;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;

namespace Assistant.Wrappers
{
	public static class SafeExecutionWrapper
	{
		public static async Task WrapAsync(Func<Task> wrappingFunc)
		{
			try
			{
				await wrappingFunc();
			}
			catch (HandledException ex)
			{
				// Because HandledException has its own catch, Handle is bound against that static
				// type rather than against Exception.
				ex.Handle();
			}
			catch (Exception ex)
			{
				ex.Handle();
			}
		}

		public static async Task<TResult> WrapAsync<TResult>(Func<Task<TResult>> wrappingFunc)
		{
			try
			{
				return await wrappingFunc();
			}
			catch (HandledException ex)
			{
				ex.Handle();
			}
			catch (Exception ex)
			{
				ex.Handle();
			}

			// This line is reached only after an exception was caught, and the caller gets
			// default: for example null for a reference type or 0 for int.
			return default(TResult);
		}

		public static void Wrap(Action action)
		{
			try
			{
				action();
			}
			catch (HandledException ex)
			{
				ex.Handle();
			}
			catch (Exception ex)
			{
				ex.Handle();
			}
		}

		public static void Wrap<T>(Action<T> action, T parameter)
		{
			try
			{
				action(parameter);
			}
			catch (HandledException ex)
			{
				ex.Handle();
			}
			catch (Exception ex)
			{
				ex.Handle();
			}
		}
	}
}
