/*
 * Sends monitoring calls to the ILogger for T, logging messages and exceptions at error level with
 * the text as the Message template value.
 */
using Jalvavik.Monitoring.Abstract;

namespace Jalvavik.Api.Example;

public sealed class LoggerMonitoringService<T> : IMonitoringService<T>
{
    private readonly ILogger<T> _logger;

    public LoggerMonitoringService(ILogger<T> logger)
    {
        _logger = logger;
    }

    public void LogError(string message)
    {
        _logger.LogError("{Message}", message);
    }

    public void LogException(Exception exception)
    {
        _logger.LogError(exception, "{Message}", exception.Message);
    }
}
