// Stand-in for Unity namespaces that src names in a `using` but takes no type from: a namespace exists for the compiler only once it holds a type.
namespace UnityEngine.Serialization
{
    internal static class EngineNamespaceMarker { }
}

namespace UnityEngine.UIElements
{
    internal static class EngineNamespaceMarker { }
}

namespace UnityEngine.Rendering
{
    internal static class EngineNamespaceMarker { }
}
