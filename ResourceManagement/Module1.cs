/*
 * Declares static counters, flags and Progress.State slots of Module1, plus an ExitCallbackList,
 * each stored at a fixed memory address.
 */
using System.Runtime.CompilerServices;
using b;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps this static value-type field at one address for the program's
    /// whole run, so pointers to it stay valid.
    /// </summary>
    [FixedAddressValueType]
    internal static int ActiveStepCount;

    [FixedAddressValueType]
    internal static Progress.State ActiveProgress;

    [FixedAddressValueType]
    internal static bool IsProgressRunning;

    [FixedAddressValueType]
    internal static Progress.State PendingProgress;

    [FixedAddressValueType]
    internal static int PendingStepCount;

    [FixedAddressValueType]
    internal static Progress.State CompletedProgress;

    [FixedAddressValueType]
    internal static Progress.State FailedProgress;

    [FixedAddressValueType]
    internal static ExitCallbackList ExitRecordList;
}
