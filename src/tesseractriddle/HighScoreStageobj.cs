/*
 * Shows the latest record in a TextMesh. Each record method sets the text and starts a new Throb,
 * and Update ticks it each frame until it reports done.
 */
using UnityEngine;
using com.quavozo.juice;

namespace com.quavozo.tesseractriddle{
internal sealed class HighScoreStageobj : MonoBehaviour {

 [SerializeField]
 private TextMesh iText;
 
 Throb mThrob;  
 
 
  protected void Update(){
   if(mThrob != null){
    	mThrob.tick();
    	if(mThrob.isDone()){
    	 	mThrob = null;
   	}
   }
  }
 
 
 internal void  moveRecord(int  moves)   {
  iText.text= "Record moves " + moves.ToString();
  mThrob = new Throb(iText.transform, Time.fixedTime, 1f);
 }

 
 internal void  timeRecord(float time)   {
  // The time is shown with one decimal, so 12.345 becomes 12.3.
  iText.text = "Record time " + time.ToString("0.0");
  mThrob = new Throb(iText.transform, Time.fixedTime, 1f);
 }
 
 internal void  pointsRecord()   {
  iText.text = "Record points" ;
  mThrob = new Throb(iText.transform, Time.fixedTime, 1f);
 }
 
 /// <summary>
 /// Only the text is cleared. A Throb that is still running keeps ticking.
 /// </summary>
 internal void  clear()   {
  iText.text = "";
 }
}

}
