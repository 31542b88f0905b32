// Stand-in for the Google Play in-app billing: it keeps the public key only. Nothing is ever bought.
public class GooglePlayIAB
{
	public static string PublicKey = string.Empty;
}
