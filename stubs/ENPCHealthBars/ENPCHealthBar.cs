// Stand-in for the ENPC Health Bars asset's ENPCHealthBar: keeps the value and maximum it shows.
using UnityEngine;

namespace SnazzlebotTools.ENPCHealthBars
{
    public class ENPCHealthBar : MonoBehaviour
    {
        public int Value;
        public int MaxValue;
    }
}
