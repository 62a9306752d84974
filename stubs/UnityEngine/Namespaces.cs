// A stand-in for the Unity engine, not Unity: namespaces that SaveLoad.cs imports and uses nothing from.
namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine.UI
{
}
