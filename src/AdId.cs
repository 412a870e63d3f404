/// <summary>
/// Ad placements; AdvertisementManager passes a value's name to AdNetwork.Show.
/// </summary>
public enum AdId
{
	splash,
}
