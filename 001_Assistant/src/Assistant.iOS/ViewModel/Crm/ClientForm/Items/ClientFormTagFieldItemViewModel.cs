/*
 * Single-choice tag field. One chip is built per tag in the entity, and all chips share a command
 * that sets the selected index. Every index change runs UpdateSelectedTag, which maps the index to
 * the tag's id, using -1 for no selection, and then raises the field update. CurrentValue reports
 * that id.
 */
using Assistant.ViewModel.Crm.ClientForm.Abstract.Items;
using Assistant.ViewModel.Abstract.Documents.Filtering.Items;
using RENRILIO.Commands;
using RENRILIO.Messengers;
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using System.Collections.Generic;
using System.Linq;

namespace Assistant.ViewModel.Crm.ClientForm.Items
{
    public class ClientFormTagFieldItemViewModel : BaseClientFormFieldItemViewModel<ClientFormEditFieldEntity>
    {
        /// <summary>
        /// -1 means no tag is selected. SelectedTagId also starts at -1 to match.
        /// </summary>
        private int _selectedTagIndex = -1;

        public long SelectedTagId { get; private set; } = -1L;

        public ClientFormTagFieldItemViewModel(IMessenger messenger,
            ClientFormEditFieldEntity entity,
            List<ClientFormEditConditionEntity> conditions,
            int? selectedTagId = null) : base(messenger, entity, conditions)
        {
            ChipSelectedCommand = new SafeCommand<int>(
                (value) =>
                {
                    SelectedTagIndex = value;
                });

            // Chips are keyed by their position in Entity.Tags, which is the same index the
            // selection uses.
            FieldTags = [];
            for (int i = 0; i < Entity.Tags.Count; i++)
            {
                FieldTags.Add(i, new ChipItemViewModel(Entity.Tags[i].Name, Entity.Tags[i].Id, ChipSelectedCommand, false));
            }

            // An id not found among the tags leaves the field unselected. For example, tags with
            // ids 7 and 9 and a selectedTagId of 9 give index 1 and SelectedTagId 9.
            if (selectedTagId.HasValue)
            {
                var selectedTag = Entity.Tags.FirstOrDefault(x => x.Id == selectedTagId.Value);
                if (selectedTag != null)
                {
                    SelectedTagIndex = Entity.Tags.IndexOf(selectedTag);
                }
            }
        }

        public ISafeCommand<int> ChipSelectedCommand { get; }

        public Dictionary<int, ChipItemViewModel> FieldTags { get; }

        public int SelectedTagIndex
        {
            get => _selectedTagIndex;
            set => SetProperty(ref _selectedTagIndex, value, UpdateSelectedTag);
        }

        public override object CurrentValue => SelectedTagId;

        protected override void ResetValue()
        {
            // Going back to -1 also resets SelectedTagId to -1 through UpdateSelectedTag.
            SelectedTagIndex = -1;
        }

        private void UpdateSelectedTag()
        {
            if (SelectedTagIndex == -1)
            {
                SelectedTagId = -1L;
            }
            else
            {
                // Any index other than -1 is read directly from Entity.Tags, so it must lie within
                // the list.
                SelectedTagId = Entity.Tags[SelectedTagIndex].Id;
            }

            RaiseFieldUpdated();
        }
    }
}
