/*
 * Links the 4D Player model to its 3D object. Each update advances any running PlayerMover and
 * copies its position, room and orientation into the Player. It then places the object by rotating
 * and projecting the 4D position. gothrough starts a move through a door unless one is already
 * running. When the move ends, the game is told the player moved, the shadow reappears and, if the
 * game reports a pickup, the high score dialog opens. newGame must run before update.
 */
namespace com.quavozo.tesseractriddle {
    using UnityEngine;

	//two identities of player - 4d and 3d - encapsulated into one class
	internal sealed class PlayerStageobj : MonoBehaviour {
		[SerializeField] private ShadowStageobj iShadow ; 
		private Player mPlayer ;
		private PlayerMover mGradualTranslator ;

		public GameObject getGameObject() {
			return gameObject ;
		}
	
		internal void newGame() {
			mPlayer = new Player() ;
			mGradualTranslator = null ;
		}

		internal void update() {
			if (mGradualTranslator != null) {
				mGradualTranslator.tick() ;
				mPlayer.setTransform(mGradualTranslator.currPosition(),
                                     mGradualTranslator.currRoom(),
                                     mGradualTranslator.currOrientation()) ;
				
				if (mGradualTranslator.done()) {
					mGradualTranslator = null ;
					// Only reached once per move, because the mover is cleared just before.
					bool haspickup = Stage.game().playerMoved() ;
					iShadow.gameObject.SetActive(true) ;
					

					if (haspickup) {
						Forinspector.highScoreDialog().setVisible(true) ;
					}
				}
			}
			
			transform.localPosition = Vector4Util.project3D(Forinspector.hypercubeStageobj().rotation() * mPlayer.transform().position()) ;
		}

		internal bool isAnimating() {
			return mGradualTranslator != null ;
		}

		internal bool gothrough(Door pDoor, Room pCurrRoom, Gravitydir currOrient, bool falling) {
			if (isAnimating()) {
				return false ;
			}
			
			Room otherRoom = pDoor.otherRoom(pCurrRoom) ;
			Gravitydir targetOrient = pDoor.gravitydir() ;
			if (falling) {
				// Falling lands opposite the current room's inbound gravity instead of using the
				// door's direction, and hides the shadow until the move finishes.
				targetOrient = pCurrRoom.inboundGravity().reverse() ;
				iShadow.gameObject.SetActive(false) ;
			}
	
			mGradualTranslator = new PlayerMover(pCurrRoom, currOrient, otherRoom, targetOrient, pDoor, falling) ;
			mGradualTranslator.start() ;
			
			return true ;
		}
	
		internal Room room() {
			return mPlayer.room() ;
		}
	
		internal Gravitydir orientation() {
			return mPlayer.transform().orientation() ;
		}
	
		internal Vector4 position4D() {
			return mPlayer.transform().position() ;
		}
	}
}
