using System;

namespace TransferXENAXData.Transfer;

/// <summary>
/// A time limit that starts when it is created.
/// </summary>
internal class SimpleTimer
{
    private readonly DateTime end;

    public SimpleTimer(TimeSpan limit)
    {
        end = DateTime.Now + limit;
    }

    public bool IsTimeout()
    {
        return DateTime.Now >= end;
    }
}
