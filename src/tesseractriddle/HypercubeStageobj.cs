/*
 * Holds the hypercube's current 4D rotation and animates moves between rooms. Each update projects
 * the rotated hypercube's ridges onto the wall objects and updates every active door. A move
 * begins in atemptGoThrough. It is refused while any animation runs, checked against the player's
 * room and gravity by canGoThrough, started by setGoal and then handed to the player. Rigidbody
 * impulses tilt the cube back toward upright while auto-orient is on. newGame must run before
 * update, since mDoors is only created there.
 */
using UnityEngine;
using System.Collections.Generic;
using com.quavozo.tesseractriddle;

namespace com.quavozo.tesseractriddle{
#pragma warning disable 660,661
internal sealed class HypercubeStageobj: MonoBehaviour {
	[SerializeField]
	WallStageobj[] iWalls ;
	[SerializeField]
	ClickrotateStageobj iRotateclickable ;

	/// <summary>
	/// Set by newGame and cleared by update, so the first frame after a reset is redrawn even
	/// without animation.
	/// </summary>
	private bool mNeedsUpdate;
	/// <summary>
	/// The current 4D rotation, shared by walls and doors. It is identity after newGame.
	/// </summary>
	private Matrix4x4 mRotation ;
	
	private Hypercube mHypercube ;
	private List<DoorStageobj> mDoors;
	
	/// <summary>
	/// One rotator and four faders make up a move. The faders cover the next room, the current
	/// room, the current room's opposite and the next room's opposite.
	/// </summary>
	private Roatation4DMover m4DRotator;
	private WallFadeMover mOppositeToNextFader ;
	private WallFadeMover mOutermostFader ;
	private WallFadeMover mNextRoomFader ;
	private WallFadeMover mCenterFader ;

	/// <summary>
	/// Each animator ticks and is dropped once done. The rotator writes mRotation before it is
	/// dropped, so its final pose stays.
	/// </summary>
	private void updateAnimation() {
	 	if(m4DRotator!=  null){
			m4DRotator.tick();
			 mRotation = m4DRotator.curr();
			 if(m4DRotator.done()){
				 m4DRotator = null;
			}
		}
	 	if(mOutermostFader !=  null){
			mOutermostFader.tick();
			mOutermostFader.update();
			if(mOutermostFader.done()) {
				mOutermostFader = null;
			}
		}
	 	if(mCenterFader !=  null){
			mCenterFader.tick();
			mCenterFader.update();
			if(mCenterFader.done()) {
				mCenterFader = null;
			}
		}
	 	if(mNextRoomFader !=  null){
			mNextRoomFader.tick();
			mNextRoomFader.update();
			if(mNextRoomFader.done()) {
				mNextRoomFader = null;
			}
		}
	 	if(mOppositeToNextFader !=  null){
			mOppositeToNextFader.tick();
			mOppositeToNextFader.update();
			if(mOppositeToNextFader.done()) {
				mOppositeToNextFader = null;
			}
		}
	}
	
	internal bool needsUpdate() {
	// Fades alone do not raise needsUpdate. Only a 4D rotation or a pending reset does.
	return isAnimating4D() || mNeedsUpdate ;
	}
	
	internal  bool isAnimating4D(){
		return m4DRotator!= null;
	}
	
	private  bool isAnimatingFade(){
		return mOppositeToNextFader != null ||  mOutermostFader != null ||  mNextRoomFader != null ||  mCenterFader != null;
	}
		
 	private bool isAnimating() {
		return isAnimating4D() || isAnimatingFade();
	}
	
	/// <summary>
	/// Later calls override earlier ones. Doors start at 0.06 and rooms at 0.4/0.06/0.2, the
	/// opposite room dims to 0.1/0.02/0.05, and the current room rises to 0.5/0.1/1, with its floor
	/// wall and floor doors fully opaque.
	/// </summary>
	private void resetAlphas(){
		Gravitydir orientation  = Forinspector.player().orientation();
		Room currRoom = Forinspector.player().room();
    	// Every cell is cast to Room, so a cell of any other type makes the cast throw.
    	Dictionary<CellId, Cell> rooms = CellFactory.instance().all();
		foreach (DoorStageobj doorstage in GetComponentsInChildren<DoorStageobj>()) {
	  		doorstage.setAlpha(0.06f);
		}
    	foreach (CellId id in rooms.Keys){
			((Room)rooms[id]).setAlpha(0.4f, 0.06f, 0.2f);
    	}
    	((Room)currRoom.opposite()).setAlpha(0.1f, 0.02f, 0.05f);
    	currRoom.setAlpha(0.5f, 0.1f, 1f);
   	 	currRoom.wallByGravity(orientation).setAlpha(1f);
    	foreach(DoorStageobj door in currRoom.doorsByGravity(orientation)){
        	door.setAlpha(1f);
    	}
	}
	
