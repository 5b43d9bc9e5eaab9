/*
 * Two tracking states: the target is being tracked, or tracking was lost.
 */
using UnityEngine;

public enum State
{
    Tracking,
    Losttracking
}
