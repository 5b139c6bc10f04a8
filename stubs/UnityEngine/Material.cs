// Stand-in for Unity's Material: a blank placeholder (the art is missing).
namespace UnityEngine
{
    public class Material : Object
    {
    }
}
