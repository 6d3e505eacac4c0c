/// <summary>
/// Native struct whose CopyFrom does nothing, leaving the destination unchanged.
/// </summary>
internal unsafe struct NativeBlock
{
    public static void CopyFrom(NativeBlock* destination, NativeBlock* source)
    {
    }
}
