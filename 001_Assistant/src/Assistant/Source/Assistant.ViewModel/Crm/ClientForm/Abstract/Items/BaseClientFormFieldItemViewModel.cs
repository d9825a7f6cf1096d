/*
 * Base class for one field row of a client form. It wraps a field entity and keeps only the edit
 * conditions that target this field. It recomputes its visibility when UpdateToConditions receives
 * the current values of other fields. Subclasses expose the value and define how it is cleared,
 * and they call RaiseFieldUpdated to publish a change message carrying this item through the
 * messenger.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Entities.Crm.Abstract;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Data.Enums.ClientForm;
using Assistant.Extensions;
using Assistant.Messages;
using RENRILIO.Messengers;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;

namespace Assistant.ViewModel.Crm.ClientForm.Abstract.Items
{
    public abstract class BaseClientFormFieldItemViewModel<TEntity> : MvxItemViewModel
        where TEntity : BaseClientFormFieldEntity
    {
        private readonly IMessenger _messenger;
        private bool _isVisible;

        protected BaseClientFormFieldItemViewModel(IMessenger messenger,
                                                   TEntity entity,
                                                   List<ClientFormEditConditionEntity> conditions)
        {
            _messenger = messenger;

            Entity = entity;
            // Entity is assigned first because the filter reads Entity.Code; a null condition list
            // becomes an empty one.
            Conditions = conditions?.Where(condition => condition.DoFieldCode == Entity.Code).ToList() ?? new();
        }

        protected TEntity Entity { get; }

        public List<ClientFormEditConditionEntity> Conditions { get; }

        /// <summary>
        /// A required field named Phone shows as "Phone *".
        /// </summary>
        public string FieldName => IsRequired ? Entity.FieldName + " *" : Entity.FieldName;

        public string FieldCode => Entity.Code;

        public bool IsRequired => Entity.IsRequired;

        public abstract object CurrentValue { get; }

        public virtual bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public void UpdateToConditions(List<ConditionItemEntity> conditionItemEntities, bool firstInit)
        {
            var actions = new List<ClientFormConversionAction>();

            conditionItemEntities.ForEach(fieldItem =>
            {
                // For each incoming field code only the first matching condition counts, and items
                // with no match are skipped.
                var fieldCondition =
                    Conditions.FirstOrDefault(x => x.IfFieldCode == fieldItem.Code);
                if (fieldCondition == null)
                    return;

                var action = fieldCondition.GetDoAction(fieldItem.Value);
                if (action != ClientFormConversionAction.None)
                    actions.Add(action);
            });

            // All returns true on an empty list, so a field with no applying action stays visible.
            // Any collected action other than Show hides it.
            IsVisible = actions.All(action => action == ClientFormConversionAction.Show);

            // Outside the first initialization, hiding a field also clears its value.
            if (!firstInit && !IsVisible)
                ResetValue();
        }

        protected virtual void RaiseFieldUpdated()
        {
            var message = new ClientFormFieldValueChangedMessage(this);

            _messenger.Publish(message);
        }

        protected abstract void ResetValue();
    }
}
