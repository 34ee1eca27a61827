/*
 * Strategy pattern sample: two concrete strategies log their names, Context picks one from a
 * string in its constructor and runs it, and StrategyFactory returns a new instance for the same
 * strings.
 */
using UnityEngine;

/// <summary>
/// 策略模式
/// </summary>
public abstract class Strategy
{
    /// <summary>
    /// Each concrete strategy overrides this to log its own class name through Debug.Log.
    /// </summary>
    public abstract void Mathf();
}
class ConcreteStrategyA : Strategy
{
    public override void Mathf()
    {
        Debug.Log("ConcreteStrategyA");
    }
}
class ConcreteStrategyB : Strategy
{
    public override void Mathf()
    {
        Debug.Log("ConcreteStrategyB");
    }
}

public class Context
{
    private Strategy st;

    /// <summary>
    /// Only "A" and "B" select a strategy, and RunFunction needs one to have been selected.
    /// </summary>
    public Context(string type)
    {

       switch (type)
        {
            case "A":
                st = new ConcreteStrategyA();
                break;
            case "B":
                st = new ConcreteStrategyB();
                break;
        }
    }

    public void RunFunction()
    {
        st.Mathf();
    }
}

public class StrategyFactory
{
    /// <summary>
    /// Returns a new ConcreteStrategyA for "A" and a new ConcreteStrategyB for "B"; any other
    /// string returns null.
    /// </summary>
    public static Strategy CreateStrategy(string type)
    {
        Strategy st = null;
        switch (type)
        {
            case "A":
                st = new ConcreteStrategyA();
                break;
            case "B":
                st = new ConcreteStrategyB();
                break;
        }
        return st;
    }
}
