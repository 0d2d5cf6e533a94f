/*
 * Error logging contract, typed by the category T it reports for.
 */
namespace Jalvavik.Monitoring.Abstract;

public interface IMonitoringService<T>
{
    void LogError(string message);

    void LogException(Exception exception);
}
