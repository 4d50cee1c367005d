using System.Runtime.InteropServices;

namespace OBTAVEX
{
    /// <summary>
    /// Tracking data returned by value from GetData. Nothing here reads it, so it holds no fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ValrevioData
    {
    }
}
