/*
 * Shared HTTP types: connection and request lifecycle states, the supported methods, the protocol
 * contract, and the callback signatures for redirects, progress, header enumeration and
 * completion.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP
{
    /// <summary>
    /// Called with the connection that has become available for reuse.
    /// </summary>
    internal delegate void HTTPConnectionRecycledDelegate(ConnectionBase conn);

    /// <summary>
    /// Lifecycle of one connection, from Initial through processing, redirect, upgrade or shutdown
    /// to Free, or ending in TimedOut or Closed.
    /// </summary>
    internal enum HTTPConnectionStates
    {
        Initial = 0,
        Processing = 1,
        Redirected = 2,
        Upgraded = 3,
        WaitForProtocolShutdown = 4,
        WaitForRecycle = 5,
        Free = 6,
        AbortRequested = 7,
        TimedOut = 8,
        Closed = 9,
    }

    /// <summary>
    /// Stored as a byte, so each method takes one byte where it is kept.
    /// </summary>
    public enum HTTPMethods : byte
    {
        Get = 0,
        Head = 1,
        Post = 2,
        Put = 3,
        Delete = 4,
        Patch = 5,
    }

    /// <summary>
    /// Values from Finished onward are end states of a request: finished, error, aborted or timed
    /// out.
    /// </summary>
    public enum HTTPRequestStates
    {
        Initial = 0,
        Queued = 1,
        Processing = 2,
        Finished = 3,
        Error = 4,
        Aborted = 5,
        ConnectionTimedOut = 6,
        TimedOut = 7,
    }

    public interface IProtocol
    {
        bool IsClosed { get; }
        void HandleEvents();
    }

    public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, Uri redirectUri);
    /// <summary>
    /// Download progress is reported as int and upload progress as long, so download counts are
    /// bounded by int.MaxValue.
    /// </summary>
    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, int downloaded, int downloadLength);
    public delegate void OnHeaderEnumerationDelegate(string header, List<string> values);
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
    public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);

    /// <summary>
    /// Protocols a connection can speak; Unknown is the zero default.
    /// </summary>
    public enum SupportedProtocols
    {
        Unknown = 0,
        HTTP = 1,
        WebSocket = 2,
        ServerSentEvents = 3,
    }
}
