/*
 * Tells whether an exception means there is no internet connection.
 */
using System;

namespace Assistant.ExceptionAnalyzers;

public interface IExceptionAnalyzer
{
    bool IsNoInternetConnectionException(Exception exception);
}
