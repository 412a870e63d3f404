/// <summary>
/// Reports an error message through Logger, which logs it with Debug.LogError.
/// </summary>
public static class DebugUtil
{
	public static void Error(string message)
	{
		Logger.Error(message);
	}
}
