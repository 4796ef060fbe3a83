using System.Linq;
using UnityEngine;

// Static class for utilities that are slightly more complex than simple math functions.
public static class ProgramUtil
{
    // An arctangent over the full circle, in degrees from -180 to 180.
    public static float ATanFull(float x, float z)
    {
        // Arguments go to Atan2 as (x, z), so 0 degrees faces +z and 90 faces +x; (1, 0) gives 90.
        return Mathf.Atan2(x, z) / Constant.DEG_TO_RAD;
    }
}
