/*
 * A tentacle that gets a random bubble whenever it is activated, hides itself when repaired, and
 * drops any leftover bubble when deactivated.
 */
using UnityEngine;

public class Tentaclearm : RepairableEntityBase
{
    public override void Repair()
    {
        base.Repair();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The check keeps a bubble that is already present when it is re-enabled.
    /// </summary>
    void OnEnable()
    {
        if (RepairCondition == null)
        {
            AddRepairCondition(GetNextNeededTool());
        }
    }

    /// <summary>
    /// Clearing here means the next activation always gets a new bubble.
    /// </summary>
    void OnDisable()
    {
        if (RepairCondition != null)
        { 
            Destroy(RepairCondition.gameObject);
            RepairCondition = null;

        }
    }
}
