/*
 * Logs a named analytics event whose parameters come as an array, a list or a name-keyed
 * dictionary.
 */
using System.Collections.Generic;

public interface IAnalyticsController
{
    void LogEvent(string id, Parameter[] parameters);
    void LogEvent(string id, List<Parameter> parameters);
    void LogEvent(string id, Dictionary<string, object> parameters);
}
