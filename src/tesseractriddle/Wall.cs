/*
 * Links two neighbouring rooms, records the RidgeId that CellFactory gives the pair, and stores
 * for each side which gravity points at the other room: room one with room two's inbound gravity,
 * and room two with room one's. Rooms are compared by reference, and lookups by room and gravity
 * ids go through isDefinedBy.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle
{
  sealed class Wall
  {
    private class RoomGravityDefinition
    {
      private CellId mRoom;
      private CellId mGravity;

      internal RoomGravityDefinition(Room pRoom, Gravitydir pGravity)
      {
        mRoom = pRoom.id();
        mGravity = pGravity.id();
      }

      internal CellId room()
      {
        return mRoom;
      }

      internal CellId gravity()
      {
        return mGravity;
      }
    }

    private RidgeId mRidgeId;
    private Room mOne;
    private Room mTwo;
    private RoomGravityDefinition[] mRoomGravityDefinition;

    internal Wall(Room pOne, Room pTwo)
    {
      mOne = pOne;
      mTwo = pTwo;
      mRidgeId = CellFactory.instance().toRidgeId(mOne, mTwo);
      mRoomGravityDefinition = new RoomGravityDefinition[2];
      mRoomGravityDefinition[0] = new RoomGravityDefinition(mOne, mTwo.inboundGravity());
      mRoomGravityDefinition[1] = new RoomGravityDefinition(mTwo, mOne.inboundGravity());
    }

    internal RidgeId ridgeId()
    {
      return mRidgeId;
    }

    internal bool hasRoom(Room pRoom)
    {
      return mOne == pRoom || mTwo == pRoom;
    }

    /// <summary>
    /// Returns null when pRoom is neither side.
    /// </summary>
    internal Room otherRoom(Room pRoom)
    {
      if (pRoom == mOne)
      {
        return mTwo;
      }
      if (pRoom == mTwo)
      {
        return mOne;
      }
      return null;
    }

    /// <summary>
    /// Sum of the two rooms' volume vectors.
    /// </summary>
    internal Vector4 asVector4()
    {
      return mOne.volume().asVector4() + mTwo.volume().asVector4();
    }

    /// <summary>
    /// A pair matches when it equals the first stored definition in either order, room then gravity
    /// or gravity then room.
    /// </summary>
    internal bool isDefinedBy(CellId pRoom, CellId pGravity)
    {
      for (int i = 0; i < 1; i++)
      {
        if (mRoomGravityDefinition[i].room() == pRoom && mRoomGravityDefinition[i].gravity() == pGravity)
        {
          return true;
        }
        if (mRoomGravityDefinition[i].room() == pGravity && mRoomGravityDefinition[i].gravity() == pRoom)
        {
          return true;
        }
      }
      return false;
    }
  }
}
