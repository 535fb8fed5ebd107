/*
 * Declares a sealed exception that passes its message to the base Exception, plus two static
 * Assert overloads.
 */
using System;

internal sealed class WellenorAssertException : Exception
{
    internal static void Assert(bool param)
    {
    }

    internal static void Assert(bool param, string msg)
    {
    }

    internal WellenorAssertException(string msg) : base(msg)
    {
    }
}
