/// <summary>
/// The kinds of resource; Credit is the only value.
/// </summary>
public enum ResourceType
{
	Credit,
}
