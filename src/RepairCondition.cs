/*
 * A repair bubble that names the tool it needs, with Amount defaulting to one.
 */
using UnityEngine;

[System.Serializable]
public class RepairCondition : MonoBehaviour
{
    public eToolType ToolType;
    public int Amount = 1;
}
