#if UNITY_IPHONE
#define IOS
#endif

using UnityEngine;

namespace Kayac.Lobi.SDK {
    public class LobiRecAPIBridge {
    }
}
