/*
 * Reports a market switch with the new market's id and name. PreviousMarketId is nullable while
 * MarketId is not, so only the earlier market may be absent.
 */
using RENRILIO.Messengers.Messages;

namespace Assistant.Messages
{
    public class MarketChangedMessage : Message
    {
        public MarketChangedMessage(object sender, long? previousMarketId, long marketId, string marketName) : base(sender)
        {
            PreviousMarketId = previousMarketId;
            MarketId = marketId;
            MarketName = marketName;
        }
        
        public long? PreviousMarketId { get; }
        
        public long MarketId { get; }
        
        public string MarketName { get; }
    }
}
