/*
 * Schedules callbacks over time on numbered channels. Each channel is a FIFO queue of
 * ActionHandler objects. On every ActionManager.Update only the head of each queue is advanced by
 * ActionHandler.Run, and it is dequeued once Run returns true. Actions on one channel therefore
 * run one after another, while different channels run side by side. A handler is immediate (one
 * call after a delay), persist (called every tick) or loop (called once per interval).
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public class ActionHandler
    {
        public object context;

        public float waitTime = 0.0f;
        public float runTime = 0.0f;
        public float loopTime = 0.0f;
        public float currentLoopTime = 0.0f;



        public int runCount = 0;
       

        public ActionType type;



        public float planTime = -1;
        public int planCount = -1;

        public ImmediateAction immAction;
        public LoopAction loopAction;
        public PersistAction persistAction;

        /// <summary>
        /// Advances the handler by one tick and returns true when it is finished. Nothing runs
        /// until the summed deltas have used up waitTime; the tick that uses it up already executes
        /// the action.
        /// </summary>
        public bool Run(float timeDelta)
        {
            waitTime -= timeDelta;
            if (waitTime > 0.0f) return false;

            if (type == ActionType.Immediate)
            {
                immAction(context);
                return true;
            }
            else if (type == ActionType.Persist)
            {
                
                // The callback sees runTime from before this tick. With planTime 1 and deltas of
                // 0.5 it is called with 0, 0.5 and 1.0, and that third call ends it. With planTime
                // at or below zero, only the callback's return value ends it.
                bool ret = persistAction(context, runTime);

                if (planTime > 0 && runTime >= planTime)
                    return true;

                ++runCount;
                runTime += timeDelta;

                return ret;


            }else if (type == ActionType.Loop)
            {
                currentLoopTime += timeDelta;
                runTime += timeDelta;
                // At most one callback runs per tick, and any surplus carries over. With loopTime
                // 1 and deltas of 0.4, the totals go 1.4 (fire, keep 0.4), 0.8, 1.2 (fire, keep
                // 0.2). The manager starts currentLoopTime at loopTime, so the first tick after
                // the wait fires at once.
                if (currentLoopTime >= loopTime)
                {
                    currentLoopTime -= loopTime;

                    bool ret = loopAction(context, runCount);

                    ++runCount;

                    // A positive planCount ends the loop after that many callbacks, whatever the
                    // callback returned.
                    if (planCount > 0 && runCount >= planCount)
                        return true;
                    else
                        return ret;
                } else
                    return false;
                

            }
            return true;
        }
    }

    public class ActionManager
    {
        private Dictionary<int, Queue<ActionHandler>> actions = new Dictionary<int, Queue<ActionHandler>>();
        private Random random = new Random();

        private void CreateChannel(int channel)
        {
            if (!actions.ContainsKey(channel))
            {
                actions[channel] = new Queue<ActionHandler>();
            }
        }
        public void DoImmediateAction(int channel, ImmediateAction action, object context, float waitTime)
        {
            CreateChannel(channel);
            ActionHandler handler = new ActionHandler();
            handler.immAction = action;
            handler.waitTime = waitTime;
            handler.context = context;
            handler.type = ActionType.Immediate;

            actions[channel].Enqueue(handler);
        }

        public int DoImmediateAction(ImmediateAction action, object context, float waitTime)
        {
            int channel = GetFreeChannel();
            DoImmediateAction(channel, action, context, waitTime);

            return channel;
        }
      
        public void DoLoopAction(int channel, LoopAction action, object context, float waitTime, int planCount, float loopTime)
        {
            CreateChannel(channel);
            ActionHandler handler = new ActionHandler();
            handler.loopAction = action;
            handler.loopTime = loopTime;
            handler.planCount = planCount;
            handler.waitTime = waitTime;
            handler.context = context;
            handler.currentLoopTime = loopTime;
            handler.type = ActionType.Loop;

            actions[channel].Enqueue(handler);
        }

        public int DoLoopAction(LoopAction action, object context, float waitTime, int planCount, float loopTime)
        {
            int channel = GetFreeChannel();
            DoLoopAction(channel, action, context, waitTime,planCount, loopTime);

            return channel;

        }

        public void DoPersistAction(int channel, PersistAction action, object context, float waitTime, float planTime)
        {
            CreateChannel(channel);
            ActionHandler handler = new ActionHandler();
            handler.persistAction = action;
            handler.waitTime = waitTime;
            handler.planTime = planTime;

            handler.context = context;
            handler.type = ActionType.Persist;

            actions[channel].Enqueue(handler);
        }

        public int DoPersistAction(PersistAction action, object context, float waitTime, float planTime)
        {
            int channel = GetFreeChannel();
            DoPersistAction(channel, action, context,waitTime,planTime);

            return channel;
        }



        public void ClearAll()
        {
            actions.Clear();
        }

        public bool ClearChannel(int channel)
        {
            // Returns false for an unknown or already empty channel. The emptied queue stays in
            // the dictionary until a later Update removes it.
            if (actions.ContainsKey(channel) && actions[channel].Count > 0)
            {
                actions[channel].Clear();
                return true;
            }
            return false;
        }

        public int GetFreeChannel()
        {
            // Random.Next yields 0 to int.MaxValue - 1, so generated channels are zero or negative
            // and never equal a positive channel number chosen by a caller. The number is not
            // reserved until a handler is enqueued on it.
            int channel = -random.Next();

            while (actions.ContainsKey(channel))
                channel = -random.Next();

            return channel;
        }
      

        public void Update(float timeDelta)
        {
            if (actions == null)
                return;


            List<int> toRemove = new List<int>();
            

            // Keys are copied first because callbacks may add or remove channels while the loop
            // runs.
            int[] channels = actions.Keys.ToArray();
            foreach (int channel in channels)
            {
                // A callback may have cleared all channels, this one among them.
                if (!actions.ContainsKey(channel))
                    continue;
                if (actions[channel].Count == 0)
                {
                    // A channel is dropped only on the tick after its last handler finished,
                    // because removal happens here and not right after the dequeue.
                    toRemove.Add(channel);
                    continue;
                }

                ActionHandler action = actions[channel].Peek();
                if (action.Run(timeDelta))
                {
                    // Dequeue only while the action is still at the head, since the callback may
                    // have replaced, cleared or removed the channel's contents.
                    if (actions.ContainsKey(channel) && actions[channel].Count > 0 && actions[channel].Peek() == action)
                        actions[channel].Dequeue();
                }
            }
                    

            foreach (int channel in toRemove)
            {
                actions.Remove(channel);
            }
        }
    }



}
