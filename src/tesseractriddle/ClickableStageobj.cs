/*
 * Places a clickable object at a face's projected centre and turns it so that its forward is the
 * first edge and its up is the second edge.
 */
using UnityEngine;

namespace  com.quavozo.tesseractriddle{
internal abstract class ClickableStageobj : MonoBehaviour{
 
	internal void update(DynFace pOwner, Mesh4D pOwnerRotated){
		update((Vector4)Vector4Util.project3D(pOwnerRotated.center()), pOwner.verts());
	}
 
	internal void  update(Vector4 center, Vector3[] verts)   { 
		transform.localPosition = Vector4Util.project3D(center);
		transform.localRotation = Quaternion.LookRotation(verts[1]-verts[0], verts[2]-verts[0]);
	}
 
}
}
