/*
 * Gives out a new copy of its tool prefab on every activation.
 */
using UnityEngine;

public class ItemSpawnBox : MonoBehaviour
{
    public ToolBase ToolPrefab;

    public ToolBase Activate()
    {
        return Instantiate(ToolPrefab);
    }
}
