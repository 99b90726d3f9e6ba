/*
 * In DEBUG builds, MaybeFail throws an IOException at random with probability FailureRate, 0.1 by
 * default.
 */
using System;
using System.Diagnostics;
using System.IO;

internal sealed class FaultInjector
{
    public static double FailureRate = 0.1;
    private static Random _rnd = new Random();

    [Conditional("DEBUG")]
    public static void MaybeFail()
    {
        double d = _rnd.NextDouble();
        if (d < FailureRate)
            throw new IOException();
    }
}
