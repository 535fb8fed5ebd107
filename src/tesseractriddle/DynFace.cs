using UnityEngine;

namespace com.quavozo.tesseractriddle {
  /// <summary>
  /// One quad whose four corners are set at run time, in the order bottom-left, bottom-right,
  /// top-right, top-left; setting them fills the mesh of the face's MeshFilter.
  /// </summary>
  internal class DynFace : MonoBehaviour {
    static readonly int[] kTriangles = { 0, 2, 1, 0, 3, 2 };

    protected Mesh mMesh;
    protected Vector3[] mVerts;
    protected Vector2[] mUv;

    internal Vector3[] verts() {
      return mVerts;
    }

    /// <summary>
    /// The plain uv spans 0..1; setvertsExtra may replace it before the mesh is filled.
    /// </summary>
    internal void setverts(Vector3[] pVerts) {
      mVerts = pVerts;
      mUv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
      setvertsExtra();
      if (mMesh == null) {
        mMesh = GetComponent<MeshFilter>().mesh;
      }
      mMesh.vertices = mVerts;
      mMesh.uv = mUv;
      mMesh.triangles = kTriangles;
      assignUv2();
    }

    protected virtual void setvertsExtra() {
    }

    protected virtual void assignUv2() {
    }
  }

}
