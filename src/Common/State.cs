/*
 * A stack-based state machine in which each State is also an ActionManager, so it carries its own
 * timed action channels. StateMachine keeps named templates and pushes fresh instances made by
 * CreateInstance. It wires each instance's PopState, PushState and PostEvent delegates back to
 * itself, and states then drive transitions only through those delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public abstract class State : ActionManager
    {
        public string Name;
        public float PassedTime;
        public float StateTime;
        bool timeOut;


        public Action PopState;
        public Action<string> PushState;
        public Action<int, object> PostEvent;

        public abstract State CreateInstance();

        /// <summary>
        /// Hides ActionManager.Update: the state's actions run first, then time is checked. With
        /// the default StateTime of 0, the first Update already times out. On the tick that times
        /// out, OnUpdate is skipped, and OnTimeOut fires only once per Enter.
        /// </summary>
        public void Update(float elapsedTime)
        {
            base.Update(elapsedTime);

            PassedTime += elapsedTime;
            if (PassedTime >= StateTime && !timeOut)
            {
                OnTimeOut();
                timeOut = true;
            }
            else
                OnUpdate(elapsedTime);
        }

        public void Enter()
        {
            PassedTime = 0;
            timeOut = false;
            OnEnter();
        }

        public void Exit()
        {
            OnExit();
        }

        public virtual void CoverBy(State state)
        {
        }

        public virtual void ExposeBy(State state)
        {
        }

        /// <summary>
        /// Relies on the delegates set by StateMachine.Push, so it works only on an instance the
        /// machine created. The pop runs this state's Exit before the new state enters.
        /// </summary>
        public void SwitchTo(string name)
        {
            PopState();
            PushState(name);
        }

        protected virtual void OnEnter()
        {
        }

        protected virtual void OnExit()
        {
        }

        protected virtual void OnTimeOut()
        {
        }

        public virtual void OnUpdate(float elapsedTime)
        {
        }

        public virtual bool OnEvent(State sender, int eventid, object context)
        {
            return false;
        }



    }





    public class StateMachine<S> where S : State
    {
        protected SortedDictionary<string, S> templates = new SortedDictionary<string, S>();
        protected List<S> stateStack = new List<S>();


        public S Peek()
        {
            if (stateStack.Count == 0)
                return null;

            return stateStack[stateStack.Count - 1];
        }

        public void RegisterState(S state)
        {
            // SortedDictionary.Add throws if another template already has the same Name.
            templates.Add(state.Name, state);
        }

        public void Push(string stateName)
        {
            // An unregistered name is ignored without any notice.
            if (templates.ContainsKey(stateName))
            {
                S state = templates[stateName];
                S ret = (S)state.CreateInstance();
                ret.PopState = () => {
                    Pop();
                };

                ret.PushState = (name) =>
                {
                    Push(name);
                };

                ret.PostEvent = (eventid, context) =>
                {
                    DoEvent(ret, eventid, context);
                };



                // The previous top is told it is covered before the new state enters.
                if (stateStack.Count > 0)
                {
                    state = stateStack[stateStack.Count - 1];
                    state.CoverBy(ret);
                }
                stateStack.Add(ret);
                ret.Enter();


            }
        }

        public void Pop()
        {
            // The stack must not be empty. The new top is notified by ExposeBy before the popped
            // state's Exit runs.
            State popped = stateStack[stateStack.Count - 1];

            stateStack.RemoveAt(stateStack.Count - 1);

            if (stateStack.Count > 0)
            {
                S state = stateStack[stateStack.Count - 1];
                state.ExposeBy(popped);
            }


            popped.Exit();

        }


        public void Update(float elapsedTime)
        {

            // Every state on the stack updates, not only the top, bottom first. The loop runs over
            // a copy, so pushes and pops inside an update do not disturb it.
            State[] temp = stateStack.ToArray();
            foreach (State state in temp)
            {
                state.Update(elapsedTime);
            }


        }


        public void DoEvent(State sender, int eventid, object context)
        {

            State[] temp = stateStack.ToArray();
            foreach (State state in temp)
            {
                // The sender never receives its own event, and the first other state that returns
                // true stops delivery.
                if (state == sender)
                    continue;

                if (state.OnEvent(sender, eventid, context))
                    return;
            }
        }
    }
}
