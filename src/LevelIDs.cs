/*
 * Enumerates the scenes and lessons, with the main scene first.
 */
namespace com.quavozo {
  enum LevelIDs {
    MainSecene, // must be 0.
    HypercubeLesson,
    SquareLesson,
    CubeLesson,
    SquareToCubeLesson
  };

}
