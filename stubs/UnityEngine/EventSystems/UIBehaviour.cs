// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour: the base of the UI components, with the life-cycle hooks they override.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }
    }
}
