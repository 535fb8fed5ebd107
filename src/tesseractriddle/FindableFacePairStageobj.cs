/*
 * Maps each datum, such as a Door, back to its stage object through one static dictionary per
 * closed generic type.
 */
using UnityEngine;
using System.Collections.Generic;

namespace  com.quavozo.tesseractriddle{
internal abstract class FindableFacePairStageobj<DatumType,  StageobjType> : FacePairStageobj<StageobjType> where StageobjType : FindableFacePairStageobj<DatumType, StageobjType> {
	private static Dictionary <DatumType, StageobjType> gLookup;

	protected abstract DatumType datum();

	internal  static StageobjType find(DatumType pDoor){
		// The map is built once, from the components under the hypercube that are active at that
		// moment. A duplicate datum makes Add throw, and find throws for a datum with no entry.
		if(gLookup == null){
			gLookup = new Dictionary<DatumType,StageobjType>();
			foreach(StageobjType s in Forinspector. hypercubeStageobj().GetComponentsInChildren<StageobjType>()){
				gLookup.Add(s.datum(),s);
			}
		}
		StageobjType ret = gLookup[pDoor];
		return ret ;
	}
}
}
