/*
 * Holds the marker URL and AR scene build index set in the Inspector and exposes them read-only;
 * Start throws if the URL is empty or the index is negative.
 */
using UnityEngine;
using System;

public class TutoModel : MonoBehaviour
{
    [SerializeField] private string _urlTag;
    [SerializeField] private int _indexRaScene;

    private void Start()
    {
        if (string.IsNullOrEmpty(_urlTag) || _indexRaScene < 0){
            throw new Exception("UrlTag and indexRaScene must be have default value");
        }
    }

    public string UrlTag
    {
        get{ return _urlTag; }
    }
    public int IndexRaScene
    {
        get { return _indexRaScene; }
    }
}
