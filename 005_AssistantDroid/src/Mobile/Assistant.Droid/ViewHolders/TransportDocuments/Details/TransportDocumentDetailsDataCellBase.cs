/*
 * Abstract base for expandable transport-document detail rows whose hidden section is a
 * three-column grid of caption and value pairs. InitView inflates the shared three-column layout
 * into the expandable container and caches its six text views. It exposes them through protected
 * properties so each subclass can bind its own captions and values.
 */
using System;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Details
{
    public abstract class TransportDocumentDetailsDataCellBase<T> : Abstract.ExpandableArrowViewHolder<T>
        where T : BaseTransportDocumentsExpandableItemViewModel
    {
        private TextView _title0TextView;
        private TextView _value0TextView;
        private TextView _title1TextView;
        private TextView _value1TextView;
        private TextView _title2TextView;
        private TextView _value2TextView;

        public TransportDocumentDetailsDataCellBase(IntPtr handle, Android.Runtime.JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        public TransportDocumentDetailsDataCellBase(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        /// <summary>
        /// These give subclasses read-only access to the views; they are set by InitView and are
        /// null before it runs.
        /// </summary>
        protected TextView Title0TextView => _title0TextView;
        protected TextView Value0TextView => _value0TextView;
        protected TextView Title1TextView => _title1TextView;
        protected TextView Value1TextView => _value1TextView;
        protected TextView Title2TextView => _title2TextView;
        protected TextView Value2TextView => _value2TextView;

        protected override void InitView(View itemView)
        {
            // The base InitView runs first. ExpandableContainer and InflateExpandableView come
            // from the base class, and the lookups below search only that container, so they must
            // follow the inflation.
            base.InitView(itemView);

            InflateExpandableView(Resource.Layout.transport_document_cell_data_3_columns);

            _title0TextView = ExpandableContainer.FindViewById<TextView>(Resource.Id.value0_title_text_view);
            _value0TextView = ExpandableContainer.FindViewById<TextView>(Resource.Id.value0_value_text_view);
            _title1TextView = ExpandableContainer.FindViewById<TextView>(Resource.Id.value1_title_text_view);
            _value1TextView = ExpandableContainer.FindViewById<TextView>(Resource.Id.value1_value_text_view);
            _title2TextView = ExpandableContainer.FindViewById<TextView>(Resource.Id.value2_title_text_view);
            _value2TextView = ExpandableContainer.FindViewById<TextView>(Resource.Id.value2_value_text_view);
        }
    }
}
