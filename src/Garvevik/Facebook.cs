#if UNITY_ANDROID || UNITY_IPHONE

using UnityEngine;

namespace Garvevik{
public delegate void OnFacebookFeed(string param);
}
#endif
