/*
 * Gives the renderer a random opaque colour while the pointer is over it, and white once it
 * leaves.
 */
using UnityEngine;

public class CubeListener : MonoBehaviour
{
    public void MyPointerEnter()
    {
        GetComponent<Renderer>().material.color = new Color(Random.Range(0, 1.0f), Random.Range(0, 1.0f), Random.Range(0, 1.0f), 1);
    }

    public void MyPointerLeave()
    {
        GetComponent<Renderer>().material.color = Color.white;
    }
}
