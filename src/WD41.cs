using UnityEngine;

/// <summary>
/// A tool that reports WD41 as its repair type.
/// </summary>
public class WD41 : ToolBase
{
    public override eToolType Type { get { return eToolType.WD41; } }
}
