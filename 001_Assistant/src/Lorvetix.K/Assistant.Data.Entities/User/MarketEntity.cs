/*
 * Immutable market record with name, code, address, coordinates, company id, prefix and an
 * optional distance to the user's location.
 */
namespace Assistant.Data.Entities.User;

public class MarketEntity
{
    #region Properties

    public long Id { get; }

    public string Name { get; }

    public string Code { get; }

    public string Address { get; }

    public double? DistanceToUserLocation { get; }

    public double Longitude { get; }

    public double Latitude { get; }

    public long CompanyId { get; }
    public string Prefix { get; }

    #endregion

    #region Constructor

    /// <summary>
    /// Parameter order differs from property order: address comes before code and longitude before
    /// latitude, so positional callers must follow this signature; distanceToUserLocation may be
    /// null.
    /// </summary>
    public MarketEntity(long id, string name, string address, string code, double longitude, double latitude, double? distanceToUserLocation, long companyId, string prefix)
    {
        Id = id;
        Name = name;
        Address = address;
        Code = code;
        Longitude = longitude;
        Latitude = latitude;
        DistanceToUserLocation = distanceToUserLocation;
        CompanyId = companyId;
        Prefix = prefix;
    }

    #endregion
}
