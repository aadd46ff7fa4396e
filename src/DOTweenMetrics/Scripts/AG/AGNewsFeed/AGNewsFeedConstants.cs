/// <summary>
/// Three feed kinds; AGNewsFeedTypeNone is 0, the default value.
/// </summary>
public enum AGNewsFeedType
{
	AGNewsFeedTypeNone,
	AGNewsFeedTypeLevel,
	AGNewsFeedTypeCategory
}
