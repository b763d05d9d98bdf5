// Stand-in for the AdMob Unity plugin (namespace admob): it serves no ads, it prints what it was
// asked to set up or show.
using System;

namespace admob
{
    public enum AdSize { Banner }

    public enum AdPosition { BOTTOM_CENTER }

    public class Admob
    {
        static readonly Admob instance = new Admob();

        public static Admob Instance()
        {
            return instance;
        }

        public void initAdmob(string bannerID, string interstitialID)
        {
            Console.WriteLine("admob: set up banner " + bannerID + " and interstitial " + interstitialID);
        }

        public void showBannerRelative(AdSize size, AdPosition position, int marginY)
        {
            Console.WriteLine("admob: " + size + " banner shown at " + position);
        }

        public void showInterstitial()
        {
            Console.WriteLine("admob: interstitial shown");
        }
    }
}
