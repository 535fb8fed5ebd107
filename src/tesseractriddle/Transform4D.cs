/*
 * Immutable pairing of a 4D position with a gravity orientation; Player replaces the whole object
 * to move or reorient.
 */
using UnityEngine;

namespace com.quavozo.tesseractriddle
{
	internal sealed class Transform4D
	{
        Vector4 mPosition;
		Gravitydir mOrientation;
		
		internal Transform4D(Vector4 pPosition, Gravitydir pOrient)
		{
			mPosition = pPosition;
			mOrientation = pOrient;
		}

		internal Vector4 position()
		{
			return mPosition;
		}

		internal Gravitydir orientation()
		{
			return mOrientation;
		}
	}
}
