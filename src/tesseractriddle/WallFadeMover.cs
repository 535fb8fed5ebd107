/*
 * Fades a room's wall, door and pickup alphas linearly over one second. The current room, or a
 * room given a floor direction, also fades the doors on that floor. Each tick interpolates the
 * three alphas, and update pushes them to the room and to AvailableDoors. AvailableDoors gives the
 * floor the current-floor shader until the final tick.
 */
namespace com.quavozo.tesseractriddle {
    using UnityEngine ;
	using System.Collections.Generic ;

	internal sealed class WallFadeMover : Mover {
        // constants
        public const float FAR_WALL = 0.1f ;
        public const float FAR_DOOR = 0.02f ;
        public const float FAR_PICKUP = 0.05f ;
        public const float NEXTTO_WALL = 0.4f ;
        public const float NEXTTO_DOOR = 0.06f ;
        public const float NEXTTO_PICKUP = 0.2f ;
        public const float CENTER_WALL = 0.5f ;
        public const float CENTER_DOOR = 0.1f ;
        public const float CENTER_PICKUP = 1f ;
        public const float CURR_FLOOR = 1f ;
        public const float AVAIL_DOOR = 1f ;

		private float mStartWall ;
		private float mEndWall ;
		private float mStartDoor ;
		private float mEndDoor ;
		private float mStartPickup ;
		private float mEndPickup ;

		/// <summary>
		/// Current interpolated alphas, written by doTick and read by update.
		/// </summary>
		private float mWall ;
		private float mDoor ;
		private float mPickup ;

		private Room mRoom ;

		/// <summary>
		/// Null unless pRoom is the current room or a floor direction was given.
		/// </summary>
		private AvailableDoors mAvailableDoors ;

		/* overrides of superclass */
		override protected float duration() {
			return 1f ;
		}

		override protected float ease(float t, float b, float c, float d) {
			return noEasing(t, b, c, d) ;
		}

		override protected void doTick() {
			mWall = ease(mStartWall, mEndWall) ;
			mDoor = ease(mStartDoor, mEndDoor) ;
			mPickup = ease(mStartPickup, mEndPickup) ;

			if (mAvailableDoors != null) {
				mAvailableDoors.doTick(this) ;
			}
		}

		/* package constructor */
		internal WallFadeMover(float pStartWall, 
		                       float pEndWall, 
                               float pStartDoor, 
                               float pEndDoor, 
                               float pStartPickup, 
                               float pEndPickup, 
                               Room pRoom, 
                               Gravitydir pFloorIsSpecial, 
                               Room pCurrroom, 
                               Door pDoor, 
                               bool falling) {
			mStartWall = pStartWall ;
			mEndWall = pEndWall ;
			mStartDoor = pStartDoor ;
			mEndDoor = pEndDoor ;
			mStartPickup = pStartPickup ;
			mEndPickup = pEndPickup ;
			mRoom = pRoom ;

			// The current room takes the player's orientation below instead of pFloorIsSpecial.
			if (pFloorIsSpecial != null && pRoom != pCurrroom) {
				mAvailableDoors = new AvailableDoors(pRoom, pFloorIsSpecial, pDoor, falling, false) ;
			}

			if (pRoom == pCurrroom) {
				// The current room fades its floor doors the other way, from AVAIL_DOOR 1 down to
				// NEXTTO_DOOR 0.06.
				mAvailableDoors = new AvailableDoors(pCurrroom, Forinspector.player().orientation(), pDoor, falling, true) ;
			}
		}

		internal void update() {
            mRoom.setAlpha(mWall, mDoor, mPickup) ;

			if (mAvailableDoors != null) {
				mAvailableDoors.update() ;
			}
		}
	
		internal class AvailableDoors {
			private WallStageobj mFloorStageobj ;
			private List<DoorStageobj> mAvailableDoorStageobjs ;
			private DoorStageobj mWalkingThrough ;

			private float mStartDoor ;
			private float mEndDoor ;
			private float mAvailDoor ;
	
			/* package constructor */
			internal AvailableDoors(Room pRoom, Gravitydir pGravity, Door pDoor, bool falling, bool pReverseFade) {
				// The wall in the given gravity direction is the floor whose shader is switched.
				mFloorStageobj = pRoom.wallByGravity(pGravity) ;

				mStartDoor = NEXTTO_DOOR ;
				mEndDoor = AVAIL_DOOR ;

				if (pReverseFade) {
					mStartDoor = AVAIL_DOOR ;
					mEndDoor = NEXTTO_DOOR ;
				}
	
				mAvailableDoorStageobjs = pRoom.doorsByGravity(pGravity) ;

				// When falling no door is walked through, so mWalkingThrough stays null.
				if (!falling) {
					mWalkingThrough = FindableFacePairStageobj<Door, DoorStageobj>.find(pDoor) ;
				}
	
				mFloorStageobj.setShader(Forinspector.currFloorShader()) ;
			}

			internal void doTick(WallFadeMover pOwner) {
				// This uses the owner's linear ease, so the door alpha tracks the same progress:
				// halfway from 0.06 to 1 gives 0.53.
				mAvailDoor = pOwner.ease(mStartDoor, mEndDoor) ;
	
				if (pOwner.isFinalTick()) {
					// Restoring the standard shader on the final tick makes the floor highlight
					// last exactly as long as the fade.
					mFloorStageobj.setShader(Forinspector.wallStandardShader()) ;
				}
			}

			internal void update() {
				foreach (DoorStageobj doorstageobj in mAvailableDoorStageobjs) {
					doorstageobj.setAlpha(mAvailDoor) ;
				}
	
				if (mWalkingThrough != null) {
					// The door being walked through is set straight to the end alpha instead of
					// following the fade.
					mWalkingThrough.setAlpha(mEndDoor) ;
	            }
			}
		}
	}
}
