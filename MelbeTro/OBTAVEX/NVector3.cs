using System.Runtime.InteropServices;

namespace OBTAVEX
{
    /// <summary>
    /// A position passed by value to setHmdTrackingCenter, laid out as the native x, y, z floats.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NVector3
    {
        public float x;
        public float y;
        public float z;
    }
}
