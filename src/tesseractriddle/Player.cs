/*
 * Holds the player's room and 4D transform, starting in the WN room with YN gravity and resting
 * between that room's center and its floor.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle {
    internal sealed class Player
    {
        internal const float CENTER_TO_FLOOR_MUTLIPLE = 0.8f;
        internal static readonly Vector4 PLAYER_POS_4D = Hypercube.VISUAL_CENTER_VOLUME;
        Transform4D mTransform;
		Room mRoom;

        /// <summary>
        /// Offsets the room's volume vector along the gravity direction by the multiple; with 0.8
        /// the player sits 0.8 of that direction vector toward the floor.
        /// </summary>
        internal static Vector4 calcRestPostion(Room pCell, Gravitydir pOrient, float pGravityMultiple)
        {
            return pCell.volume().asVector4() + (pOrient.toDirection() * pGravityMultiple);
        }

        internal Player()
        {            
			Room startCell = (Room)CellFactory.instance().find(CellId.WN);
			setTransform(Player.calcRestPostion(startCell, Gravitydir.YN, Player.CENTER_TO_FLOOR_MUTLIPLE), startCell, Gravitydir.YN);
        }

        internal void setTransform(Vector4 pPosition, Room pRoom, Gravitydir pOrient)
        {
            mRoom = pRoom;
            mTransform = new Transform4D(pPosition, pOrient);
        }
        internal Transform4D transform()
        {
            return mTransform;
        }
		internal Room room()
		{
			return mRoom;
		}
    }
}
