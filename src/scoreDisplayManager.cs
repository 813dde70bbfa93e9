/*
 * Holds one score-label slot: its viewport anchor, its jittered target, and its current label,
 * which is null when the slot is free.
 */
using UnityEngine;

public class scoreDisplayManager {
    public GameObject scoreGO;
    public Vector3 Position;

    public Vector3 randomPosition;

    public scoreDisplayManager(Vector3 position, bool used)
    {
        Position = position;
        }
}
