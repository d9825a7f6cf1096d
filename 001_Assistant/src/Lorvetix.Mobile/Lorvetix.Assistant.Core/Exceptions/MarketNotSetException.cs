/*
 * Carries an optional user and an optional closest market for the market selection handler; the
 * message names the URL, and the inner exception may be null.
 */
using System;
using Assistant.Data.Entities.User;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class MarketNotSetException : HandledException
{
    public MarketNotSetException(String url, UserEntity userEntity = null, MarketEntity closestMarketEntity = null, Exception exception = null) :
        base(exception, $"Profile market is not set. Url: {url}")
    {
        ClosestMarketEntity = closestMarketEntity;
        UserEntity = userEntity;
    }

    public MarketEntity ClosestMarketEntity { get; }

    public UserEntity UserEntity { get; }
}
