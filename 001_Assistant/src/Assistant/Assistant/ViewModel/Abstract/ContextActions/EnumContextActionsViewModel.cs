/*
 * Opens a context menu that lists every value of an enum as an enabled action, whatever entity it
 * was asked for. The enum's values are turned into item view models through Enum.GetValues and
 * handed to the view as one argument object on the OpenContextMenuInteraction created in the
 * constructor. The menu always opens at position 0. Handling a chosen item is still abstract and
 * is left to subclasses.
 */
using System;
using System.Linq;
using Assistant.Data.Entities.ContextActions;
using Assistant.EventArgs;
using Assistant.ViewModel.Abstract.ContextActions.Items;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using RENRILIO.Dialog;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Abstract.ContextActions
{
    public abstract class EnumContextActionsViewModel<TActionType>
         : GenericContextActionsViewModel<IGenericContextActionEntity<
             TActionType>, EnumContextActionItemViewModel<TActionType>, OpenContextMenuInteractionArgs<IGenericContextActionEntity<TActionType>, EnumContextActionItemViewModel<TActionType>, TActionType>, TActionType>
        where TActionType : struct
    {
        public EnumContextActionsViewModel(IDialog dialog)
            : base(dialog)
        {
            // The interaction has to exist before CreateContextMenu runs, because the
            // null-conditional raise below would otherwise do nothing.
            OpenContextMenuInteraction =
                new MvxInteraction<OpenContextMenuInteractionArgs
                    <IGenericContextActionEntity<TActionType>, EnumContextActionItemViewModel<TActionType>, TActionType>>();
        }

        public override void CreateContextMenu(IGenericContextActionEntity<TActionType> entity)
        {
            // Enum.GetValues gives the values ordered by their underlying number, and each becomes
            // one enabled item. An enum with three members gives three items. A struct that is not
            // an enum makes Enum.GetValues throw ArgumentException.
            var menu = ((TActionType[])Enum.GetValues(typeof(TActionType)))
                .IfNotNull(x => x.Select(
                    action => new EnumContextActionItemViewModel<TActionType>(action, true))
                    .ToList())
                ?? Enumerable.Empty<EnumContextActionItemViewModel<TActionType>>().ToList();

            // An enum with no members gives an empty list, and then no menu is raised.
            if (menu.IsNotEmpty())
            {
                // The items are not tied to a position in any list, so the index passed is a fixed
                // 0.
                OpenContextMenuInteractionArgs<IGenericContextActionEntity<TActionType>,
                    EnumContextActionItemViewModel<TActionType>, TActionType> args =
                        new OpenContextMenuInteractionArgs<IGenericContextActionEntity<TActionType>,
                            EnumContextActionItemViewModel<TActionType>, TActionType>(
                            0,
                            menu);

                OpenContextMenuInteraction?.Raise(args);
            }
        }

        public override MvxInteraction<OpenContextMenuInteractionArgs<IGenericContextActionEntity<TActionType>, EnumContextActionItemViewModel<TActionType>, TActionType>> OpenContextMenuInteraction { get; protected set; }
    }
}
