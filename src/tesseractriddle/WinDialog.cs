/*
 * Dialog showing points out of 48, moves and elapsed time. It slides between y=2 and y=0 when
 * shown or hidden. setVisible activates the object and starts a WinDialogMover, and Update ticks
 * the mover and refreshes the text each frame. Clicking the dialog hides it.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle{
internal sealed class WinDialog : DiegeticButton {

	[SerializeField]
	TextMesh iTitleText ;
	[SerializeField]
	TextMesh iMovesText ;
	[SerializeField]
	TextMesh iTimeText ;
	[SerializeField]
	GameObject iPleaseRateArea ;
	
	private WinDialogMover mMover ;
	
	protected override void doAction() {
		 setVisible(false);
	}

	protected void Update(){
        update();
    	updateText();
    }
	
	internal void update(){
		// The done check comes before the tick, so a finished hide deactivates the object one
		// frame after its last tick. Update then stops running.
		if(mMover != null){
			if(mMover.done()){
				if(! mMover.isShow()){
				 	gameObject.SetActive(false);
				}
				mMover = null ;
			}else{
				mMover.tick();			
			}
		}
	}
	
	internal void updateText(){
		// Only exactly 48 points switches the title to completed and shows the rating area.
		if(Stage.game().points() == 48){
			iTitleText.text = "Completed!";
			iPleaseRateArea.SetActive(true);
		}else{
			iTitleText.text = "Points: " + Stage.game().points().ToString() + " of " + 48.ToString() ;
			iPleaseRateArea.SetActive(false);
		}
		iMovesText.text = "Moves: " + Stage.game().moves().ToString() ;
		iTimeText.text = "Time: " +  Stage.game().age().ToString("0.0");
	
	}

	internal bool isVisible(){
		return gameObject.activeSelf ;
	}
	
	/// <summary>
	/// Hiding keeps the object active until its mover finishes, so the slide-out stays visible. A
	/// new call replaces any running mover.
	/// </summary>
	internal void setVisible(bool becomeVisible){
		if(becomeVisible){
		 	gameObject.SetActive(true);
			mMover = new WinDialogMover(true, this);
			mMover.start();
		}else{
			mMover = new WinDialogMover(false, this);
			mMover.start();
		}
		 
	}

	sealed private class WinDialogMover : Mover {
		
		private WinDialog mDialog ;
		private bool mShow ;
		private Vector3 mStart ;
		private Vector3 mEnd ;

		protected override float ease(float t, float b, float c, float d){
			return Mover.prePostBounceEase(t,b,c,d);
		}
		protected override float duration(){
			return 0.5f ;
		}
		
	 	protected override void doTick(){
			mDialog.transform.position = ease(mStart,mEnd);
		}

		/// <summary>
		/// Only y is animated, with x and z taken from the current position. Show runs 2→0 and hide
		/// runs 0→2, from fixed heights rather than the current one.
		/// </summary>
		internal WinDialogMover(bool pShow, WinDialog pDialog ){
			mDialog = pDialog ;
			mShow = pShow ;
			mStart = mEnd = pDialog.transform.position ;
			if(pShow){
				mStart.y = 2 ;
				mEnd.y = 0 ;
			}else{
				mStart.y = 0;
				mEnd.y = 2 ;
			}
			
		}
		
		internal bool isShow(){
			return mShow ;
		}
	}

}
}
