/*
 * Filter state for a document list: document types, composite states, author and a date range,
 * with value equality left to subclasses through IsEquals. The parameterless constructor gives the
 * default filter: the last seven days and author My. It leaves Types and States unset, so
 * subclasses must assign them, because the filtering page reads their counts right after creating
 * a default instance.
 */
using System;
using System.Collections.Generic;
using Assistant.Data.Enums.Catalog;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Abstract.Documents.Filtering;

public abstract class FilteringStateBaseViewModel : MvxViewModel
{
    protected FilteringStateBaseViewModel()
    {
        // Both bounds are cut to midnight UTC: at 15:00 UTC on day 10, DateFrom is day 3 00:00 and
        // DateTo is day 10 00:00.
        DateFrom = (DateTime.UtcNow - TimeSpan.FromDays(7)).Date;
        DateTo = DateTime.UtcNow.Date;
        AuthorType = Author.My;
    }
        
    protected FilteringStateBaseViewModel(IList<DocumentType> types, IList<DocumentCompositeState> states,
        Author authorType, DateTime dateFrom, DateTime dateTo)
    {
        Types = types;
        States = states;
        AuthorType = authorType;
        // Passed dates are truncated to the day as well, so time of day never makes two states
        // differ.
        DateFrom = dateFrom.Date;
        DateTo = dateTo.Date;
    }

    public IList<DocumentType> Types { get; protected set; }

    public IList<DocumentCompositeState> States { get; protected set; }

    public Author AuthorType { get; protected set; }

    public DateTime DateFrom { get; protected set; }

    public DateTime DateTo { get; protected set; }

    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The exact runtime type must match, so IsEquals can cast safely and a base-typed
        // comparison between different subclasses is false.
        if (obj.GetType() != GetType())
            return false;

        return IsEquals((FilteringStateBaseViewModel)obj);
    }

    public static bool operator ==(FilteringStateBaseViewModel left, FilteringStateBaseViewModel right)
    {
        // The static object.Equals returns true for two nulls and false for one null before it
        // calls the override, so comparing with null never throws.
        return Equals(left, right);
    }

    public static bool operator !=(FilteringStateBaseViewModel left, FilteringStateBaseViewModel right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Called only with a non-null object of the same runtime type as this one.
    /// </summary>
    protected abstract bool IsEquals(FilteringStateBaseViewModel other);
}
