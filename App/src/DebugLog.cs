/*
 * Trace is Conditional on DEBUG, so calls to it vanish from other builds, and its body is empty.
 */
using System.Diagnostics;

internal sealed class DebugLog
{
    [Conditional("DEBUG")]
    public static void Trace(string s)
    {
    }
}
