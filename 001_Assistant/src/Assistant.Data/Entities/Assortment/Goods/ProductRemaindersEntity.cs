/*
 * Immutable per-good remainder record with price and rest amounts, several trade flags, and
 * NdsTypeId with NdsValue. All nine values are required constructor arguments and are stored with
 * no checks or defaults. Price is a non-nullable decimal here, unlike the optional Price of
 * ProductLeftoverEntity.
 */
namespace Assistant.Data.Entities.Assortment.Goods
{
    public class ProductRemaindersEntity
    {
        public ProductRemaindersEntity(long goodId, decimal price, decimal rest, bool isForRequest, long ndsTypeId,
            decimal ndsValue, bool isERestoration, bool isImportVtm, bool isEkd)
        {
            GoodId = goodId;
            Price = price;
            Rest = rest;
            IsForRequest = isForRequest;
            NdsTypeId = ndsTypeId;
            NdsValue = ndsValue;
            IsERestoration = isERestoration;
            IsImportVtm = isImportVtm;
            IsEkd = isEkd;
        }
        
        public long GoodId { get; }
        
        public decimal Price { get; }
        
        public decimal Rest { get; }
        
        public bool IsForRequest { get; }
        
        public long NdsTypeId { get; }
        
        public decimal NdsValue { get; }
        
        public bool IsERestoration { get; }
        
        public bool IsImportVtm { get; }
        
        public bool IsEkd { get; }
    }
}