	private bool setGoal( RotationDirection direction, Door pDoor, Room pCurrRoom, bool falling) {
		if(! movementAllowed()){
			return false;
		}
		// Guaranteed by the movementAllowed check just above.
		WellenorAssertException.Assert(m4DRotator == null);
		
		Room oppositeRoom = (Room)pCurrRoom.opposite() ;
		Room destination =  pDoor.otherRoom(pCurrRoom);
		Room oppositeDest = (Room)destination.opposite();
		Gravitydir dir =  pDoor.gravitydir();
		// When falling, the next room's fade uses the reverse of the current room's inbound
		// gravity instead of the door's gravity.
		if(falling){
			dir = pCurrRoom.inboundGravity().reverse(); 
		}
		// The first six arguments match the resetAlphas levels. For example, the next room goes
		// from 0.4/0.06/0.2 to the current-room levels 0.5/0.1/1, and the centre fader does the
		// reverse.
		mNextRoomFader = new WallFadeMover(0.4f,0.5f, 0.06f, 0.1f, 0.2f,1,destination, dir, null, pDoor,falling);
		mNextRoomFader.start();
		mOutermostFader = new WallFadeMover(0.1f,0.4f, 0.02f, 0.06f, 0.05f,0.2f, oppositeRoom, null, null, null,falling);
		mOutermostFader.start();
		mOppositeToNextFader = new WallFadeMover(0.4f,0.1f, 0.06f, 0.02f, 0.2f,0.05f, oppositeDest, null, null, null,falling);
		mOppositeToNextFader.start();
		
		mCenterFader = new WallFadeMover(0.5f,0.4f, 0.1f, 0.06f, 1f,0.2f, pCurrRoom, null,pCurrRoom, pDoor,falling);
		mCenterFader.start();
		
		m4DRotator = new Roatation4DMover(mRotation , direction);
	
		m4DRotator.start();
		
		return true;
	}
	
	/// <summary>
	/// Measures the angle between the cube's up and world up and divides it by 20. It then
	/// subtracts the damped spin and converts the result into an impulse through the inertia
	/// tensor.
	/// </summary>
	private void torqueToStop(float pDamping){
		Vector3 next = transform.up ;
		Vector3 target = Vector3.up ;
		Vector3 nextCross = Vector3.Cross(next.normalized, target.normalized) ;
		float fudge = Mathf.Asin(nextCross.magnitude);
		fudge /= 20;
  		Vector3 target2 = (nextCross.normalized*fudge)/Time.fixedDeltaTime - GetComponent<Rigidbody>().angularVelocity*pDamping;
		Quaternion space = transform.rotation * GetComponent<Rigidbody>().inertiaTensorRotation;
		Vector3 newTorque = space * Vector3.Scale(GetComponent<Rigidbody>().inertiaTensor,  Quaternion.Inverse(space) * target2);
		GetComponent<Rigidbody>().AddTorque(newTorque, ForceMode.Impulse);
	}

	/// <summary>
	/// Sets the angular velocity needed to cover pPower of the angle between the two directions in
	/// one physics step. For example, a 90° gap with power 0.01 and a 0.02 s step gives about 0.785
	/// rad/s. Parallel directions give no torque.
	/// </summary>
	internal void torqueToward(Vector3 startDir, Vector3 endDir, float pPower, Vector3 pCurAngularVel){
  		Vector3 startEndCross2 = Vector3.Cross(startDir.normalized, endDir.normalized);
		float angle2 = Mathf.Asin(startEndCross2.magnitude);
		angle2 *= pPower;
		Vector3 target3 = (startEndCross2.normalized*angle2)/Time.fixedDeltaTime ;
		Quaternion space3 = transform.rotation * GetComponent<Rigidbody>().inertiaTensorRotation;
		// Scaling the target velocity in the principal-axes frame by the principal moments gives
		// the angular momentum needed. Applied as an impulse, it changes the spin by the target in
		// one step.
		Vector3 newTorque3 = space3 * Vector3.Scale(GetComponent<Rigidbody>().inertiaTensor,  Quaternion.Inverse(space3) * target3);
		GetComponent<Rigidbody>().AddTorque(newTorque3, ForceMode.Impulse);
	}
	
