/*
 * States of a SignalR connection, from Initial through authentication, negotiation and connecting
 * to Connected, Reconnecting or Closed.
 */
namespace BestHTTP.SignalR
{
    public enum ConnectionStates
    {
        Initial = 0,
        Authenticating = 1,
        Negotiating = 2,
        Connecting = 3,
        Connected = 4,
        Reconnecting = 5,
        Closed = 6,
    }
}
