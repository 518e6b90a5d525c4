/*
 * Counts the triangles of the mesh filters and skinned meshes on this object, or on its children
 * as well, and appends the total to the object's name.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriangleCounter : MonoBehaviour {
    public bool includeChildrend;
    public bool includeInactive;
    public List<MeshFilter> filterList = new List<MeshFilter>();
    public List<SkinnedMeshRenderer> skinMesh = new List<SkinnedMeshRenderer>();
    [ContextMenu("CountTriangle")]
    public void CountTriangle() {
        filterList.Clear();
        skinMesh.Clear();
        if (includeChildrend) {
            // GetComponentsInChildren also returns this object's own components; includeInactive
            // only matters on this path.
            filterList.AddRange(gameObject.GetComponentsInChildren<MeshFilter>(includeInactive));
        } else {
            var targetFilter = gameObject.GetComponent<MeshFilter>();
            if (targetFilter != null) {
                filterList.Add(targetFilter);
            }
        }

        int meshTriangleCount = 0;
        for (int i = 0; i < filterList.Count; i++) {
            if (filterList[i].sharedMesh != null) {
                // triangles holds three indices per triangle across all submeshes, hence the
                // division by 3.
                meshTriangleCount += filterList[i].sharedMesh.triangles.Length / 3;
            }
        }

        if (includeChildrend) {
            skinMesh.AddRange(gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(includeInactive));
        } else {
            var targetSkinMesh = gameObject.GetComponent<SkinnedMeshRenderer>();
            if (targetSkinMesh != null) {
                skinMesh.Add(targetSkinMesh);
            }
        }

        for (int i = 0; i < skinMesh.Count; i++) {
            if (skinMesh[i].sharedMesh != null) {
                meshTriangleCount += skinMesh[i].sharedMesh.triangles.Length / 3;
            }
        }

        RenameWithCountNumber(meshTriangleCount);
    }

    public void RenameWithCountNumber(int num) {
        // Cuts the name at the first colon before appending, so a recount replaces the number:
        // "Car:1200" becomes "Car:1350". A name that already contains a colon loses everything
        // after it.
        int index = gameObject.name.IndexOf(":");
        if (index != -1) {
            gameObject.name = gameObject.name.Substring(0, index);
        }
        gameObject.name = gameObject.name + ":" + num;
    }

}
