/*
 * A tool that reports tape as its repair type.
 */
using UnityEngine;

public class Tape : ToolBase
{
    public override eToolType Type { get { return eToolType.Tape; } }
}
