/*
 * Turns a tool type into a fresh copy of the matching repair-bubble prefab, and clones the
 * highlight shown over a bubble. Repairable entities reach the one instance through Instance,
 * which Awake sets, so this object must wake before any entity asks for a bubble.
 */
using UnityEngine;

public class BubbleFactory : MonoBehaviour
{
    public RepairCondition PrefabPressurValue;
    public RepairCondition PrefabTape;
    public RepairCondition PrefabAxe;
    public RepairCondition PrefabTentacleRepellant;
    public RepairCondition PrefabWD41;

    public Transform BubbleBackground;

    static BubbleFactory _instance;
    public static BubbleFactory Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Each call clones a new prefab copy. Nothing, and any type not listed, gives null, which
    /// AddRepairCondition reads as no condition to add.
    /// </summary>
    public RepairCondition Create(eToolType toolType)
    {
        switch (toolType)
        {
            case eToolType.PressureValve:
                return Instantiate(PrefabPressurValue);
            case eToolType.Tape:
                return Instantiate(PrefabTape);
            case eToolType.Axe:
                return Instantiate(PrefabAxe);
            case eToolType.TentacleRepellant:
                return Instantiate(PrefabTentacleRepellant);
            case eToolType.WD41:
                return Instantiate(PrefabWD41);
            case eToolType.Nothing:
            default:
                return null;
        }
    }

    /// <summary>
    /// Clones BubbleBackground as a child of the given parent, keeping the prefab's local values,
    /// and returns its transform.
    /// </summary>
    public Transform CreateBubbleForeground(Transform parent)
    {
        return Instantiate(BubbleBackground, parent);
    }
}
