/*
 * Holds the text of a UI input field so static code can poll it: SetText copies the field into
 * text and RemoveText clears it. It also runs coroutines for callers that have no MonoBehaviour of
 * their own.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TextSetter : MonoBehaviour
{
    public string text = "";
    [SerializeField] private Text inputText;

    public void Awake()
    {
        inputText.text = "";
    }

    public void SetText()
    {
        text = inputText.text;
    }

    public void StartChildCoroutine(IEnumerator coroutine)
    {
        StartCoroutine(coroutine);
    }

    public void RemoveText()
    {
        text = "";
    }
}
