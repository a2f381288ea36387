/*
 * A tool that reports the pressure valve as its repair type.
 */
using UnityEngine;

public class PressureValve : ToolBase
{
    public override eToolType Type { get { return eToolType.PressureValve; } }
}
