/*
 * A progress tracker that turns a raw value measured against a fixed Total into a Percentage,
 * which bindings observe through MvvmCross property change notifications. SetValue validates the
 * value and reports bad input through Handle rather than throwing. Through SetValue the Percentage
 * only ever rises, and the optional message is logged on each rise.
 */
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using MvvmCross.ViewModels;
using System;

namespace RENRILIO.Common
{
    public class Progress : MvxNotifyPropertyChanged
    {
        private const double DefaultTotalValue = 100;
        private ushort percentage;
        /// <summary>
        /// Static, so every Progress instance shares this one lock.
        /// </summary>
        private static readonly object lockObject = new object();

        public Progress(double total = DefaultTotalValue, double value = 0)
        {
            try
            {
                if (total < 0)
                    throw new ArgumentException("Progress total value can't be less than 0!",
                        nameof(total));
            }
            catch (ArgumentException ex)
            {
                ex.Handle();
                // A negative total is handled and replaced by 100, so construction still
                // completes.
                total = DefaultTotalValue;
            }

            this.Total = total;
            // An out-of-range initial value is handled inside SetValue and leaves Percentage at 0.
            SetValue(value);
        }

        public double Total { get; }

        public ushort Percentage
        {
            get => percentage;
            set => SetProperty(ref percentage, value);
        }

        public void SetValue(double value, string progressMessage = null)
        {
            lock (lockObject)
            {
                try
                {
                    if (value < 0)
                        throw new ArgumentException("Progress value can't be less than 0!",
                            nameof(value));

                    if (value > Total)
                        throw new ArgumentException("Progress value can't be greater than total progress value!",
                            nameof(value));

                    var percentage = value.CalculatePercentage(Total);

                    // Rejects a calculated result above 100 even when value itself lies within
                    // Total.
                    if (percentage > DefaultTotalValue)
                    {
                        throw new ArgumentOutOfRangeException(nameof(value), "Progress percentage can't be more than 100% !");
                    }

                    // An equal or lower result returns without notifying or logging, so Percentage
                    // never goes down through SetValue.
                    if (percentage <= Percentage)
                        return;

                    Percentage = percentage;
                    RenrilioLogger.Info<Progress>(progressMessage ?? string.Empty);
                }
                catch (Exception e)
                {
                    e.Handle();
                }
            }
        }

        public void Reset()
        {
            // Writes the backing field directly, bypassing SetProperty, so no PropertyChanged is
            // raised for the reset.
            percentage = 0;
        }
    }
}
