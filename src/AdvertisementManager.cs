/// <summary>
/// Shows an ad by passing the AdId's name as the placement string.
/// </summary>
public class AdvertisementManager
{
	public void PlayAd(AdId id)
	{
		AdNetwork.Show(id.ToString());
	}
}
