namespace OBTAVEX
{
    /// <summary>
    /// Controller button passed to SetTurnAroundKey.
    /// </summary>
    public enum EControlerButtonType
    {
        eMenuButton,
        eGripButton,
        eTouchpadButton,
    }
}
