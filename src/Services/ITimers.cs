using System;

namespace Jalmevia.Services
{
    /// <summary>
    /// Durata dell'ultima lettura e scrittura del database e dell'ultima lettura dal web service.
    /// </summary>
    public interface ITimers
    {
        TimeSpan? DataBaseReadTime { get; }
        TimeSpan? DataBaseWriteTime { get; }
        TimeSpan? WebServiceReadTime { get; }
    }
}
