/*
 * A shared instance that starts the ad network and calls onDone once AdNetwork.Initialize reports
 * back.
 */
using System;

public class AdvertisementHandler
{
	public static readonly AdvertisementHandler Instance = new AdvertisementHandler();

	public void init(Action onDone)
	{
		AdNetwork.Initialize(onDone);
	}
}
