// Stand-in for the Google Play billing: it keeps the public key only. Nothing is ever bought.
public class GooglePlay
{
	public static string PublicKey = string.Empty;
}
