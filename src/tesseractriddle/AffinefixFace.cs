/*
 * Computes UVs for a four-vertex face from its own edge lengths, so a tapered wall quad is
 * textured in world units. setvertsExtra fills mUv and mUv2 from mVerts, and assignUv2 copies mUv2
 * to the mesh, so mUv2 is empty until setvertsExtra has run.
 */
using UnityEngine;

namespace  com.quavozo.tesseractriddle{
internal class AffinefixFace : DynFace {

 	Vector2[] mUv2;

	const int LEFT_BOT = 0;
 	const int RIGHT_BOT = 1;
 	const int RIGHT_TOP = 2;
 	const int LEFT_TOP = 3;

	protected override void assignUv2()   {
		mMesh.uv2 = mUv2;
	}

	protected override void setvertsExtra()   {

	 	float left,right,newtop,oldtop;
	
		Vector3 diff;
	
	 	diff = (mVerts[LEFT_TOP]-mVerts[LEFT_BOT]);
	 	left = diff.magnitude;
		
		diff =  (mVerts[RIGHT_TOP]-mVerts[RIGHT_BOT]);
	 	right = diff.magnitude;

		diff = (mVerts[RIGHT_BOT]-mVerts[LEFT_BOT]);
	 	oldtop = diff.magnitude;
		
		diff = (mVerts[RIGHT_TOP]-mVerts[LEFT_TOP]);
	 	newtop = diff.magnitude;

		Vector2[] uv = new Vector2[]
		{
			new Vector2(0,0), //LEFT_BOT
		 	new Vector2(oldtop,0), //RIGHT_BOT
		 	new Vector2(newtop,right), //RIGHT_TOP
		 	new Vector2(0,left)  //LEFT_TOP
		};
		
	
		// Each corner gets its own edge's length as x (bottom length for bottom corners, top
		// length for top corners) and its side's height as y. For example, with bottom 2, top 1
		// and sides 1, LEFT_BOT is (2,1) and RIGHT_TOP is (1,1).
		Vector2[] uv2 = new Vector2[4];
		uv2[LEFT_BOT].y    = uv2[LEFT_TOP].y   = uv[LEFT_TOP].y;
		uv2[RIGHT_BOT].y   = uv2[RIGHT_TOP].y  = uv[RIGHT_TOP].y; 
		uv2[LEFT_BOT].x    = uv2[RIGHT_BOT].x  = uv[RIGHT_BOT].x;
		uv2[LEFT_TOP].x    = uv2[RIGHT_TOP].x  = uv[RIGHT_TOP].x;

		mUv = uv;
		mUv2 = uv2;
	}
}
}
