/*
 * Immutable id and name pair referenced by OnlineOrderGoodEntity.VirtualStoreReceiver.
 */
namespace Assistant.Data.Entities.Documents.Online.Details
{
    public class VirtualStoreReceiverEntity
    {
        public VirtualStoreReceiverEntity(long id, string name)
        {
            Id = id;
            Name = name;
        }

        public long Id { get; }

        public string Name { get; }
    }
}