	internal  bool atemptGoThrough(Door pDoor){
		if(! movementAllowed()){
			return false;
		}
		PlayerStageobj player = Forinspector.player();
		Hypercube h = hypercubeRotated();
		Room currRoom = player.room();
		// The orientation is read before the move, because player.gothrough needs the pre-move
		// value.
		Gravitydir orientation = player.orientation();
		bool moveOk, falling;
		canGoThrough(out moveOk, out falling,  pDoor, currRoom, player) ;
		if(moveOk){
			// The rotation direction is taken from the current rotated hypercube before setGoal
			// starts the animation.
			RotationDirection impendingAnimation = pDoor.directionFrom(currRoom, h) ;
			moveOk = setGoal(impendingAnimation, pDoor, currRoom, falling);
			WellenorAssertException.Assert(moveOk);
			moveOk = player.gothrough(pDoor, currRoom, orientation, falling);
			WellenorAssertException.Assert(moveOk);
		}
		return moveOk ;
	}
	
	/// <summary>
	/// Input arriving while the cube or the player is animating is refused, not queued.
	/// </summary>
	private bool movementAllowed(){
		if(isAnimating()){
			return false;
		}
		if(Forinspector.player().isAnimating()){
			return false;
		}
		return true ;
	}
	
	
	/// <summary>
	/// Walking requires the door's gravity to match the player's orientation and the door to touch
	/// the current room. Otherwise the door must lead to the cell that the orientation points
	/// toward, and the move is a fall. If neither holds, both outputs stay false.
	/// </summary>
	private void canGoThrough(out bool  moveOk, out bool falling, Door pDoor , Room currRoom, PlayerStageobj player) {
		moveOk = false;
		falling = false;
		
		if(pDoor.gravitydir() == player.orientation()){  
			//in orientation
			if(pDoor.connectsRoom(currRoom)) {
				moveOk = true;  
				falling = false;
			}
		}else{
			Room inboundBelow = (Room)CellFactory.instance().find(player.orientation().toward().id()) ;
			if(pDoor.otherRoom(currRoom) == inboundBelow){
				moveOk = true; 
				falling = true;
			}
		}
	}
	
	protected void FixedUpdate() {
		if(iRotateclickable.autoorientfloor()){
			// Each physics step nudges the cube's up 1% of the way toward world up.
			torqueToward(transform.up, Vector3.up, 0.01f, Vector3.zero);
		}
	}
 
  	internal void newGame() {
		m4DRotator = null;
		mRotation = Matrix4x4.identity;
    	mNeedsUpdate = true;
		mOppositeToNextFader  = null;
		mOutermostFader  = null;
		mNextRoomFader   = null;
		mCenterFader  = null;
		mRotation = Matrix4x4.identity;
		iRotateclickable.newGame();
		mHypercube = null;
		mDoors = new List<DoorStageobj>();
		// Only direct children are scanned, and doors inactive in the hierarchy are left out of
		// updates.
		foreach(Transform tran in transform){
	  		DoorStageobj door = tran.GetComponent<DoorStageobj>();
	  		if(door != null){
				if(door.gameObject.activeInHierarchy ){//might be new game
		  			mDoors.Add(door);
				}
	  		}
		}
		transform.rotation  = Quaternion.identity;
		// Reads the player's current room and orientation, which must already be valid here.
		resetAlphas();
  	}

	/// <summary>
	/// The unrotated hypercube is built on first use. newGame clears it, so the next access
	/// rebuilds it.
	/// </summary>
	private Hypercube hypercube(){
		 if(mHypercube == null){
			mHypercube = new Hypercube();
		}
		return mHypercube;
	}

  internal Matrix4x4 rotation() {
    return mRotation;
  }

  internal Hypercube hypercubeRotated() {
    return (Hypercube)hypercube().rotated(mRotation);
  }

	internal void update(){
		// Animation advances first, so the walls and doors in this frame use the updated rotation.
		updateAnimation();
		List<Vector4[]> ridges  = hypercubeRotated().getRidges();
    	// Ridges map to walls by index, so iWalls needs at least as many entries as there are
    	// ridges.
    	for(int i=0; i<ridges.Count; i++){
			iWalls[i].update(rotation(), ridges[i]);
		}
		foreach(DoorStageobj door in mDoors){ //enumerates in order added? Yes
			door.update(rotation());
		}
		mNeedsUpdate = false;
	}

}
#pragma warning restore 660,661
}
