/*
 * Server-sent events callback signatures and the connection states an EventSource moves through.
 */
namespace BestHTTP.ServerSentEvents
{
    public delegate void OnErrorDelegate(EventSource eventSource, string error);
    public delegate void OnEventDelegate(EventSource eventSource, Message message);
    public delegate void OnGeneralEventDelegate(EventSource eventSource);
    public delegate void OnMessageDelegate(EventSource eventSource, Message message);
    /// <summary>
    /// Returns a bool, unlike the other callbacks here, so the handler can answer a retry.
    /// </summary>
    public delegate bool OnRetryDelegate(EventSource eventSource);
    /// <summary>
    /// Receives both the previous and the new state in a single call.
    /// </summary>
    public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);

    public enum States
    {
        Initial = 0,
        Connecting = 1,
        Open = 2,
        Retrying = 3,
        Closing = 4,
        Closed = 5,
    }
}
