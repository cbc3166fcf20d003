// Stand-in for the Hippo ad SDK's Android callback delegates: src/Hippo.cs declares them for the iOS build
// only, and HippoBannerAd, HippoInterstitialAd and HippoVideoAd use them on Android too.
#if UNITY_ANDROID

public delegate void HippoBannerAdClick();
public delegate void HippoBannerAdError(int errorcode, string errormsg);
public delegate void HippoBannerAdLoaded();
public delegate void HippoBannerAdShow();

public delegate void HippoInterstitialAdClick();
public delegate void HippoInterstitialAdClose();
public delegate void HippoInterstitialAdError(int errorcode, string errormsg);
public delegate void HippoInterstitialAdLoaded();
public delegate void HippoInterstitialAdShow();

public delegate void HippoVideoAdClick();
public delegate void HippoVideoAdClose();
public delegate void HippoVideoAdError(int errorcode, string errormsg);
public delegate void HippoVideoAdLoaded();
public delegate void HippoVideoAdReward();
public delegate void HippoVideoAdShow();
public delegate void HippoVideoAdStart();

#endif
