/*
 * Holds the tutorial's two buttons and two canvases, checks at Start that all four are assigned,
 * and shows or hides each canvas through one logging helper.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutoView : MonoBehaviour
{
    public Button PrintButton;
    public Button RaButton;

    [SerializeField] private GameObject TutoCanvas;
	[SerializeField] private GameObject LoadRaCanvas;

    void Start()
    {
        if (PrintButton == null || RaButton == null || TutoCanvas == null || LoadRaCanvas == null)
        {
            throw new Exception("Il manque des référencse sur le TutoView");
        }
    }

    private void ActiveCanvas(bool _active, GameObject canvas)
    {
        // Logs every show or hide with the canvas name.
        Debug.Log("Active "+ canvas.name + " " + _active);
        canvas.SetActive(_active);
    }

	public void ActiveLoadRa(bool _active)
    {
		ActiveCanvas(_active, LoadRaCanvas);
    }

    public void ActiveTuto(bool _active)
    {
        ActiveCanvas(_active, TutoCanvas);
    }
}
