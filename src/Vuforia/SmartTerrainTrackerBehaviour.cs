using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This class is mainly used as a setting container to hold the SmartTerrainTracker settings
    /// in editor.
    /// It is also used to initialize the SmartTerrainTracker on Android and iOS
    /// </summary>
    public class SmartTerrainTrackerBehaviour : SmartTerrainTrackerAbstractBehaviour
    {
    }
}
