/*
 * Scene object for one door. It builds its Door from the serialized wall ridge, gravity cell and
 * offset. Each update rotates the door in 4D, projects its ridges into the face, moves the child
 * clickable to match and recolours the face. datum() lets FindableFacePairStageobj map a Door back
 * to this object.
 */
using UnityEngine;
using System.Collections.Generic;
using com.quavozo.juice;

namespace  com.quavozo.tesseractriddle{
internal sealed class DoorStageobj : FindableFacePairStageobj <Door, DoorStageobj> {
	[SerializeField]
	RidgeId  iWall;
	[SerializeField]
	CellId  iGravityDir;
	[SerializeField]
	int  iSidewaysOffset;

	private Door mDoor;
	private DoorClickableStageobj mDoorClickable;
	private ColorPingPong mColorMover ;

	protected override Door datum(){
		return door();
	}

	protected override DynFace prefab(){
		return Forinspector.doorFace();
	}

	internal com.quavozo.tesseractriddle.Door door(){
		// The Door is built lazily from the serialized ridge, gravity and offset, and kept
		// afterwards. Filling the registry builds this object's door too, so it is filled first.
		if (mDoor == null){
			Door.forWall(RidgeFactory.instance().find(iWall));
		}
		if (mDoor == null){
		 	mDoor = com.quavozo.tesseractriddle.Door.create(RidgeFactory.instance().find(iWall),
					Gravitydir.findGravity(iGravityDir), iSidewaysOffset );
		}
		return mDoor;
	}

	/// <summary>
	/// The blue–red ping-pong is created on the first call. Each call then applies its current
	/// colour through setColorNotAlpha.
	/// </summary>
	internal void updateColor(){
		if(mColorMover == null){
			mColorMover = new ColorPingPong (Color.blue, Color.red);
		}
		Color next = mColorMover.color();
		setColorNotAlpha(next);
	}

	internal void update(Matrix4x4 pRotation)   {
		// The rotation is applied to a new rotated mesh, while door() stays the unrotated source
		// for every frame.
		Mesh4D door4DRotated = door().rotated(pRotation);
		List<Vector3[]> doorRidges = Mesh4D.ridgesProjected3D(door4DRotated.getRidges());
		for(int i=0 ; i< doorRidges.Count ; i++) {
			setverts(doorRidges[i]);
		}
		// The clickable follows this object's face mesh and the rotated door's projected centre,
		// so clicks land where the door is drawn.
		clickable().update(mFace, door4DRotated);
		updateColor() ;
	}



	/// <summary>
	/// Looks up the first child DoorClickableStageobj once and caches it.
	/// </summary>
	private DoorClickableStageobj clickable(){
		if(mDoorClickable == null){
			mDoorClickable = GetComponentInChildren<DoorClickableStageobj>();
		}
		return mDoorClickable ;
	}

}
}
