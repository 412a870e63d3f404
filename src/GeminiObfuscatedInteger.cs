/// <summary>
/// Declares only a public static int, xorFactor, shared by all users.
/// </summary>
public class GeminiObfuscatedInteger
{
	public static int xorFactor;
}
