/*
 * Offers selectable time ranges for a section property and writes the chosen range back into the
 * property entity. The choices depend on the section's "Date" and "DeliveryTypeId" calc-scope
 * properties. They are rebuilt at construction and on each section info update, but only when
 * either input changed. GetValues finds the interval set for the delivery type, keeps that day's
 * entries, and either returns their ranges or splits one range into time-step slots.
 */
using Assistant.Data;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Enums.Services;
using Assistant.Extensions;
using Assistant.Messages.Services;
using RENRILIO.Localization.Facades;
using RENRILIO.Messengers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assistant.ViewModel.TransportDocuments.Editing.Items
{
    public class TimeSectionPropertyItemViewModel : SectionPropertyItemViewModel
    {
        private readonly CategorySectionEntity _categorySectionEntity;
        /// <summary>
        /// Holds PropertyEntity.Value as a range, or null when the stored value is of another type.
        /// </summary>
        private DateTimeOffsetRange _selectedValue;

        /// <summary>
        /// These hold the inputs Values was last built from, so UpdateDefaultValues can skip
        /// rebuilding when neither changed.
        /// </summary>
        private DateTimeOffset? _selectedDate;
        private long? _deliveryTypeId;

        public TimeSectionPropertyItemViewModel(
            CategorySectionEntity categorySectionEntity,
            SectionPropertyEntity propertyEntity,
            ILocalizationFacade localizationFacade,
            IMessenger messenger,
            List<CategoryConditionEntity> conditions,
            bool ignoreEmptyConditionsBeforeFirstUpdate)
            : base(
                  propertyEntity,
                  localizationFacade,
                  messenger,
                  conditions,
                  ignoreEmptyConditionsBeforeFirstUpdate)
        {
            _categorySectionEntity = categorySectionEntity;
            _selectedValue = PropertyEntity.Value as DateTimeOffsetRange;
            // Values is set here because the first UpdateDefaultValues call returns early when
            // both inputs are still null.
            Values = new List<DateTimeOffsetRange>();
            UpdateDefaultValues();
        }

        public List<DateTimeOffsetRange> Values { get; private set; }

        public string Value => SelectedValue?.ToString() ?? string.Empty;

        public DateTimeOffsetRange SelectedValue
        {
            get => _selectedValue;
            set
            {
                // Only a real change stores the range into the entity and raises the Value and
                // info notifications.
                if (SetProperty(ref _selectedValue, value, () => RaisePropertyChanged(() => Value)))
                {
                    PropertyEntity.Value = _selectedValue;
                    RaiseInfoPropertyChanged();
                }
            }
        }

        protected override void OnServiceDocumentSectionInfoUpdated(ServiceDocumentsSectionInfoUpdatedMessage obj)
        {
            base.OnServiceDocumentSectionInfoUpdated(obj);
            UpdateDefaultValues();
        }

        private void UpdateDefaultValues()
        {
            DateTimeOffset? fromDate = null;
            long? deliveryTypeId = null;

            var datePopertyEntity = _categorySectionEntity.GetProperty("Date", ServicesScope.Calc);
            if (!string.IsNullOrWhiteSpace(datePopertyEntity?.Value?.ToString()))
            {
                // The value is parsed from its string form, and only the date part is kept.
                var date = DateTimeOffset.Parse(datePopertyEntity.Value.ToString());
                fromDate = date.Date;
            }

            var deliveryTypePopertyEntity = _categorySectionEntity.GetProperty("DeliveryTypeId", ServicesScope.Calc);
            if (deliveryTypePopertyEntity?.Value is long val)
            {
                deliveryTypeId = val;
            }

            // Both fields start null, so an unset date and delivery type leaves Values untouched.
            if (fromDate == _selectedDate && deliveryTypeId == _deliveryTypeId)
                return;

            _selectedDate = fromDate;
            _deliveryTypeId = deliveryTypeId;

            // The selection is reloaded from the entity, so UpdateValues matches against the
            // stored range.
            _selectedValue = PropertyEntity.Value as DateTimeOffsetRange;
            UpdateValues();
        }

        private void UpdateValues()
        {
            Values = GetValues();
            // A new option with the same From and To keeps the selection. Otherwise the first
            // option is taken, or null when the list is empty. The setter writes the result back
            // to the entity.
            SelectedValue = Values.FirstOrDefault(x => x.From == SelectedValue?.From && x.To == SelectedValue?.To) ?? Values.FirstOrDefault();
            RaisePropertyChanged(nameof(Values));
        }

        private List<DateTimeOffsetRange> GetValues()
        {
            if (!_selectedDate.HasValue)
            {
                return new List<DateTimeOffsetRange>();
            }

            var deliveryTypeInterval = _categorySectionEntity.Intervals?.FirstOrDefault(x => x.DeliveryTypeId == _deliveryTypeId);
            if (deliveryTypeInterval == null)
            {
                return new List<DateTimeOffsetRange>();
            }

            var intervals = deliveryTypeInterval.DeliveryIntervals
                .Where(x => x.Date.Date == _selectedDate.Value.Date)
                .ToArray();

            // If any interval on the day has no step, the day's ranges are offered as they are.
            if (intervals.Any(x => x.TimeStep is null))
            {
                return intervals.Select(date => date.Range)
                    .ToList();
            }

            // Otherwise only the first interval is split.
            var interval = intervals.FirstOrDefault();
            if (interval == null || interval.TimeStep is null)
            {
                return new List<DateTimeOffsetRange>();
            }

            var values = new List<DateTimeOffsetRange>();
            // The end is inclusive. For example, 10:00 to 11:00 with a 30-minute step yields
            // 10:00, 10:30 and 11:00.
            for (DateTimeOffset i = interval.Range.From; i <= interval.Range.To; i = i.Add(interval.TimeStep.Value))
            {
                // Each slot is a single instant, so From equals To.
                values.Add(new DateTimeOffsetRange(i, i, "HH:mm"));
            }

            return values;
        }
    }
}
