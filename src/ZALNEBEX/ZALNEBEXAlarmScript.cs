using UnityEngine;

namespace ZALNEBEX
{
    /// <summary>
    /// An alarm trigger; the player takes its AlarmArea on entering it, and the nearest enemy that
    /// detects alarms writes its own area into it.
    /// </summary>
    public class ZALNEBEXAlarmScript : MonoBehaviour
    {
        public int AlarmArea;
    }
}
