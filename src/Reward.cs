/*
 * Holds one reward read from or written to JSON: a ResourceType, an amount and a list of
 * identifiers. Reading merges identifiers from three arrays and a single id, while ToJson writes
 * them all back under rewardIds. A round trip therefore keeps the identifiers but not which key
 * each came from.
 */
using System.Collections.Generic;
using Weldarix.JSON;

public class Reward
{
	private const string RewardTypeKey = "rewardType";
	private const string RewardAmountKey = "rewardAmount";
	private const string RewardCardsKey = "cards";
	private const string RewardItemsKey = "customizationItems";
	private const string RewardIdsKey = "rewardIds";
	private const string SingleRewardIdKey = "rewardId";

	public Reward(JSONObject data)
	{
		Type = StringToRewardType(data.GetString(RewardTypeKey));
		// A fractional number is truncated by the int cast, so 2.7 becomes 2; a missing key gives
		// 0.
		Amount = data.ContainsKey(RewardAmountKey) ? (int)data.GetNumber(RewardAmountKey) : 0;

		Identifiers = new List<string>();
		AddToIdentifiers(RewardCardsKey, data);
		AddToIdentifiers(RewardItemsKey, data);
		AddToIdentifiers(RewardIdsKey, data);
		if (data.ContainsKey(SingleRewardIdKey))
		{
			string idValue = data.GetString(SingleRewardIdKey);
			if (!string.IsNullOrEmpty(idValue))
			{
				Identifiers.Add(idValue);
			}
		}
	}

	/// <summary>
	/// Stores the caller's list itself, and null is accepted because ToJson checks for it.
	/// </summary>
	public Reward(ResourceType type, int amount, List<string> ids)
	{
		Type = type;
		Amount = amount;
		Identifiers = ids;
	}

	public ResourceType Type { get; private set; }
	public List<string> Identifiers { get; private set; }
	public int Amount { get; private set; }

	private void AddToIdentifiers(string arrayKey, JSONObject data)
	{
		if (!data.ContainsKey(arrayKey)) return;

		JSONArray array = data.GetArray(arrayKey);
		// A value under the key that does not come back as an array is logged and skipped, leaving
		// earlier identifiers in place.
		if (array == null)
		{
			Logger.Error(arrayKey + " not an array, error occurred in parsing JSON into a Reward");
			return;
		}

		foreach (JSONValue item in array)
		{
			string v = item.Str;
			if (!string.IsNullOrEmpty(v))
			{
				Identifiers.Add(v);
			}
		}
	}

	private ResourceType StringToRewardType(string s)
	{
		return UtilityFunctions.StringToEnum<ResourceType>(s, ResourceType.Credit);
	}

	private string RewardTypeToString(ResourceType rewardType)
	{
		return rewardType.ToString();
	}

	public JSONObject ToJson()
	{
		JSONObject ret = new JSONObject { { RewardTypeKey, RewardTypeToString(Type) } };

		if (Identifiers != null && Identifiers.Count > 0)
		{
			JSONArray ids = new JSONArray();
			foreach (string i in Identifiers)
			{
				ids.Add(i);
			}
			ret.Add(RewardIdsKey, ids);
		}

		// Zero and negative amounts are left out, so reading the JSON back yields 0 for them.
		if (Amount > 0)
		{
			ret.Add(RewardAmountKey, Amount);
		}

		return ret;
	}

}
