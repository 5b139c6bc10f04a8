// Stand-in for the A* Pathfinding Project's AIDestinationSetter: the target that the AIPath on the same object heads for.
using UnityEngine;

namespace Pathfinding
{
    public class AIDestinationSetter : MonoBehaviour
    {
        public Transform target;
    }
}
