/*
 * A tool that reports the axe as its repair type.
 */
using UnityEngine;

public class Axe : ToolBase
{
    public override eToolType Type { get { return eToolType.Axe; } }

    void Start()
    {
        
    }
  
}
