/*
 * A tool that reports tentacle repellant as its repair type.
 */
using UnityEngine;

public class TentacleRepellant : ToolBase
{
    public override eToolType Type { get { return eToolType.TentacleRepellant; } }
}
