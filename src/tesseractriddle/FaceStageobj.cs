using UnityEngine;

namespace com.quavozo.tesseractriddle {
  /// <summary>
  /// A stage object drawn as one face, which it clones from prefab() as its child on first use.
  /// </summary>
  internal abstract class FaceStageobj : MonoBehaviour {
    protected DynFace mFace;

    protected abstract DynFace prefab();

    DynFace face() {
      if (mFace == null) {
        mFace = Instantiate(prefab());
        mFace.transform.parent = transform;
        mFace.transform.localPosition = Vector3.zero;
        mFace.transform.localRotation = Quaternion.identity;
      }
      return mFace;
    }

    Material material() {
      return face().GetComponent<Renderer>().material;
    }

    internal void setverts(Vector3[] pVerts) {
      face().setverts(pVerts);
    }

    internal void setAlpha(float pAlpha) {
      Color color = material().color;
      color.a = pAlpha;
      material().color = color;
    }

    internal void setColorNotAlpha(Color pColor) {
      pColor.a = material().color.a;
      material().color = pColor;
    }

    internal void setShader(Shader pShader) {
      material().shader = pShader;
    }
  }

}
