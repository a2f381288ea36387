/*
 * Base class for anything that can be repaired. It holds at most one RepairCondition bubble, made
 * through BubbleFactory and placed at BubblePosition above the entity. A character uses the held
 * tool only when IsToolNeeded matches it, and then calls Repair to destroy the bubble.
 * SetBubbleHighlight adds or removes a clone laid over the current bubble.
 */
using System;
using UnityEngine;

public class RepairableEntityBase : MonoBehaviour
{
    public Vector3 BubblePosition = new Vector3(0, 1.5f, 0);
    public eToolType[] NeededRepairTools;
    public RepairCondition RepairCondition;
    public float maxHp;
    public float currentHp;

    /// <summary>
    /// The highlight is a child of the bubble, so destroying the bubble destroys it too.
    /// </summary>
    Transform BubbleHighlight;

    // Start is called before the first frame update
    protected virtual void Start()
    {

        currentHp = maxHp;
    }

    /// <summary>
    /// A second call while a bubble exists does nothing, so an unrepaired entity never stacks
    /// bubbles.
    /// </summary>
    public void AddRepairCondition(eToolType neededTool)
    {
        // alredy a repair condition set
        if (RepairCondition != null)
        {
            return;
        }

        RepairCondition repairCondition = BubbleFactory.Instance.Create(neededTool);
        if (repairCondition == null)
        {
            return;
        }

        RepairCondition = repairCondition;
        repairCondition.transform.parent = transform;
        repairCondition.transform.localPosition = BubblePosition;
    }

    public void SetBubbleHighlight(bool enable)
    {
        if (RepairCondition == null)
        {
            return;
        }

        // Any old highlight is destroyed first, so repeated enables leave only one.
        if (enable)
        {
            if (BubbleHighlight != null)
            {
                Destroy(BubbleHighlight.gameObject);
            }

            BubbleHighlight = BubbleFactory.Instance.CreateBubbleForeground(RepairCondition.transform);
            BubbleHighlight.position = RepairCondition.transform.position;
        }
        else
        {
            if (BubbleHighlight != null)
            {
                Destroy(BubbleHighlight.gameObject);
                BubbleHighlight = null;
            }
        }
    }

    public bool IsToolNeeded(eToolType tool)
    {
        return RepairCondition != null && RepairCondition.ToolType == tool;
    }

    /// <summary>
    /// Expects a bubble to exist; callers reach this only after IsToolNeeded returned true.
    /// </summary>
    public virtual void Repair()
    {
        Destroy(RepairCondition.gameObject);
        RepairCondition = null;
    }

    public eToolType GetNextNeededTool()
    {
        int length = NeededRepairTools.Length;
        if (length == 0)
        {
            return eToolType.Nothing;
        }

        // The integer Range excludes its upper bound, so three tools give an index from 0 to 2.
        int index = UnityEngine.Random.Range(0, length);
        return NeededRepairTools[index];
    }
}
