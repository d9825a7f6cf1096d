/*
 * Fills three heading and value rows of a payment section, using the text views provided by
 * TransportDocumentDetailsDataCellBase. The headings come from localization keys. The values come
 * from string properties of PaymentInfoItemViewModel.
 */
using Android.Views;
using Android.Widget;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Details
{
    public class PaymentTypeViewHolder : TransportDocumentDetailsDataCellBase<PaymentInfoItemViewModel>
    {
        #region Lifecycle

        public PaymentTypeViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership) { }

        public PaymentTypeViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

        #endregion

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<PaymentInfoItemViewModel>, PaymentInfoItemViewModel> itemSet)
        {
            // The base bindings are applied first, and the six text views used below come from the
            // base class.
            base.CreateBindingSet(itemSet);

            itemSet.Bind(Title0TextView)
                .ToLocalizationId("TransportPaymentTypeTitle");

            itemSet.Bind(Value0TextView)
                .To(vm => vm.TypeStringPresentation);

            itemSet.Bind(Title1TextView)
                .ToLocalizationId("TransportPaymentStatusTitle");

            itemSet.Bind(Value1TextView)
                .To(vm => vm.IsPaidStringPresentation);

            // The third row uses the OnlineOrderCommentTitle heading, and its value is bound to
            // PropertyName.
            itemSet.Bind(Title2TextView)
                .ToLocalizationId("OnlineOrderCommentTitle");

            itemSet.Bind(Value2TextView)
                .To(vm => vm.PropertyName);
        }
    }
}
