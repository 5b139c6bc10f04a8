// Stand-in for Unity's RenderSettings: keeps the ambient colours that code sets.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color ambientSkyColor { get; set; }
        public static Color ambientEquatorColor { get; set; }
        public static Color ambientGroundColor { get; set; }
    }
}
