/*
 * Carries a user and a market together. The constructor takes the user first, while the properties
 * list the market first.
 */
using Assistant.Data.Entities.User;

namespace Assistant.EventArgs
{
    public class SelectMarketEventArgs
    {
        public SelectMarketEventArgs(
            UserEntity userEntity,
            MarketEntity marketEntity)
        {
            UserEntity = userEntity;
            MarketEntity = marketEntity;
        }

        public MarketEntity MarketEntity { get; }

        public UserEntity UserEntity { get; }
    }
}
