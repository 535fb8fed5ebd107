/*
 * Turns pointer drags into 3D rotation of the hypercube and turns plain clicks into door moves.
 * clickPhaseBegan records the first hit point. Each doDrag then rotates the cube by the step from
 * the previous point to the new one. releaseClick either starts the auto-orient torque after a
 * drag or tries the doors under the pointer. mPrevDragClick and mDragDelta carry state between
 * these calls, and newGame must run first because autoorientfloorOn reads mDragDelta.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.quavozo.tesseractriddle{
internal sealed class ClickrotateStageobj :  InteractionTarget , ClickrotateableIF {

  /// <summary>
  /// The drag plane works out to z = -1.2, because Plane(normal (0,0,-1), d) holds the points where
  /// -z + d = 0.
  /// </summary>
  private const float TYPICAL_Z_DRAG_PLANE = -1.2f;
  private PrevDragClick mPrevDragClick;
  private DragDelta mDragDelta;

  private bool  mAutoorientfloor ;

  sealed private class PrevDragClick{
     private Vector3 mClickPt ;

    internal PrevDragClick(Vector3 pClickPt){
      mClickPt = pClickPt ;
    }

     internal Vector3 clickPt(){
      return mClickPt ;
    }
  }

  /// <summary>
  /// The two points of the latest rotation step, kept so that the release can push the cube on in
  /// the same direction.
  /// </summary>
  sealed private class DragDelta{
    private Vector3 mPrev;
    private Vector3 mLast ;

    internal DragDelta(Vector3 pPrev, Vector3 pLast){
      mPrev = pPrev ;
      mLast = pLast ;
    }

    internal Vector3 prevClickPt(){
      return mPrev ;
    }
    internal Vector3 lastClickPt(){
      return mLast ;
    }
  }

  internal override void clickPhaseBegan(Ray ray){
    RaycastHit hit;
    float dist = Mathf.Infinity ;
    Physics.Raycast(ray, out hit, dist, 1<<8);
  	// Only a hit on this object's own collider within 100 units starts a tracked drag. Otherwise
  	// mPrevDragClick keeps its old value.
  	if(GetComponent<Collider>().Raycast(ray, out hit,100f)){
      mPrevDragClick  = new PrevDragClick(hit.point) ;
    }
   }

  internal override void  doDrag(Ray ray)   {

    // Stops the cube's spin at once, so a drag always starts from rest.
    autoorientfloorOff();

    Vector3 newPoint ;
    // Without a previous point the typical plane is used. Otherwise the plane sits at the previous
    // point's depth, so the pointer keeps a steady depth through the drag.
    if(mPrevDragClick == null){
      newPoint = rayToDragPlane(ray) ; 
    }else{
      newPoint = rayToDragPlane(ray, mPrevDragClick  .clickPt().z) ; 
    }

    RaycastHit hit;
  	bool facehit = GetComponent<Collider>().Raycast(ray,out hit, Mathf.Infinity); 
    if(mPrevDragClick != null) {

      Vector3 hitPt;
      if(facehit) {
        hitPt = hit.point;
      }else{
        hitPt = newPoint - transform.position ;
      }       
            
      // This is the rotation that carries the previous point's direction onto the current one,
      // premultiplied so that it acts in world axes. For example, from (1,0,0) to (0,1,0) it adds
      // 90° about z.
      Quaternion qFromTo = Quaternion.FromToRotation(mPrevDragClick.clickPt(),hitPt );
      Forinspector.hypercubeStageobj().transform.rotation = qFromTo *  Forinspector.hypercubeStageobj().transform.rotation ;
      Stage.instance().spining3d();
      mDragDelta = new DragDelta(mPrevDragClick.clickPt(), hitPt);

    }

    // The current point becomes the next call's start, so each call rotates only by the latest
    // step.
    if(facehit){
      mPrevDragClick  = new PrevDragClick(hit.point);
    }else{
      mPrevDragClick  = new PrevDragClick(newPoint -  Forinspector.hypercubeStageobj().transform.position);
    }

  }

  internal override void  releaseClick(Ray ray, bool pWasDrag)   {
    if(pWasDrag) {
      mPrevDragClick  = null;
      // A release after a drag applies one push along the last drag step.
      autoorientfloorOn();
    } else {
      Stage game = Stage.instance();
      float dist = Mathf.Infinity ;
      RaycastHit[] hits = Physics.RaycastAll(ray, dist, 1<<8);
      if(game.gothroughDoorAlowed()) {
        // Keying by distance orders the hits nearest first. Of several hits at the same distance,
        // only the first is kept.
        SortedDictionary<float,RaycastHit> byDist = new SortedDictionary<float,RaycastHit>();
        foreach (RaycastHit hit in hits) {
          if( ! byDist.ContainsKey(hit.distance)){         
             byDist.Add(hit.distance, hit);
          }
        }
        foreach (var pair in byDist) {
          DoorClickableStageobj maybeclickable = pair.Value.collider.GetComponent<DoorClickableStageobj>();
          // The nearest door that the hypercube accepts wins, and the loop stops, so one click
          // makes at most one move.
          if(Forinspector. hypercubeStageobj() .atemptGoThrough(maybeclickable.door())){
            Stage.instance().enteredDoor();
            break ;
          }
        }
      }
    }
  }

  public Quaternion movementOrinetation(){
    return Forinspector.hypercubeStageobj().transform.rotation;
  }

  internal void  newGame()   {
    mPrevDragClick = null;
    // A zero delta means a release before any drag pushes nothing: the cross product is zero, so
    // the torque is zero.
    mDragDelta = new DragDelta(Vector3.zero, Vector3.zero);
    autoorientfloorOff();
  }

	internal bool autoorientfloor(){
		return mAutoorientfloor ;
	}
	
	private void autoorientfloorOn(){
		mAutoorientfloor = true ;
		Forinspector.hypercubeStageobj().torqueToward(mDragDelta.prevClickPt(), mDragDelta .lastClickPt(), 1f, Vector3.zero);
	}

	private void autoorientfloorOff(){
		mAutoorientfloor = false ;
		// Zeroing the angular velocity stops both the release push and any spin left over.
		Forinspector.hypercubeStageobj().GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	}

 private Vector3 rayToDragPlane(Ray ray) {
    return rayToDragPlane(ray, TYPICAL_Z_DRAG_PLANE) ;
  }

  private Vector3 rayToDragPlane(Ray ray, float pZdragPlane) {
    float dist ;
    Plane dragPlane = new Plane(new Vector3(0,0,-1),pZdragPlane);
    // The assert requires the ray to cross the plane. Plane.Raycast returns false for a parallel
    // ray or for a crossing behind the origin.
    WellenorAssertException.Assert(dragPlane.Raycast(ray, out dist));
    return ray.GetPoint(dist) ;
  }

}
}
