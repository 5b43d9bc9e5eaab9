/*
 * Runs the augmented-reality screen as one app state. Entering shows the AR scene, starts the
 * video and audio, then fades the UI canvas in. Leaving reverses this and hides the canvas only
 * after its fade-out ends. Drags on the zoom and rotate toolbars send pointer deltas to the
 * RaViewerObject on _raScene, and a sound button toggles mute and swaps its sprite.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RaState : AppState {

    [SerializeField]
    private Image zoomToolbarBackground;

    [SerializeField]
    private Image rotateToolbarBackground;

    [SerializeField]
    private GameObject _raScene;

    [SerializeField] private GameObject CanvasGameObject;
    [SerializeField] private Text text;
    [SerializeField] private AudioSource _audioSource;
    [SerializeField] private CanvasGroup Canvas;
    [SerializeField] private float durationFade;
    /// <summary>
    /// Set before each fade and cleared by the tween's end callback; the enter and exit coroutines
    /// poll it to wait for the fade to finish.
    /// </summary>
    private bool fading;


    [SerializeField] private GameObject RAScene;

    [SerializeField] private MediaPlayerCtrl mediaPlayerCtrl;

    private bool _isEnable = true;

    public void OnBeginDragZoom(BaseEventData _data) {
        // Social buttons stay disabled for the whole drag; OnEndDragZoom re-enables them and hides
        // the toolbar highlight.
        SocialButtonManager.Instance.CanInteract = false;
        setFocusUIZoomToolbar(true);
    }

    public void OnEndDragZoom(BaseEventData _data) {
        SocialButtonManager.Instance.CanInteract = true;
        setFocusUIZoomToolbar(false);
    }

    public void OnDragZoom(BaseEventData _data) {
        if (getIFStateEnabled()) {
            PointerEventData pointerData = _data as PointerEventData;
            // Vertical pointer movement drives zoom, while OnDragRotation uses horizontal
            // movement.
            _raScene.GetComponent<RaViewerObject>().scaleUpAxes(pointerData.delta.y);
        }
    }
    private bool getIFStateEnabled() {
        return _isEnable;
    }

    public void OnBeginDragRotation(BaseEventData _data) {
        SocialButtonManager.Instance.CanInteract = false;
        setFocusUIRotateToolbar(true);
    }

    public void OnEndDragRotation(BaseEventData _data) {
        SocialButtonManager.Instance.CanInteract = true;
        setFocusUIRotateToolbar(false);
    }

    public void OnDragRotation(BaseEventData _data) {
        if (getIFStateEnabled()) {
            PointerEventData pointerData = _data as PointerEventData;
            _raScene.GetComponent<RaViewerObject>().rotateUpAxes(pointerData.delta.x);
        }
    }
    private void setFocusUIZoomToolbar(bool _state) {
        if (_state) {
            zoomToolbarBackground.gameObject.SetActive(true);
        } else {
            zoomToolbarBackground.gameObject.SetActive(false);
        }
    }
    private void setFocusUIRotateToolbar(bool _state) {
        if (_state) {
            rotateToolbarBackground.gameObject.SetActive(true);
        } else {
            rotateToolbarBackground.gameObject.SetActive(false);
        }
    }

    public override IEnumerator OnEnterState()
    {
        RAScene.SetActive(true);
        mediaPlayerCtrl.Play();
        _audioSource.UnPause();
        yield return new WaitForEndOfFrame();
        text.text += ("enter ra\n");
        CanvasGameObject.SetActive(true);
        var alpha = Canvas.alpha;
        // Duration scales with the alpha still to cover, so a partly visible canvas fades in
        // faster: with alpha 0.25 and durationFade 2, the fade takes 1.5 seconds.
        var duration = (1 - alpha) * durationFade;
        fading = true;
        TweenManager.Instance.Fade(UpdateCanvas, alpha, 1, duration, () => fading = false);
        while (fading)
        {
            yield return null;
        }
        yield return new WaitForEndOfFrame();
    }

    public override IEnumerator OnExitState() {
        mediaPlayerCtrl.Stop();
        RAScene.SetActive(false);
        _audioSource.Pause();
        var alpha = Canvas.alpha;
        // Scales toward zero the same way: a fully opaque canvas takes the full durationFade, and
        // a transparent one takes none.
        var duration = alpha * durationFade;
        fading = true;
        TweenManager.Instance.Fade(UpdateCanvas, alpha, 0, duration, () => fading = false);
        while (fading) {
            yield return null;
        }
        yield return new WaitForEndOfFrame();
        // Deactivated only after the fade finishes, so the fade-out stays visible.
        CanvasGameObject.SetActive(false);
        text.text += ("exit ra\n");
    }

    private void UpdateCanvas(float f)
    {
        Canvas.alpha = f;
    }


    [SerializeField] private Sprite SoundActive;
    [SerializeField] private Sprite SoundInactif;
    [SerializeField] private Image ImageButton;
    [SerializeField] private Button SoundButton;
    private void ActiveSound(bool _active)
    {
        // Play is called only when the source is stopped; a source that is already playing is just
        // unmuted and keeps its position.
        if (_active && !_audioSource.isPlaying) {
            _audioSource.Play();
        }
        _audioSource.mute = !_active;
        UpdateSonSkin();
    }

    private bool IsSoundPlaying()
    {
        // Sound counts as on whenever the source is not muted, whether or not a clip is actually
        // playing.
        return (!_audioSource.mute);
    }

    private void UpdateSonSkin()
    {
        ImageButton.sprite = IsSoundPlaying() ? SoundActive : SoundInactif;
    }

    // Use this for initialization
    void Start () {
        SoundButton.onClick.AddListener(() => {
            Debug.Log("click");
            ActiveSound(!IsSoundPlaying());
        });
        // Sets the starting sprite from the mute flag, since otherwise the skin changes only on a
        // click.
        UpdateSonSkin();
    }
}
