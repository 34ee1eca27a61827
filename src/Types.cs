/*
 * Mecanim event types: parameter and emit kinds for events, a context struct for the event being
 * fired together with its controller, layer, state and tag hashes, and the parameter types and
 * comparison modes for event conditions.
 */
using UnityEngine;
using System;

public enum MecanimEventParamTypes
{
    None,
    Int32,
    Float,
    String,
    Boolean
}

public enum MecanimEventEmitTypes
{
    Default,
    Upwards,
    Broadcast,
}

/// <summary>
/// Plain value struct, so assigning it copies all five fields.
/// </summary>
public struct EventContext
{
    public MecanimEvent current;
    public int controllerId;
    public int layer;
    public int stateHash;
    public int tagHash;
}

public enum EventConditionParamTypes
{
    Int,
    Float,
    Boolean,
}

public enum EventConditionModes
{
    Equal,          // ==
    NotEqual,       // !=
    GreaterThan,    // >
    LessThan,       // <
    GreaterEqualThan,   // >=
    LessEqualThan,  // <=
}
