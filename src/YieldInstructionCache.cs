using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out one WaitForSeconds per duration, so coroutines do not allocate a new one each wait.
/// </summary>
public static class YieldInstructionCache
{
    static readonly Dictionary<float, WaitForSeconds> _timeInterval = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds WaitForSeconds(float seconds)
    {
        WaitForSeconds wfs;
        if (!_timeInterval.TryGetValue(seconds, out wfs))
        {
            wfs = new WaitForSeconds(seconds);
            _timeInterval.Add(seconds, wfs);
        }
        return wfs;
    }
}
