using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the app's states: each is entered and exited as a coroutine.
/// </summary>
public abstract class AppState : MonoBehaviour {

    public abstract IEnumerator OnEnterState();

    public abstract IEnumerator OnExitState();
}
