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
    /// <summary>
    /// Portrait-only screen with a searchable, paged list of agents.
    /// </summary>
    [Activity(Label = "SelectAgentActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SelectAgentActivity : AssistantBaseActivity<SelectAgentViewModel>
    {
        private ImageButton _backButton;
        private TextView _titleTextView;
        private TextView _organisationTitleTextView;
        private EditText _organisationTitleEditText;
        private EndlessRecyclerView _recyclerView;

        public SelectAgentActivity() : base(2131492913)
        {
        }
        
        /// <summary>
        /// Bound from the view model's CloseCommand and used by the back button handler.
        /// </summary>
        public ISafeAsyncCommand CloseCommand { get; set; }
        
        /// <summary>
        /// The base handler is not called, so a back press only runs CloseCommand. If the command
        /// is not bound, back does nothing.
        /// </summary>
        public override void OnBackPressed()
        {
            CloseCommand?.ExecuteAsync(false);
        }

        protected override void InitView()
        {
            base.InitView();
            
            _backButton = FindViewById<ImageButton>(2131296395);
            _titleTextView = FindViewById<TextView>(2131297205);
            // The title label and search field are looked up inside this container, not the
            // activity root.
            View organisationTitleView = FindViewById<View>(2131296957);
            _organisationTitleTextView = organisationTitleView.FindViewById<TextView>(2131296784);
            _organisationTitleEditText = organisationTitleView.FindViewById<EditText>(2131297288);
            _recyclerView = FindViewById<EndlessRecyclerView>(2131297069);

            // Puts the drawable on the left side of the search field at its intrinsic size.
            _organisationTitleEditText.SetCompoundDrawablesWithIntrinsicBounds(ResourcesCompat.GetDrawable(Resources, 2131165489, null),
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

            // Edits in the search field update SearchController.SearchString.
            bindingSet.Bind(_organisationTitleEditText)
                .To(vm => vm.SearchController.SearchString);
            
            bindingSet.Bind(_organisationTitleEditText)
                .For(v => v.Hint)
                .ToLocalizationId(nameof(Strings.OrganisationPlaceholder));

            // Kept ahead of the ItemClick binding, which binds to _recyclerView.Adapter as it is
            // at that moment.
            bindingSet.Bind(_recyclerView.BindItem<EndlessRecyclerViewBindableAdapter, AgentItemViewModel, AgentItemViewHolder>(
                    BindingContext, 2131492983))
                .For(v => v.ItemsSource)
                .To(vm => vm.PaginatedItemsCollection);
            
            bindingSet.Bind(_recyclerView.Adapter)
                .For(v => v.ItemClick)
                .To(vm => vm.SelectItemCommand);
            
            bindingSet.Bind(_recyclerView)
                .For(v => v.LoadNextPageCommand)
                .To(vm => vm.LoadNextPageCommand);
            
            // Follows the command's IsExecuting, so the list knows a page fetch is still running.
            bindingSet.Bind(_recyclerView)
                .For(v => v.IsNextPageLoading)
                .To(vm => vm.LoadNextPageCommand.IsExecuting);
            
            bindingSet.Bind(this)
                .For(v => v.CloseCommand)
                .To(vm => vm.CloseCommand);
        }
    }
}
