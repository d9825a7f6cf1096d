/*
 * Shows a person block in a transport document: a section title from the view model, then a name
 * and two phone numbers. Each of those is shown as a localized heading above its value. InitView
 * caches seven text views, and CreateBindingSet binds them one to one.
 */
using Android.Views;
using Android.Widget;
using Assistant.Droid.Decorators;
using Assistant.Droid.Extensions;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Details
{
    public class PersonViewHolder : BindableViewHolder<PersonItemViewModel>
    {
        /// <summary>
        /// The title comes from the view model. The other fields come in heading and value pairs.
        /// </summary>
        private TextView _titleTextView;
        private TextView _nameTitleTextView;
        private TextView _nameTextView;
        /// <summary>
        /// The phone fields are numbered from 0, while the localization keys and view model
        /// properties are numbered from 1. So _phone0 pairs with ClientPhone1 and PersonPhone1, and
        /// _phone1 pairs with ClientPhone2 and PersonPhone2.
        /// </summary>
        private TextView _phone0TitleTextView;
        private TextView _phone0TextView;
        private TextView _phone1TitleTextView;
        private TextView _phone1TextView;
        
        #region Lifecycle

        public PersonViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership) { }

        public PersonViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

        #endregion

        /// <summary>
        /// Each id must exist in the inflated layout, or the matching field stays null.
        /// </summary>
        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.tvTitle);
            _nameTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tvNameTitle);
            _nameTextView = itemView.FindViewById<TextView>(Resource.Id.tvName);
            _phone0TitleTextView = itemView.FindViewById<TextView>(Resource.Id.tvPhone0Title);
            _phone0TextView = itemView.FindViewById<TextView>(Resource.Id.tvPhone0);
            _phone1TitleTextView = itemView.FindViewById<TextView>(Resource.Id.tvPhone1Title);
            _phone1TextView = itemView.FindViewById<TextView>(Resource.Id.tvPhone1);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<PersonItemViewModel>, PersonItemViewModel> itemSet)
        {
            // Unlike the other headings, the section title is a view model value rather than a
            // localization key. This lets the same holder label different people.
            itemSet.Bind(_titleTextView)
                .To(vm => vm.SectionTitle);

            itemSet.Bind(_nameTitleTextView)
                .ToLocalizationId("DocumentClientName");

            itemSet.Bind(_nameTextView)
                .To(vm => vm.PersonName);

            itemSet.Bind(_phone0TitleTextView)
                .ToLocalizationId("ClientPhone1");

            itemSet.Bind(_phone0TextView)
                .To(vm => vm.PersonPhone1);

            itemSet.Bind(_phone1TitleTextView)
                .ToLocalizationId("ClientPhone2");

            itemSet.Bind(_phone1TextView)
                .To(vm => vm.PersonPhone2);
        }
    }
}
