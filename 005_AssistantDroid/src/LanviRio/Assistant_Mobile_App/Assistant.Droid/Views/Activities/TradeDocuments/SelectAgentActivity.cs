/*
 * Shows a searchable, paged list of agents to pick from, reusing the organisation-selection
 * layout. InitView looks up the views, then CreateBindings wires them to SelectAgentViewModel. The
 * search box edits SearchController.SearchString, the list shows PaginatedItemsCollection and asks
 * for more rows through LoadNextPageCommand, and tapping a row runs SelectItemCommand. Both the
 * back button and the system Back key lead to the view model's CloseCommand.
 */
using System.Linq.Expressions;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content.Resources;
using Assistant.Droid.Adapters;
using Assistant.Droid.ViewHolders.TradeDocuments;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Droid.Views.Controls;
using Assistant.Extensions;
using Assistant.ViewModel.Documents.Agent;
using RENRILIO.Commands;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Views;
using Assistant.Resources;

namespace Assistant.Droid.Views.Activities.TradeDocuments
{
    [Activity(Label = "SelectAgentActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SelectAgentActivity : AssistantBaseActivity<SelectAgentViewModel>
    {
        private ImageButton _backButton;
        private TextView _titleTextView;
        private TextView _organisationTitleTextView;
        private EditText _organisationTitleEditText;
        private EndlessRecyclerView _recyclerView;

        public SelectAgentActivity() : base(Resource.Layout.activity_select_organisation)
        {
        }
        
        /// <summary>
        /// Set only by the binding in CreateBindings; until that binding runs it is null and Back
        /// does nothing.
        /// </summary>
        public ISafeAsyncCommand CloseCommand { get; set; }
        
        /// <summary>
        /// The base implementation is not called, so the activity is not finished here; closing is
        /// left to the view model's command.
        /// </summary>
        public override void OnBackPressed()
        {
            CloseCommand?.ExecuteAsync(false);
        }

        protected override void InitView()
        {
            base.InitView();
            
            _backButton = FindViewById<ImageButton>(Resource.Id.back_button);
            _titleTextView = FindViewById<TextView>(Resource.Id.title);
            // The label and search box sit inside an included layout, so they are looked up within
            // that view rather than across the whole activity.
            View organisationTitleView = FindViewById<View>(Resource.Id.organisationTitleLayout);
            _organisationTitleTextView = organisationTitleView.FindViewById<TextView>(Resource.Id.label);
            _organisationTitleEditText = organisationTitleView.FindViewById<EditText>(Resource.Id.search_text);
            _recyclerView = FindViewById<EndlessRecyclerView>(Resource.Id.recyclerView);

            // Puts the search icon at the start of the text box at its natural size; the other
            // three sides get no drawable.
            _organisationTitleEditText.SetCompoundDrawablesWithIntrinsicBounds(ResourcesCompat.GetDrawable(Resources, Resource.Drawable.icon_search, null),
                null, null, null);
        }

        protected override void CreateBindings(
            MvxFluentBindingDescriptionSet<IMvxAndroidView<SelectAgentViewModel>, SelectAgentViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(_titleTextView)
                .ToLocalizationId(nameof(Strings.OrganisationTitle));
            
            bindingSet.Bind(_backButton)
                .To(vm => vm.CloseCommand);
            
            bindingSet.Bind(_organisationTitleTextView)
                .ToLocalizationId(nameof(Strings.OrganisationTitle));

            bindingSet.Bind(_organisationTitleEditText)
                .To(vm => vm.SearchController.SearchString);
            
            bindingSet.Bind(_organisationTitleEditText)
                .For(v => v.Hint)
                .ToLocalizationId(nameof(Strings.OrganisationPlaceholder));

            // Each AgentItemViewModel in the collection is shown by an AgentItemViewHolder
            // inflated from item_agent.
            bindingSet.Bind(_recyclerView.BindItem<EndlessRecyclerViewBindableAdapter, AgentItemViewModel, AgentItemViewHolder>(
                    BindingContext, Resource.Layout.item_agent))
                .For(v => v.ItemsSource)
                .To(vm => vm.PaginatedItemsCollection);
            
            bindingSet.Bind(_recyclerView.Adapter)
                .For(v => v.ItemClick)
                .To(vm => vm.SelectItemCommand);
            
            bindingSet.Bind(_recyclerView)
                .For(v => v.LoadNextPageCommand)
                .To(vm => vm.LoadNextPageCommand);
            
            // Feeding IsExecuting back lets the list track whether a page request is still
            // running.
            bindingSet.Bind(_recyclerView)
                .For(v => v.IsNextPageLoading)
                .To(vm => vm.LoadNextPageCommand.IsExecuting);
            
            // Gives OnBackPressed the same command the back button is bound to.
            bindingSet.Bind(this)
                .For(v => v.CloseCommand)
                .To(vm => vm.CloseCommand);
        }
    }
}
