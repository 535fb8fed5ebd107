/*
 * Animates the player through a door between two rooms as a chain of short timed legs. When
 * falling, the constructor builds three legs: ease to the door, drop to the floor under it, then
 * slide to the rest position. Otherwise it builds two: ease to the door, then ease out to the rest
 * position; every leg lasts 0.3 s. tick() advances the current leg and, when it finishes, starts
 * the next at the exact end time of the previous one. The last finished leg is kept so position,
 * room and orientation can still be read after done().
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle
{
  sealed class PlayerMover
  {

    /// <summary>
    /// Shared state for one leg: mPostion is written by each subclass's doTick, and the room and
    /// orientation fixed at construction are what PlayerMover reports while this leg is current.
    /// </summary>
    private abstract class PlayerSubMover : Mover
    {

      private const float CEILING_TO_FLOOR_MUTLIPLE = 1.7f;
      protected const float DURATION = 0.3f;
      protected Vector4 mPostion;
      protected Room mRoom;
      protected Gravitydir mOrientaion;

      protected PlayerSubMover(Room pRoom, Gravitydir pOrientaion)
      {
        mRoom = pRoom;
        mOrientaion = pOrientaion;
      }

      internal Vector4 currPosition()
      {
        return mPostion;
      }

      internal Room currRoom()
      {
        return mRoom;
      }

      internal Gravitydir currOrientation()
      {
        return mOrientaion;
      }

      /// <summary>
      /// Offsets the door center along the orientation's direction vector scaled by 1.7; e.g.
      /// center (0,2,0,0) with direction (0,-1,0,0) gives (0,0.3,0,0).
      /// </summary>
      protected static Vector4 floorPositionDirectlyUnderDoor(Door pDoor, Gravitydir pOrientaion)
      {
        return pDoor.center() + (pOrientaion.toDirection() * CEILING_TO_FLOOR_MUTLIPLE);
      }
    }

    /// <summary>
    /// Moves from a start point to the door center; the subclasses only choose the easing curve.
    /// </summary>
    private abstract class PointToDoor : PlayerSubMover
    {
      private Vector4 mStart;
      private Door mDoor;

      protected override float duration()
      {
        return DURATION;
      }

      protected override void doTick()
      {
        mPostion = ease(mStart, mDoor.center());
      }

      internal PointToDoor(Vector4 pStart, Door pDoor, Room pRoom, Gravitydir pOrientaion) : base(pRoom, pOrientaion)
      {
        mStart = pStart;
        mDoor = pDoor;
      }

    }

    private sealed class PointToDoorInWall : PointToDoor
    {
      protected override float ease(float t, float b, float c, float d)
      {
        return inCubic(t, b, c, d);
      }

      internal PointToDoorInWall(Vector4 pStart, Door pDoor, Room pRoom, Gravitydir pOrientaion) : base(pStart, pDoor, pRoom, pOrientaion)
      {
      }
    }

    /// <summary>
    /// Used when falling: inOutQuintic eases both in and out, whereas the wall variant uses inCubic
    /// and arrives at its steepest slope.
    /// </summary>
    private sealed class PointToDoorInFloor : PointToDoor
    {
      protected override float ease(float t, float b, float c, float d)
      {
        return inOutQuintic(t, b, c, d);
      }

      internal PointToDoorInFloor(Vector4 pStart, Door pDoor, Room pRoom, Gravitydir pOrientaion) : base(pStart, pDoor, pRoom, pOrientaion)
      {
      }
    }

    /// <summary>
    /// Leaves the door center toward the goal with outCubic, moving fast at first and slowing on
    /// arrival.
    /// </summary>
    private sealed class DoorToPoint : PlayerSubMover
    {
      private Vector4 mDoorCenter;
      private Vector4 mGoal;

      protected override float duration()
      {
        return DURATION;
      }

      protected override void doTick()
      {
        mPostion = ease(mDoorCenter, mGoal);
      }

      protected override float ease(float t, float b, float c, float d)
      {
        return outCubic(t, b, c, d);
      }

      internal DoorToPoint(Door pDoor, Vector4 pGoal, Room pRoom, Gravitydir pOrientaion) : base(pRoom, pOrientaion)
      {
        mGoal = pGoal;
        mDoorCenter = pDoor.center();
      }
    }

    /// <summary>
    /// Second falling leg: drops from the door center to the point beneath it, accelerating through
    /// inCubic.
    /// </summary>
    private sealed class DoorToFloor : PlayerSubMover
    {
      private Vector4 mDoorCenter;
      private Vector4 mFloorPositionDirectlyUnderDoor;

      protected override float duration()
      {
        return DURATION;
      }

      protected override float ease(float t, float b, float c, float d)
      {
        return inCubic(t, b, c, d);
      }

      protected override void doTick()
      {
        mPostion = ease(mDoorCenter, mFloorPositionDirectlyUnderDoor);
      }

      internal DoorToFloor(Door pDoor, Room pRoom, Gravitydir pOrientaion) : base(pRoom, pOrientaion)
      {
        mFloorPositionDirectlyUnderDoor = floorPositionDirectlyUnderDoor(pDoor, mOrientaion);
        mDoorCenter = pDoor.center();
      }
    }

    /// <summary>
    /// Final falling leg: a straight Lerp with linear timing from the point under the door to the
    /// rest position.
    /// </summary>
    private sealed class FloorToEnd : PlayerSubMover
    {
      private Vector4 mFloorPositionDirectlyUnderDoor;
      private Vector4 mGoal;

      protected override float duration()
      {
        return DURATION;
      }

      protected override void doTick()
      {
        mPostion = Vector4.Lerp(mFloorPositionDirectlyUnderDoor, mGoal, totalSofar());
      }

      internal FloorToEnd(Door pDoor, Vector4 pGoal, Room pRoom, Gravitydir pOrientaion) : base(pRoom, pOrientaion)
      {
        mGoal = pGoal;
        mFloorPositionDirectlyUnderDoor = floorPositionDirectlyUnderDoor(pDoor, mOrientaion);
      }
    }

    /// <summary>
    /// -1 means not running, both before start() and after the last leg ends.
    /// </summary>
    private int mCurMover = -1;
    private PlayerSubMover[] mMovers;
    /// <summary>
    /// Holds the finished final leg so the curr* queries still answer once mCurMover is -1; it
    /// stays null until then, so those queries are only valid after start().
    /// </summary>
    private PlayerSubMover mLast;

    /// <summary>
    /// The first leg uses the start room and gravity, and later legs use the target room and end
    /// gravity, so currRoom and currOrientation switch once the player leaves the door.
    /// </summary>
    internal PlayerMover(Room pStartRoom, Gravitydir pStartGravity, Room pGotoRoom, Gravitydir pEndGravity, Door pDoor, bool pFalling)
    {
      Vector4 startPlayerCenter = Forinspector.player().position4D();
      Vector4 endPlayerCenter = Player.calcRestPostion(pGotoRoom, pEndGravity, .8f);

      mLast = null;
      mCurMover = -1;

      if (pFalling)
      {
        mMovers = new PlayerSubMover[3];
      }
      else
      {
        mMovers = new PlayerSubMover[2];
      }

      if (pFalling)
      {
        mMovers[0] = new PointToDoorInFloor(startPlayerCenter, pDoor, pStartRoom, pStartGravity);
        mMovers[1] = new DoorToFloor(pDoor, pGotoRoom, pEndGravity);
        mMovers[2] = new FloorToEnd(pDoor, endPlayerCenter, pGotoRoom, pEndGravity);
      }
      else
      {
        mMovers[0] = new PointToDoorInWall(startPlayerCenter, pDoor, pStartRoom, pStartGravity);
        mMovers[1] = new DoorToPoint(pDoor, endPlayerCenter, pGotoRoom, pEndGravity);
      }
    }

    /// <summary>
    /// Starts only the first leg; tick() starts each later leg as the one before it ends.
    /// </summary>
    internal void start()
    {
      mLast = null;
      mCurMover = 0;
      mMovers[mCurMover].start();
    }

    /// <summary>
    /// A finished leg is cleared, and the next one is started at prev.endTime() and ticked in the
    /// same call. If the current leg becomes done during its own tick, the method recurses once so
    /// the hand-off happens in this frame rather than the next.
    /// </summary>
    internal void tick()
    {
      if (mCurMover != -1)
      {
        if (mMovers[mCurMover].done())
        {
          PlayerSubMover prev = mMovers[mCurMover];
          mMovers[mCurMover] = null;
          mCurMover++;
          if (mCurMover < mMovers.Length)
          {
            mMovers[mCurMover].start(prev.endTime());
            mMovers[mCurMover].tick();
          }
          else
          {
            // Past the last leg: mark the run finished and keep that leg for the curr* queries.
            mCurMover = -1;
            mLast = prev;
          }
        }
        else
        {
          mMovers[mCurMover].tick();
          if (mMovers[mCurMover].done())
          {
            this.tick();
          }
        }
      }
    }

    internal bool done()
    {
      return mCurMover == -1;
    }

    internal Vector4 currPosition()
    {
      if (mCurMover == -1)
      {
        return mLast.currPosition();
      }
      return mMovers[mCurMover].currPosition();
    }

    internal Room currRoom()
    {
      if (mCurMover == -1)
      {
        return mLast.currRoom();
      }
      return mMovers[mCurMover].currRoom();
    }

    internal Gravitydir currOrientation()
    {
      if (mCurMover == -1)
      {
        return mLast.currOrientation();
      }
      return mMovers[mCurMover].currOrientation();
    }
  }
}
