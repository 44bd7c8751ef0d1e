// Small working replacement of the car controller's follow camera: the height and distance it keeps
// behind the car. Nothing is drawn.
using UnityEngine;

public class RCCCarCamera : Behaviour
{
    public float height, distance;
}
