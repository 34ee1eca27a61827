/*
 * Callback signatures for immediate, loop-counted and timed actions, each given a context object.
 */
namespace Common
{
    //实现带返回值和参数的委托
    public delegate bool LoopAction(object context, int loopCount);
    public delegate void ImmediateAction(object context);
    public delegate bool PersistAction(object context, float runTime);
}
