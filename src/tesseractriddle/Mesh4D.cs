/*
 * Holds a 4D polygon mesh as a shared vertex array plus ridges, each ridge being four indices into
 * that array, and turns it into 3D quads for drawing. Ridge accessors gather the four indexed
 * vertices and project each through Vector4Util.project3D, while rotatedVerts returns a freshly
 * rotated copy. The protected helpers putInVolume, translate and scale instead edit a given mesh's
 * vertices in place, because verts() hands out the live array. They return that same mesh so calls
 * can be chained.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace com.quavozo.tesseractriddle
{
  class Mesh4D
  {
    /// <summary>
    /// Each entry is a ridge of four vertex indices into mVerts, not copies of vertices, so moving
    /// a vertex moves every ridge that names it.
    /// </summary>
    protected int[][] mRidges;
    protected Vector4[] mVerts;

    /// <summary>
    /// Leaves both arrays null; a subclass must assign mVerts and a sized mRidges before setRidge
    /// or any accessor is used.
    /// </summary>
    protected Mesh4D()
    {
    }

    internal Mesh4D(int[][] pRidges, Vector4[] pVerts)
    {
      mRidges = pRidges;
      mVerts = pVerts;
    }

    /// <summary>
    /// Writes into an existing slot, so mRidges must already be allocated with at least
    /// ridgeNumber+1 entries.
    /// </summary>
    protected void setRidge(int ridgeNumber, int one, int two, int three, int four)
    {
      mRidges[ridgeNumber] = new int[4];
      mRidges[ridgeNumber][0] = one;
      mRidges[ridgeNumber][1] = two;
      mRidges[ridgeNumber][2] = three;
      mRidges[ridgeNumber][3] = four;
    }

    internal virtual Mesh4D rotated(Matrix4x4 theRotation)
    {
      return null;
    }

    /// <summary>
    /// Returns the live array, not a copy; writes through it change this mesh, which the in-place
    /// helpers below rely on.
    /// </summary>
    internal Vector4[] verts()
    {
      return mVerts;
    }

    internal int[][] ridges()
    {
      return mRidges;
    }

    internal int[] getRidge(int ridgeNumber)
    {
      return mRidges[ridgeNumber];
    }

    /// <summary>
    /// Vector4 is a struct, so the copy is independent and changing it leaves this mesh untouched.
    /// </summary>
    internal Vector4[] copyVerts()
    {
      Vector4[] verts = new Vector4[mVerts.Length];
      Array.Copy(mVerts, verts, mVerts.Length);
      return verts;
    }

    internal int[][] copyRidges()
    {
      return ArrayUtil.copyArrayBuiltIn(mRidges);
    }

    internal Vector4 center()
    {
      return Vector4Util.center(mVerts);
    }

    /// <summary>
    /// One projected quad per ridge, in ridge order, so list index i matches ridge i.
    /// </summary>
    internal List<Vector3[]> ridgesProjected3D()
    {
      List<Vector3[]> rs = new List<Vector3[]>();
      for (int i = 0; i < mRidges.Length; i++)
      {
        rs.Add(this.projectRidge3D(i));
      }
      return rs;
    }
    internal static List<Vector3[]> ridgesProjected3D(List<Vector4[]> ridges)
    {
      List<Vector3[]> answer = new List<Vector3[]>();
      for (int i = 0; i < ridges.Count; i++)
      {
        answer.Add(projectRidge3D(ridges[i]));
      }
      return answer;
    }

    internal List<Vector4[]> getRidges()
    {
      List<Vector4[]> answer = new List<Vector4[]>();
      for (int i = 0; i < mRidges.Length; i++)
      {
        answer.Add(ridge(i));

      }
      return answer;
    }

    /// <summary>
    /// Looks up ridge ridgeNumber's four indices and returns those vertices in index order; e.g.
    /// ridge {0,1,3,2} yields vertices 0, 1, 3 and 2.
    /// </summary>
    internal Vector4[] ridge(int ridgeNumber)
    {
      return new Vector4[] { mVerts[mRidges[ridgeNumber][0]], mVerts[mRidges[ridgeNumber][1]], mVerts[mRidges[ridgeNumber][2]], mVerts[mRidges[ridgeNumber][3]] };
    }

    internal static Vector3[] projectRidge3D(Vector4[] ridge)
    {
      return new Vector3[] { Vector4Util.project3D(ridge[0]), Vector4Util.project3D(ridge[1]), Vector4Util.project3D(ridge[2]), Vector4Util.project3D(ridge[3]) };
    }

    private Vector3[] projectRidge3D(int ridgeNumber)
    {
      Vector4[] ridge = this.ridge(ridgeNumber);

      return projectRidge3D(ridge);
    }

    /// <summary>
    /// Multiplies every vertex by the 4x4 matrix into a new array; mVerts itself is not rotated.
    /// </summary>
    internal Vector4[] rotatedVerts(Matrix4x4 theRotation)
    {
      Vector4[] rs = new Vector4[mVerts.Length];
      for (int i = 0; i < mVerts.Length; i++)
      {
        rs[i] = theRotation * mVerts[i];
      }
      return rs;
    }

    /// <summary>
    /// Finds which two of the four axes (0=x, 1=y, 2=z, 3=w) change across the vertices by
    /// comparing each one to vertex 0; e.g. a square whose y and w stay fixed yields varingOne=0
    /// and varingTwo=2. Results come out in ascending axis order, and an empty vertex array throws
    /// on verts()[0].
    /// </summary>
    internal void calcVaringCoords(out int varingOne, out int varingTwo)
    {
      float viX = verts()[0].x;
      float viY = verts()[0].y;
      float viZ = verts()[0].z;
      float viW = verts()[0].w;

      bool xVaries = false;
      bool yVaries = false;
      bool zVaries = false;
      bool wVaries = false;
      for (int i = 0; i < verts().Length; i++)
      {
        if (verts()[i].x != viX)
        {
          xVaries = true;
        }
        if (verts()[i].y != viY)
        {
          yVaries = true;
        }
        if (verts()[i].z != viZ)
        {
          zVaries = true;
        }
        if (verts()[i].w != viW)
        {
          wVaries = true;
        }
      }

      varingOne = -1;
      varingTwo = -1;

      // These asserts require exactly two varying axes: a third varying axis trips a varingTwo ==
      // -1 check, and fewer than two trip the final checks.
      if (xVaries)
      {
        WellenorAssertException.Assert(varingTwo == -1);
        if (varingOne == -1)
        {
          varingOne = 0;
        }
        else
        {
          varingTwo = 0;
        }
      }
      if (yVaries)
      {
        WellenorAssertException.Assert(varingTwo == -1);
        if (varingOne == -1)
        {
          varingOne = 1;
        }
        else
        {
          varingTwo = 1;
        }
      }
      if (zVaries)
      {
        WellenorAssertException.Assert(varingTwo == -1);
        if (varingOne == -1)
        {
          varingOne = 2;
        }
        else
        {
          varingTwo = 2;
        }
      }
      if (wVaries)
      {
        WellenorAssertException.Assert(varingTwo == -1);
        if (varingOne == -1)
        {
          varingOne = 3;
        }
        else
        {
          varingTwo = 3;
        }
      }
      WellenorAssertException.Assert(varingOne != -1);
      WellenorAssertException.Assert(varingTwo != -1);
    }

    /// <summary>
    /// Flattens the wall into the volume's hyperplane by overwriting the single coordinate idx on
    /// every vertex with the volume's value; e.g. idx 3 and val 1 turn (2,5,0,7) into (2,5,0,1).
    /// </summary>
    protected Mesh4D putInVolume(Mesh4D pWall, VolumeDefinition pVolume)
    {
      int idx = pVolume.v4Idx();
      float val = pVolume.valAtV4Idx();
      for (int i = 0; i < pWall.verts().Length; i++)
      {
        // Assigning through the array element edits the stored struct; doing the same on a copied
        // Vector4 local would not change the mesh.
        pWall.verts()[i][idx] = val;
      }
      return pWall;
    }

    protected Mesh4D translate(Mesh4D pWall, Vector4 pDelta)
    {
      for (int i = 0; i < pWall.verts().Length; i++)
      {
        pWall.verts()[i] += pDelta;
      }
      return pWall;
    }

    /// <summary>
    /// Scales about the origin, not about center(), so a mesh away from the origin also moves.
    /// </summary>
    protected Mesh4D scale(Mesh4D pWall, float pFactor)
    {
      for (int i = 0; i < pWall.verts().Length; i++)
      {
        pWall.verts()[i] *= pFactor;
      }
      return pWall;
    }
  }
}
