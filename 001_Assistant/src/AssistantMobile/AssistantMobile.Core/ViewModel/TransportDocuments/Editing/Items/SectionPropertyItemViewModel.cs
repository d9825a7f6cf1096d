/*
 * Base class for editable section fields. It holds the property entity, keeps only the conditions
 * for this field, shows or hides the field based on other fields' values, and announces edits
 * through the messenger. Subclasses call RaiseInfoPropertyChanged after they change the stored
 * value. Every item that receives that message clears its ignore-empty flag and refreshes, so
 * required markers appear after the first edit.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Enums.Services;
using Assistant.Extensions;
using Assistant.Messages.Services;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Messengers;

namespace Assistant.ViewModel.TransportDocuments.Editing.Items
{
    public abstract class SectionPropertyItemViewModel : SectionItemViewModel
    {
        private bool _ignoreEmptyConditionsBeforeFirstUpdate;
        private bool _isVisible = true;

        protected SectionPropertyItemViewModel(SectionPropertyEntity propertyEntity, ILocalizationFacade localizationFacade, IMessenger messenger, List<CategoryConditionEntity> conditions,
            bool ignoreEmptyConditionsBeforeFirstUpdate)
            : base(propertyEntity.GetTitle(), localizationFacade)
        {
            _ignoreEmptyConditionsBeforeFirstUpdate = ignoreEmptyConditionsBeforeFirstUpdate;
            PropertyEntity = propertyEntity;
            Messenger = messenger;
            // Keeps only conditions whose DoFieldCode names this property, which are the ones that
            // can change its visibility.
            Conditions = conditions.Where(condition => condition.DoFieldCode == PropertyEntity.Name).ToList();

            // Any section update message, whatever its sender, reaches
            // OnServiceDocumentSectionInfoUpdated.
            Messenger.Subscribe<ServiceDocumentsSectionInfoUpdatedMessage>(OnServiceDocumentSectionInfoUpdated)
                .DisposeWith(Disposables);
        }

        protected IMessenger Messenger { get; }

        public SectionPropertyEntity PropertyEntity { get; }

        public List<CategoryConditionEntity> Conditions { get; }
        public PropertyInputType InputType => PropertyEntity.InputType;

        public virtual bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value, () =>
            {
                // Copies the visibility onto the entity as well as the view model.
                PropertyEntity.IsVisible = _isVisible;
            });
        }

        public virtual bool Enabled => !PropertyEntity.Disabled;

        /// <summary>
        /// False while the ignore flag is set; otherwise it follows Required, with null treated as
        /// not required.
        /// </summary>
        public virtual bool IsEmptyWhileRequired => !_ignoreEmptyConditionsBeforeFirstUpdate && PropertyEntity.Required.GetValueOrDefault();

        /// <summary>
        /// For each incoming field value, only the first condition whose IfFieldCode matches that
        /// field is evaluated, and None results are discarded. The field is shown only if every
        /// collected action is Show: [Show, Show] shows it, [Show, Hide] hides it, and no actions
        /// at all leaves it shown.
        /// </summary>
        public void UpdateToConditions(List<ConditionItemEntity> conditionItemEntities, bool firstInit)
        {
            List<ConditionAction> actions = new List<ConditionAction>();
            conditionItemEntities.ForEach(fieldItem =>
            {
                CategoryConditionEntity relatedCondition =
                    Conditions.FirstOrDefault(x => x.IfFieldCode == fieldItem.Code);
                if (relatedCondition == null)
                {
                    return;
                }

                ConditionAction actionCondition = relatedCondition.Equal(fieldItem.Value);
                if (actionCondition != ConditionAction.None)
                {
                    actions.Add(actionCondition);
                }
            });
            IsVisible = actions.All(action => action == ConditionAction.Show);
        }

        protected void RaiseInfoPropertyChanged()
        {
            ServiceDocumentsSectionInfoUpdatedMessage sectionInfoUpdatedMessage =
                new ServiceDocumentsSectionInfoUpdatedMessage(this);
            Messenger.Publish(sectionInfoUpdatedMessage);
            // Re-evaluated because the subclass has just changed the value it depends on.
            RaisePropertyChanged(nameof(IsEmptyWhileRequired));
        }

        protected virtual void OnServiceDocumentSectionInfoUpdated(ServiceDocumentsSectionInfoUpdatedMessage obj)
        {
            // Clearing the flag on any update lets required-but-empty markers appear once the user
            // edits any field, and RaiseAllPropertiesChanged refreshes every binding.
            _ignoreEmptyConditionsBeforeFirstUpdate = false;
            RaiseAllPropertiesChanged();
        }
    }
}
