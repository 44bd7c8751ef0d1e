// Small working replacement of the 2D Toolkit text mesh: a behaviour that holds the text it shows.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}
