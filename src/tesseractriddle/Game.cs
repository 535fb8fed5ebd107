using UnityEngine;

namespace com.quavozo.tesseractriddle {
  /// <summary>
  /// One game: its points, moves and clock, and the pickups that the player collects by landing on
  /// their spots.
  /// </summary>
  internal sealed class Game {
    /// <summary>
    /// One pickup per room and neighbour: eight rooms of six.
    /// </summary>
    const int ALL_POINTS = 48;

    int mPoints;
    int mMoves;
    float mStartTime;

    /// <summary>
    /// The last game's pickups are destroyed, so each room builds its pickups again on first use.
    /// </summary>
    internal void newGame() {
      mPoints = 0;
      mMoves = 0;
      mStartTime = Time.time;
      PickupManager.instance().destroyall();
      Forinspector.score().destroyall();
      Forinspector.score().updateScore();
      Stage.gameHistory().newGame();
    }

    internal bool hasPickup(Room pRoom, Gravitydir pGravity) {
      return pRoom.pickupPostions().Contains(pGravity);
    }

    /// <summary>
    /// Counts the move and collects the pickup where the player now stands, if one is there;
    /// returns whether one was.
    /// </summary>
    internal bool playerMoved() {
      mMoves++;
      PlayerStageobj player = Forinspector.player();
      if (!player.room().doPickup(player.orientation(), mPoints + 1 == ALL_POINTS)) {
        return false;
      }
      mPoints++;
      Forinspector.score().updateScore();
      Stage.gameHistory().doPickup(this);
      Stage.gameHistory().write();
      return true;
    }

    internal int points() {
      return mPoints;
    }

    internal int moves() {
      return mMoves;
    }

    /// <summary>
    /// Seconds since the game began.
    /// </summary>
    internal float age() {
      return Time.time - mStartTime;
    }
  }

}
