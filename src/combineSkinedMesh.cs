/*
 * At Start, merges every active MeshFilter in this object and its children into one new mesh on
 * this object's own MeshFilter, hiding each source object.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]

public class combineSkinedMesh : UnityEngine.MonoBehaviour
{
    void Start()
    {
        UnityEngine.MeshFilter[] meshFilters = GetComponentsInChildren<UnityEngine.MeshFilter>();
        UnityEngine.CombineInstance[] combine = new UnityEngine.CombineInstance[meshFilters.Length];

        for (int i = 0; i < meshFilters.Length; i++)
        {

            combine[i].mesh = meshFilters[i].sharedMesh;
            combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
            meshFilters[i].gameObject.active = false;


        }

        transform.GetComponent<MeshFilter>().mesh = new UnityEngine.Mesh();
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);

        // The loop also hid this object, since its own MeshFilter is in the list, so it is shown
        // again to display the merged mesh.
        transform.gameObject.active = true;

    }
}
