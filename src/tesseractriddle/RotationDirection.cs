/*
 * A closed set of six rotation directions, two for each of the XW, YW and ZW planes, held as
 * singletons that are compared by reference because the constructor is private. fromOffset picks
 * one from the dominant 3D axis of an offset, reverse swaps the sign within the same plane, and
 * toMatrix builds the matching Hypercube rotation by the given angle.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle
{
  sealed class RotationDirection
  {
    internal static readonly RotationDirection XWN = new RotationDirection();
    internal static readonly RotationDirection XWP = new RotationDirection();
    internal static readonly RotationDirection YWN = new RotationDirection();
    internal static readonly RotationDirection YWP = new RotationDirection();
    internal static readonly RotationDirection ZWN = new RotationDirection();
    internal static readonly RotationDirection ZWP = new RotationDirection();

    /// <summary>
    /// Uses the largest of |x|, |y| and |z| after projection, and ties keep the earlier axis. The
    /// sign mapping differs per axis: positive x gives XWN, but positive y and z give YWP and ZWP.
    /// E.g. (0.2,-0.9,0.1) picks y with a negative sign, so YWN. An all-zero offset leaves index 0
    /// and sign 0 and returns XWP.
    /// </summary>
    internal static RotationDirection fromOffset(Vector4 nextCellCenter)
    {
      Vector3 unit = Vector4Util.project3D(nextCellCenter);

      float biggest = 0;
      float biggestDir = 0;
      int biggestIdx = 0;
      for (int i = 0; i < 3; i++)
      {
        if (Mathf.Abs(unit[i]) > biggest)
        {
          biggest = Mathf.Abs(unit[i]);
          biggestDir = Mathf.Sign(unit[i]);
          biggestIdx = i;
        }
      }
      switch (biggestIdx)
      {
        case 0: return (biggestDir > 0) ? RotationDirection.XWN : RotationDirection.XWP;
        case 1: return (biggestDir < 0) ? RotationDirection.YWN : RotationDirection.YWP;
        case 2: return (biggestDir > 0) ? RotationDirection.ZWP : RotationDirection.ZWN;
      }
      return null;
    }

    private RotationDirection()
    { }

    internal RotationDirection reverse()
    {
      if (this == XWN)
        return XWP;
      if (this == XWP)
        return XWN;
      if (this == YWN)
        return YWP;
      if (this == YWP)
        return YWN;
      if (this == ZWN)
        return ZWP;
      if (this == ZWP)
        return ZWN;
      return null;
    }

    /// <summary>
    /// The P variants pass kRotIncr as given and the N variants negate it.
    /// </summary>
    internal Matrix4x4 toMatrix(float kRotIncr)
    {
      if (this == XWN)
      {
        return Hypercube.matrix_X_W(-kRotIncr);
      }
      else if (this == XWP)
      {
        return Hypercube.matrix_X_W(kRotIncr);
      }
      else if (this == YWN)
      {
        return Hypercube.matrix_Y_W(-kRotIncr);
      }
      else if (this == YWP)
      {
        return Hypercube.matrix_Y_W(kRotIncr);
      }
      else if (this == ZWN)
      {
        return Hypercube.matrix_Z_W(-kRotIncr);
      }
      else if (this == ZWP)
      {
        return Hypercube.matrix_Z_W(kRotIncr);
      }
      else throw new WellenorAssertException("imposible");
    }

  }
}
