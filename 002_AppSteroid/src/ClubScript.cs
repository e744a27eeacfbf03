/*
 * Recolors a club by giving the MeshRenderer of each direct child the material at index _color.
 */
using UnityEngine;

public class ClubScript : MonoBehaviour {

    [SerializeField]
    Material[] colorMaterial = null;

    public void ChangeColor(int _color) {
        foreach (Transform child in transform)
        {
            child.GetComponent<MeshRenderer>().material = colorMaterial[_color];
        }
    }
}
