namespace CsMidevel.MidevelMemory
{
    /// <summary>
    /// Nothing is taken from this namespace; 007 FrmDevice.2.cs names it in a using, and a
    /// namespace only exists in the assembly when it holds a type.
    /// </summary>
    internal static class MidevelMemory
    {
    }
}
