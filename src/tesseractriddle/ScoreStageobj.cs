/*
 * Diegetic button that shows the current points and toggles the win dialog on click. Its children
 * include flying pickups, which destroyall and destroyallButOne remove.
 */
using UnityEngine;
using System.Collections.Generic;
using com.quavozo.juice;

namespace com.quavozo.tesseractriddle{
internal sealed class ScoreStageobj : DiegeticButton {

	[SerializeField]
	TextMesh iText ;
 Throb mThrob; 
 
 protected override void doAction() {
	Forinspector.highScoreDialog().setVisible(!Forinspector.highScoreDialog().isVisible());
 }

  protected void Update(){
   if(mThrob != null){
    mThrob.tick();
    if(mThrob.isDone()){
     mThrob = null;
   } 
  }
 
}

  internal void updateScore() {
    int points = Stage.game().points();
    string txt = "" ;
    // Zero points shows empty text, while 7 shows "7". The Throb restarts on every call, even when
    // the text is unchanged.
    if(points > 0) {
      txt =   points.ToString();
    }
	iText.text = txt;
    mThrob = new Throb(iText.transform, Time.fixedTime, 1f);
  }

  internal void destroyall(){
    foreach(Transform tran in transform){
      PickupFlying flying = tran.gameObject.GetComponent<PickupFlying>();
      if(flying != null){
        GameObject.Destroy(flying.gameObject);
      }
    }
  }

  /// <summary>
  /// Keeps the last pickup child in transform order. With three pickups it destroys the first two,
  /// and with zero or one it destroys none. Destroy takes effect at the end of the frame.
  /// </summary>
  internal void destroyallButOne(){

   List<PickupFlying> pickups = new List<PickupFlying>();
    foreach(Transform tran in transform){
		PickupFlying flying = tran.gameObject.GetComponent<PickupFlying>();
		if(flying != null){
			pickups.Add(flying);
		}
	}
	int count = pickups.Count;
	for(var i=0; i<count-1; i++){
		GameObject.Destroy(pickups[i].gameObject);
	}
    
	
  }

}

}
