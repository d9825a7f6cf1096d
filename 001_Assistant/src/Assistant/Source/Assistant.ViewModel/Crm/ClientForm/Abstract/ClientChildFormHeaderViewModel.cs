/*
 * Base class for client-form child views that show a client's header data. Each display property
 * reads the ClientFormEntity taken from the ClientFormEventArgs passed to Prepare, and turns
 * missing data into "-" or empty text. Prepare has to run first: until then Entity is null and
 * every getter takes its null branch. Derived classes fill FormFields with item view models for
 * TEntity fields. They send failures through HandleAndShowDialogAsync, which resets the view state
 * to Loaded before it shows an error dialog.
 */
using System;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.Crm.Abstract;
using Assistant.Data.Entities.Crm.ClientForm;
using Assistant.EventArgs;
using Assistant.Extensions;
using Assistant.Resources;
using Assistant.ViewModel.Crm.ClientForm.Abstract.Items;
using RENRILIO.Dialog;
using RENRILIO.Extensions;

namespace Assistant.ViewModel.Crm.ClientForm.Abstract
{
    public abstract class ClientChildFormHeaderViewModel<TEntity> : ClientFormChildViewModel
        where TEntity : BaseClientFormFieldEntity
    {
        protected ClientChildFormHeaderViewModel(IDialog dialog,
                                                 Func<int> getActivePageIndexFunc)
            : base(getActivePageIndexFunc)
        {
            Dialog = dialog;

            // The collection is created once and exposed get-only, so bound views keep the same
            // instance while derived classes add or remove items in it.
            FormFields = new SafeObservableCollection<BaseClientFormFieldItemViewModel<TEntity>>();
        }

        public IDialog Dialog { get; }
        protected ClientFormEventArgs ClientFormEventArgs { get; private set; }

        public override void Prepare(ClientFormEventArgs parameter)
        {
            ClientFormEventArgs = parameter;

            Entity = parameter.ClientForm;
            // GetValueOrDefault turns a missing navigation mode into the enum's zero value.
            NavigationMode = parameter.NavigationMode.GetValueOrDefault();
        }

        public string FullName
        {
            get
            {
                if (Entity == null)
                    return "-";

                // Null parts become empty text, so three nulls give two spaces, and the whitespace
                // check below maps that to "-". A last name alone is returned with two trailing
                // spaces.
                var fullName = $"{Entity?.LastName} {Entity?.Name} {Entity?.SecondName}";
                if (!string.IsNullOrWhiteSpace(fullName))
                    return fullName;

                return "-";
            }
        }

        public string Phone
        {
            get
            {
                if (Entity == null)
                    return StringExtensions.ValueOfDefault(string.Empty, "-");

                return StringExtensions.ValueOfDefault(Entity.PhoneWork, "-");
            }
        }

        public string BirthDate
        {
            get
            {
                if (Entity == null || !Entity.BirthDate.HasValue)
                    return "-";

                // The dots are literal in this custom format, so 5 March 1990 shows as 05.03.1990.
                return Entity.BirthDate.Value.ToString("dd.MM.yyyy");
            }
        }

        public string Email
        {
            get
            {
                if (Entity == null)
                    return StringExtensions.ValueOfDefault(string.Empty, "-");

                return StringExtensions.ValueOfDefault(Entity.EmailWork, "-");
            }
        }

        public string Gender
        {
            get
            {
                if (Entity == null)
                    return StringExtensions.ValueOfDefault(string.Empty, "-");

                return StringExtensions.ValueOfDefault(Entity.Gender, "-");
            }
        }

        public string HasCar
        {
            get
            {
                // The flag has three states: unknown goes through the same empty-text fallback
                // used elsewhere, false gives the No title and true gives the Yes title.
                if (Entity?.HasCar == null)
                    return StringExtensions.ValueOfDefault(string.Empty, "-");

                if (!Entity.HasCar.Value)
                    return Strings.NoTitle;

                return Strings.YesTitle;
            }
        }

        public string HasChildren
        {
            get
            {
                if (Entity?.HasChildren == null)
                    return StringExtensions.ValueOfDefault(string.Empty, "-");

                if (!Entity.HasChildren.Value)
                    return Strings.NoTitle;

                return Strings.YesTitle;
            }
        }

        public string Expert =>
            Entity == null || !HasExpert ? (Entity?.ExpertPotamusId?.ToString() ?? string.Empty) : Entity.ExpertName;

        public bool HasExpert => Entity != null && !string.IsNullOrWhiteSpace(Entity.ExpertName);

        public bool CanEdit => Entity != null && Entity.CanEdit;

        public bool CanAdd => Entity != null && Entity.CanAdd;

        public SafeObservableCollection<BaseClientFormFieldItemViewModel<TEntity>> FormFields { get; }

        protected ClientFormEntity Entity { get; set; }
        protected ClientFormNavigationMode NavigationMode { get; private set; }

        protected async Task HandleAndShowDialogAsync(Exception exception, string messageTextToDisplay = null)
        {
            // Sets the state to Loaded, passes the exception to Handle and waits 100 ms. It then
            // shows an error dialog with the given text, or with the exception's own message when
            // no text is given.
            ViewModelState = RENRILIO.ViewModel.ViewModelState.Loaded;

            exception.Handle();
            await Task.Delay(100);

            await Dialog.ShowAsync(Strings.ErrorTitle, messageTextToDisplay ?? exception.Message, "Ок");
        }
    }
}
