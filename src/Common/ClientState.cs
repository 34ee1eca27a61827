/*
 * Client states add GUI, fixed-update, mouse and packet hooks, and the machine forwards each of
 * these to the states on its stack. GUI, packet and click calls walk a snapshot of the stack from
 * bottom to top and stop at the first state that returns true. Fixed updates reach every state.
 */
using System.Linq;

namespace Common
{
    public abstract class ClientState : State
    {
        public virtual bool OnGUI()
        {
            return false;
        }
        public virtual void OnFixedUpdate()
        {
        }


        public virtual bool OnMouseClick(int button)
        {
            return false;
        }

        public virtual bool OnPacket(IPacket packet)
        {
            return false;
        }

    }

    public class ClientStateMachine : StateMachine<ClientState>
    {
        public void OnGUI()
        {
            // A copy is walked so that a handler can push or pop states without disturbing the
            // iteration.
            ClientState[] temp = stateStack.ToArray();
            foreach (ClientState state in temp)
            {
                if (state.OnGUI())
                    return;
            }
        }

        public void OnFixedUpdate()
        {
            ClientState[] temp = stateStack.ToArray();
            foreach (ClientState state in temp)
            {
                state.OnFixedUpdate();
            }

        }
        public void OnPacket(IPacket packet)
        {
            ClientState[] temp = stateStack.ToArray();
            foreach (ClientState state in temp)
            {
                if (state.OnPacket(packet))
                    return;
            }
        }

        public void OnMouseClick(int button)
        {
            ClientState[] temp = stateStack.ToArray();
            foreach (ClientState state in temp)
            {
                if (state.OnMouseClick(button))
                    return;
            }
        }


    }
}
