/*
 * Runs a delegate and passes any exception it throws to ThrowThenHandle, optionally swapping it
 * for a more specific exception first.
 */
using RENRILIO.Extensions;
using System;

namespace RENRILIO.Common
{
    public static class Helpers
    {
        public static void HandleIfThrows(Action action, Func<Exception, Exception> exceptionFunc = null)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // exceptionFunc may map the caught exception; returning null keeps the original,
                // so a mapper that only translates one exception type leaves all others untouched.
                var specificEx = exceptionFunc != null ? exceptionFunc(ex) : null;

                if (specificEx != null)
                    specificEx.ThrowThenHandle();
                else
                    ex.ThrowThenHandle();
            }
        }

        public static TRollbackValue HandleIfThrows<TRollbackValue>(Func<TRollbackValue> func,
            TRollbackValue rollbackValue = default, Func<Exception, Exception> exceptionFunc = null)
        {
            try
            {
                return func();
            }
            catch (Exception ex)
            {
                var specificEx = exceptionFunc != null ? exceptionFunc(ex) : null;

                if (specificEx != null)
                    specificEx.ThrowThenHandle();
                else
                    ex.ThrowThenHandle();

                // Reached once ThrowThenHandle returns; the caller then gets rollbackValue, which
                // is default(TRollbackValue) unless given.
                return rollbackValue;
            }
        }
    }
}
