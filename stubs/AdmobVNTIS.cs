// Stand-in for the ad service, which is not rebuilt here: it prints the ad it would show.
using System;

public static class AdmobVNTIS
{
    public static void _showBanner() { Console.WriteLine("[ad] banner"); }
}

public static class AdmobVNTIS_Interstitial
{
    public static void _showInterstitial() { Console.WriteLine("[ad] interstitial"); }
}
