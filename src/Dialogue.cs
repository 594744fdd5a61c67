/*
 * A speaker name and its lines, serializable for Inspector editing.
 */
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public class Dialogue
{
    public string name;

    [TextArea(3, 10)]
    public string[] sentences;
}
