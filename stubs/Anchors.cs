// Anchors for namespaces the code imports and calls nothing from (GoogleMobileAds,
// GoogleMobileAds.Api, DG.Tweening, ArabicSupport): C# rejects a `using` of a namespace that holds
// no type, so each gets one empty placeholder type.

namespace GoogleMobileAds
{
    internal static class NamespaceAnchor { }
}

namespace GoogleMobileAds.Api
{
    internal static class NamespaceAnchor { }
}

namespace DG.Tweening
{
    internal static class NamespaceAnchor { }
}

namespace ArabicSupport
{
    internal static class NamespaceAnchor { }
}
