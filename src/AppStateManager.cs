using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the AppState's OnEnterState when the marker is found and its OnExitState when it is lost.
/// A repeated value changes nothing, and a change that comes during another waits for it to finish.
/// </summary>
public class AppStateManager : MonoBehaviour {

    [SerializeField] private CustomDefaultTrackableEventHandler trackableEventHandler;
    [SerializeField] private AppState appState;

    private State state = State.Losttracking;
    private Coroutine lastChange;

    void Start () {
        trackableEventHandler.onTrackingFound += () => ChangeState(State.Tracking);
        trackableEventHandler.onTrackingLost += () => ChangeState(State.Losttracking);
    }

    private void ChangeState(State _state) {
        if (state == _state)
            return;
        state = _state;
        lastChange = StartCoroutine(RunChange(lastChange, _state));
    }

    private IEnumerator RunChange(Coroutine previous, State _state) {
        if (previous != null)
            yield return previous;
        yield return StartCoroutine(_state == State.Tracking ? appState.OnEnterState() : appState.OnExitState());
    }
}
