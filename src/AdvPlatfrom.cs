/// <summary>
/// Identifies an ad network by a fixed integer. The values are explicit and sparse. MyTarget's 32
/// is listed out of numeric order, but only its value counts when comparing or casting.
/// </summary>
public enum AdvPlatfrom
{
    Topon = 0,
    Facebook = 1,
    Admob = 2,
    Inmobi = 3,
    Applovin = 5,
    Mintegral = 6,
    Mopub = 7,
    Ylh = 8,
    Chartboost = 9,
    Tapjoy = 10,
    Ironsource = 11,
    UnityAd = 12,
    Vungle = 13,
    AdColony = 14,
    CSJ = 15,
    AppNext = 21,
    Baidu = 22,
    Nend = 23,
    Maio = 24,
    StartApp = 25,
    Kuaishou = 28,
    Sigmob = 29,
    GoogleAdManger = 33,
    Ogury = 36,
    Fyber = 37,
    Huawei = 39,
    Helium = 40,
    Kidoz = 45,
    MyTarget = 32,
    A4G = 48,
    MiMeng = 49,
    Pangle = 50,
    Yky = 51
}
