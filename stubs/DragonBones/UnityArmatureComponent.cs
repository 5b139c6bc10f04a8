// Stand-in for the DragonBones namespace, which src names only by `using`: one placeholder type so the using compiles.
namespace DragonBones
{
    public class UnityArmatureComponent
    {
    }
}
