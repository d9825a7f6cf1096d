/*
 * Wraps one WDC good as an editable row that works on the result of entity.Clone(), which Entity
 * exposes. Each text setter parses the input into the gross weight or into one of the three
 * dimensions. A dimension change also recomputes Volume. Each setter then raises notifications for
 * the value and its HasEmpty flag and calls the callback supplied in the constructor.
 */
using System;
using System.Globalization;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Extensions;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.TransportDocuments.Creating.Items
{
	#nullable enable
	public class WdcGoodPropertyItemViewModel : MvxLocalizableItemViewModel
	{
		/// <summary>
		/// The Weight setter invokes this callback only when the value actually changed; the
		/// dimension setters invoke it on every set.
		/// </summary>
		private readonly Action _updateTotalAction;

		public WdcGoodPropertyItemViewModel(ServicesWdcEntity entity, Action updateTotalAction,
			ILocalizationFacade localizationFacade) : base(localizationFacade)
		{
			Entity = entity.Clone();
			_updateTotalAction = updateTotalAction;
		}

		public ServicesWdcEntity Entity { get; }

		public string PartString =>
			 string.Format(Resources.Strings.WdcPart, Entity.GoodPart);

		public string QuantityFactor =>
			string.Format(Resources.Strings.WdcUnitsPerGoodTitle, Entity.SellPackName, Entity.Quantity);

		public string Weight
		{
			get => Entity.WeightGrossKg.ToString();
			set
			{
				// The input is normalized first and then parsed with the invariant culture; text
				// that does not parse becomes 0.
				value = value?.ToInvariantCultureStringPresentation() ?? string.Empty;
				var weight = double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands,
					CultureInfo.InvariantCulture, out var parsedWeight) ? parsedWeight : default;
				// An unchanged weight returns early, so it raises no notifications and does not
				// call the callback.
				if (Entity.WeightGrossKg.Equals(weight))
				{
					return;
				}

				Entity.WeightGrossKg = weight;
				// When the weight becomes 0, Weight itself is not re-raised; only HasEmptyWeight
				// is.
				if (!weight.Equals(0))
				{
					RaisePropertyChanged();
				}

				RaisePropertyChanged(nameof(HasEmptyWeight));
				_updateTotalAction();
			}
		}
		
		public bool HasEmptyWeight => string.IsNullOrWhiteSpace(Weight) || this.Entity.WeightGrossKg.Equals(0);
		
		public string Width
		{
			get => Entity.Width.ToString(CultureInfo.InvariantCulture);
			set
			{
				// Input rejected by NotNullNorEmpty becomes 0. Other text goes to int.Parse with
				// the current culture, which throws on non-numeric input such as "12.5".
				var width = value.NotNullNorEmpty() ? int.Parse(value) : default;
				Entity.Width = width;
				UpdateVolume();
				if (!width.Equals(default))
				{
					RaisePropertyChanged();
				}

				RaisePropertyChanged(nameof(HasEmptyWidth));
				_updateTotalAction();
			}
		}
		
		public bool HasEmptyWidth => string.IsNullOrWhiteSpace(Width) || this.Entity.Width.Equals(default);

		public string Length
		{
			get => Entity.Length.ToString(CultureInfo.InvariantCulture);
			set
			{
				var length = value.NotNullNorEmpty() ? int.Parse(value) : default;
				Entity.Length = length;
				UpdateVolume();
				if (!length.Equals(default))
				{
					RaisePropertyChanged();
				}
				
				RaisePropertyChanged(nameof(HasEmptyLength));
				_updateTotalAction();
			}
		}
		
		public bool HasEmptyLength => string.IsNullOrWhiteSpace(Length) || this.Entity.Length.Equals(default);

		public string Height
		{
			get => Entity.Height.ToString(CultureInfo.InvariantCulture);
			set
			{
				var height = value.NotNullNorEmpty() ? int.Parse(value) : default;
				Entity.Height = height;
				UpdateVolume();
				if (!height.Equals(default))
				{
					RaisePropertyChanged();
				}

				RaisePropertyChanged(nameof(HasEmptyHeight));
				_updateTotalAction();
			}
		}
		
		public bool HasEmptyHeight => string.IsNullOrWhiteSpace(Height) || this.Entity.Height.Equals(default);
		
		public decimal Volume => Entity.Volume;

		/// <summary>
		/// Decimal arithmetic keeps the product from overflowing: 2000 × 2000 × 2000 =
		/// 8,000,000,000 exceeds int. Dimensions of 1000 × 1000 × 1000 give a Volume of 1.
		/// </summary>
		private void UpdateVolume() => Entity.Volume = (decimal)Entity.Width
		 * (decimal)Entity.Length
		 * (decimal)Entity.Height
		 / 1000000000;

	}
}
