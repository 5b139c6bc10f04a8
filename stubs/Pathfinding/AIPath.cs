// Stand-in for the A* Pathfinding Project's AIPath: with no graph its path to the AIDestinationSetter's target is a straight line, taken again each frame while canSearch and walked at maxSpeed while canMove.
using UnityEngine;

namespace Pathfinding
{
    public class AIPath : MonoBehaviour
    {
        public bool canMove = true;
        public bool canSearch = true;
        public float maxSpeed = 1f;

        private bool hasPath;
        private Vector3 destination;

        private void Update()
        {
            if (canSearch)
            {
                AIDestinationSetter setter = GetComponent<AIDestinationSetter>();
                if (setter != null && setter.target != null)
                {
                    destination = setter.target.position;
                    hasPath = true;
                }
            }
            if (canMove && hasPath)
                transform.position = Vector3.MoveTowards(transform.position, destination, maxSpeed * Time.deltaTime);
        }
    }
}
