/*
 * Holds one global market setting, which defaults to eMarket.GOOGLE.
 */
using UnityEngine;

public static class MarketInfo
{
	public static eMarket Market = eMarket.GOOGLE;
}
