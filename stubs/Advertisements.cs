// Stand-in for the ads plugin: there is no ad service here, so an interstitial shows nothing.
public class Advertisements
{
    public static readonly Advertisements Instance = new Advertisements();

    public void ShowInterstitial(string placement)
    {
    }
}
