using UnityEngine;

/// <summary>
/// A repairable with no decay of its own; it only takes part through the inherited conditions.
/// </summary>
public class Waterleak : RepairableEntityBase
{
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
