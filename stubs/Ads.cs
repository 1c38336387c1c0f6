// Stand-in for the ad services Chartboost and TapForTap: no ad is shown, only whether a banner would be up is kept.
namespace ChartboostSDK {
    public static class Chartboost {
        public static bool isImpressionVisible() => false;
    }
}

public static class TapForTap {
    public static bool bannerShown;

    public static void CreateAdView() {
        bannerShown = true;
    }

    public static void RemoveAdView() {
        bannerShown = false;
    }
}
