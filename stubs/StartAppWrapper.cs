// Stand-in for the ad SDK's StartAppWrapper: prints that an ad was loaded or shown, and nothing else.
using System;

public static class StartAppWrapper
{
    private static bool loaded;

    public static void loadAd()
    {
        loaded = true;
        Console.WriteLine("ad loaded");
    }

    public static void showAd()
    {
        if (loaded)
        {
            loaded = false;
            Console.WriteLine("ad shown");
        }
    }
}
