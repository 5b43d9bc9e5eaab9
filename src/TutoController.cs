/*
 * Wires the tutorial screen's two buttons. One opens the marker URL from TutoModel in the browser.
 * The other hides the tutorial canvas, shows the loading canvas and loads the AR scene
 * asynchronously by its build index.
 */
using UnityEngine;
using System.Collections;
using System;

public class TutoController : MonoBehaviour {

	[SerializeField] private TutoModel tutoModel;
    [SerializeField] private TutoView tutoView;

    void Start()
    {
        // Throws at startup if either reference is missing, before any listener is added.
        if (tutoModel == null || tutoView == null)
        {
            throw new Exception("TutoModel and TutoView must be instantiated and reference to TutoController");
        }
        tutoView.ActiveTuto(true);
		tutoView.ActiveLoadRa(false);
        tutoView.PrintButton.onClick.AddListener(GetMarker);
        tutoView.RaButton.onClick.AddListener(GoToRa);
    }

    private void GoToRa()
    {
        StartCoroutine(LoadRaLevel());
    }

	private IEnumerator LoadRaLevel()
	{
		yield return new WaitForEndOfFrame();
		tutoView.ActiveTuto(false);
		tutoView.ActiveLoadRa(true);
		// The coroutine ends once the scene has finished loading.
		yield return Application.LoadLevelAsync(tutoModel.IndexRaScene);
	}

    private void GetMarker()
    {
        Application.OpenURL(tutoModel.UrlTag);
    }

    void Destroy()
    {
        tutoView.PrintButton.onClick.RemoveAllListeners();
        tutoView.RaButton.onClick.RemoveAllListeners();
    }
}
