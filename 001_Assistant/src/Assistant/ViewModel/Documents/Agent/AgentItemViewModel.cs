/*
 * Wraps an agent entity as a selectable, removable list row that exposes its codes and first two
 * phones, and keeps a highlighted copy of the Edrpou code in step with the search query.
 */
using System;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Abstract.ContextActions.Items;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using MvvmCross.Base;

namespace Assistant.ViewModel.Documents.Agent;

public class AgentItemViewModel : SearchableItemViewModel, IRemovableItemViewModel
{
    private string _formattedEdrpou;

    public AgentItemViewModel(AgentEntity agentEntity, bool isSelected) : base(agentEntity.Title, isSelected)
    {
        Entity = agentEntity;
    }

    public AgentEntity Entity { get; }

    public long Id => Entity.PotamusAgentId;

    public string DeleteTitle { get; }

    public string Edrpou => Entity.Edrpou;

    public string Inn => Entity.Inn;

    public string Phone1 => Entity.GetPhone(0);

    public string Phone2 => Entity.GetPhone(1);

    public string FormattedEdrpou
    {
        get => _formattedEdrpou;
        set => SetProperty(ref _formattedEdrpou, value);
    }

    public override void HighlightSearchQuery(string query)
    {
        base.HighlightSearchQuery(query);

        // A null code becomes an empty string, so IndexOf below always has a string to search.
        var code = Edrpou ?? String.Empty;

        // With no query, the code is shown as is and no match index is computed.
        if (query.IsEmpty())
        {
            FormattedEdrpou = code;
            return;
        }

        // The match ignores case and culture. For example, query "12" in code "00123456" gives
        // index 2, and no match gives -1. Either value goes to the base formatter.
        var index = code.IndexOf(query, StringComparison.InvariantCultureIgnoreCase);
        FormattedEdrpou = GetFormattedString(index, query, code);
    }
}
